/*
 * Steers the player's ship toward the point under the held mouse button or first touch: UI under
 * the pointer blocks it, otherwise a camera ray hitting the ControlPlane layer counts a direction
 * change and sets the ship's heading.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PlayerCommand : MonoBehaviour {
    private ShipMoving moving;
    int layer = 0;
    /// <summary>
    /// Pointer data and result list are reused on every call.
    /// </summary>
    PointerEventData ped = new PointerEventData(null);
    List<RaycastResult> results = new List<RaycastResult>();
    RaycastHit info = new RaycastHit();

    // Use this for initialization
    void Start () {
        moving = GetComponent<ShipMoving>();
        layer = LayerMask.NameToLayer("ControlPlane");
    }

    void ProcessVector(Vector3 screen_pos)
    {
        ped.position = screen_pos;
        results.Clear();
        EventSystem.current.RaycastAll(ped, results);
        if (results.Count == 0)
        {
            if (Camera.main == null)
                return;
            Ray ray = Camera.main.ScreenPointToRay(screen_pos);
            // Only the first collider hit within 10000 units counts, so another object in front of
            // the plane blocks steering.
            if (Physics.Raycast(ray, out info, 10000) && info.collider.gameObject.layer == layer)
            {
                Engine.Instance.Player.AddStats(ActorStatistics.Items.DirectionChages, 1);

                // Ship at (0,0,0) and hit point (3,0,4) give direction (0.6,0,0.8).
                Vector3 direction = info.point - moving.transform.position;
                moving.SetOnVectorDirection(direction.normalized);
            }
        }
    }

    public void Update()
    {
        if (Input.GetMouseButton(0))
        {
            ProcessVector(Input.mousePosition);
        }
        else if (Input.touchCount > 0)
        {
            // Only the first touch steers; a touch also seen as the mouse is steered once.
            ProcessVector(Input.GetTouch(0).position);
        }
    }
}
