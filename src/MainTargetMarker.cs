/*
 * Keeps a UI marker over the current level's main target. The first alive enemy flagged as main
 * target wins and sets MinionSize; only when none qualifies is the boss used, if it is flagged,
 * alive and active, at BossSize. The search reruns on a MainTargetChanged engine event and
 * whenever the tracked object goes inactive, and the marker hides itself when nothing qualifies.
 * Each frame the target's world position is projected to the screen and converted to canvas units.
 */
using GameLogicEngine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainTargetMarker : MonoBehaviour
{
    public float MinionSize;
    public float BossSize;
    public Canvas MainCanvas;
    public Camera MainCamera;

    private Transform MainTarget;
    private RectTransform itsTransform;
    /// <summary>
    /// Screen-space centre of the canvas in pixels, measured once in Start, so later resolution
    /// changes are not picked up.
    /// </summary>
    private Vector3 canvasCenter = Vector3.zero;

    // Use this for initialization
    void Start ()
    {
        Rect pixelRect = MainCanvas.pixelRect;
        canvasCenter.x = pixelRect.width / 2;
        canvasCenter.y = pixelRect.height / 2;
        itsTransform = transform as RectTransform;

        // Subscribed here and removed in OnDestroy, so the listener does not outlive the object.
        Engine.Instance.dispatcher.AddListener(OnMainTargetUpdated);

        UpdateState();
    }

    void OnDestroy()
    {
        Engine.Instance.dispatcher.RemoveListener(OnMainTargetUpdated);
    }
	
	// Update is called once per frame
	void Update () {
		if (MainTarget != null)
        {
            Vector3 screenPoint = MainCamera.WorldToScreenPoint(MainTarget.position);
            // The pixel offset from the canvas centre is divided by the scale factor to get canvas
            // units, e.g. a point 200 px right of centre at scale 2 gives x = 100.
            Vector3 result = screenPoint - canvasCenter;
            result.x = result.x / MainCanvas.scaleFactor;
            result.y = result.y / MainCanvas.scaleFactor;
            itsTransform.localPosition = result;
        }
        // An inactive target counts as gone; if UpdateState then hides this object, Update stops
        // until a MainTargetChanged event runs UpdateState again.
        if (MainTarget != null && !MainTarget.gameObject.activeSelf)
        {
            UpdateState();
        }
    }

    private void UpdateState()
    {
        // Cleared first so the final SetActive hides the marker when no candidate qualifies.
        MainTarget = null;
        List<Enemy> Enemies = Engine.Instance.world.GetCurrentLevel().Enemies;
        for ( int i = 0; i < Enemies.Count; i++)
        {
            if ( Enemies[i].isAlive() && Enemies[i].isMainTarget )
            {
                MainTarget = Enemies[i].GetShipRoot().transform;

                itsTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, MinionSize);
                itsTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, MinionSize);
                break;
            }
        }
        // The boss is considered only as a fallback after every enemy has been checked.
        if ( MainTarget == null )
        {
            if (Engine.Instance.world.GetCurrentLevel().Boss != null &&
                Engine.Instance.world.GetCurrentLevel().Boss.isMainTarget &&
                Engine.Instance.world.GetCurrentLevel().Boss.isAlive() &&
                Engine.Instance.world.GetCurrentLevel().Boss.GetShipRoot().gameObject.activeSelf)
            {
                MainTarget = Engine.Instance.world.GetCurrentLevel().Boss.GetShipRoot().transform;

                itsTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, BossSize);
                itsTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, BossSize);
            }
        }
        gameObject.SetActive(MainTarget != null);
    }

    private void OnMainTargetUpdated(int msg)
    {
        Engine.EventTypes eventType = (Engine.EventTypes)msg;

        if (eventType == Engine.EventTypes.MainTargetChanged)
        {
            UpdateState();
        }
    }
}
