/*
 * Plays a prestige cutscene driven by the States field. RunScene stores the end callback, hides
 * the player ship and game UI, and raises the scene camera's priority. Update then moves Ship from
 * ShipStart to ShipEnd over TimeToDock seconds. Next, a MEC coroutine slides LabImage left, waits
 * one second, and calls FinishCutScene, which undoes RunScene's changes and invokes the callback.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using MEC;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PrestigeCutScene : MonoBehaviour
{
    private static PrestigeCutScene _instance;
    public Transform ShipStart;
    public Transform ShipEnd;
    public Canvas GameUI;
    public Transform Ship;
    private ShipRoot PlayerShip;
    public float TimeToDock;

    private States state = States.Standby;

    private float CutSceneStartTime;

    private Action callback;

    public CinemachineVirtualCamera SceneCamera;

    public RectTransform LabImage;

    public RectTransform RightPos;
    public RectTransform RightAnchor;
    public float LabSceneTime;


    public static PrestigeCutScene Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PrestigeCutScene>();
            }

            return _instance;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case States.ShipDocking:
                float delta = Time.time - CutSceneStartTime;
                // Clamp01 keeps the ship at ShipEnd once delta passes TimeToDock; for example, a
                // TimeToDock of 4 and a delta of 2 put it halfway.
                Ship.position = ShipStart.position + (ShipEnd.position - ShipStart.position) * Mathf.Clamp01(delta / TimeToDock);
                if (delta >= TimeToDock)
                {
                    state = States.ScientistsArt;
                }

                break;
            case States.ScientistsArt:
                Timing.RunCoroutine(LabScene());
                break;
        }
    }

    IEnumerator<float> LabScene()
    {
        // Leaving ScientistsArt here keeps Update from starting the coroutine again on later
        // frames.
        state = States.ScientistSceneProcessing;
        LabImage.gameObject.SetActive(true);
        LabImage.anchoredPosition = Vector3.zero;
        Vector3 pos = LabImage.localPosition;
        float Distance = Mathf.Abs(RightAnchor.position.x - RightPos.position.x);
        // The speed is set so the anchor covers the distance in LabSceneTime seconds; for example,
        // 800 units over 4 seconds is 200 units per second.
        float Speed = Distance / LabSceneTime;
        // The loop stops once RightAnchor's x reaches or passes RightPos's x.
        while (RightAnchor.position.x - RightPos.position.x > 0)
        {
            yield return Timing.WaitForOneFrame;
            pos.x -= Speed * Time.deltaTime;
            LabImage.anchoredPosition = pos;
        }

        yield return Timing.WaitForSeconds(1f);
        LabImage.gameObject.SetActive(false);
        FinishCutScene();
    }

    /// <summary>
    /// Needs RunScene to have run first, since it sets PlayerShip and callback; a null callback
    /// throws at the last step.
    /// </summary>
    void FinishCutScene()
    {
        PlayerShip.gameObject.SetActive(true);
        GameUI.enabled = true;
        state = States.Standby;
        SceneCamera.Priority = 0;
        callback();
    }

    public void RunScene(Action CutSceneEndCallback)
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.PrestigeCutScene, GUIAudioManager.Chanel.Music);
        callback = CutSceneEndCallback;
        CutSceneStartTime = Time.time;
        PlayerShip = GameLogicEngine.Engine.Instance.Player.GetShipRoot();
        SceneCamera.Priority = 100;
        // Reset player ship state
        PlayerShip.gameObject.SetActive(false);
        PlayerShip.transform.position = Vector3.zero;
        GameUI.enabled = false;
        state = States.ShipDocking;
    }

    public enum States
    {
        Standby,
        ShipDocking,
        ScientistsArt,
        ScientistSceneProcessing
    }
}
