/*
 * Plays a timed handoff from a temporary camera rig to TargetCamera. Init turns on its own camera
 * and observer and disables the target. After DelayTime seconds, Update blends this object's local
 * position, the arm's rotation and the base's position toward the target rig over AnimationTime
 * seconds. When the blend ends it swaps the cameras back and hides tmpCanvas. Start keeps the rig
 * off until Init runs.
 */
using UnityEngine;


public class ArriveCamera : MonoBehaviour
{
    public Transform TargetBase;
    public Transform itsBase;

    public Transform TargetArm;
    public Transform itsArm;

    public Camera TargetCamera;
    public Camera itsCamera;

    public SgtObserver itsObserver;

    public float AnimationTime;
    public float DelayTime;

    float delay;
    float init_time;
    bool work = false;

    public Canvas tmpCanvas;

    Vector3 StartPos;
    Quaternion StartRot;

    // Use this for initialization
    void Start()
    {
        if (!work)
        {
            itsCamera.enabled = false;
            itsObserver.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!work)
            return;

        if (Time.time < delay)
            return;

        float t = Time.time - init_time;

        if (t < AnimationTime)
        {
            // Blend factor from 0 to 1. For example, with DelayTime 1 and AnimationTime 2, an Init
            // at time 10 gives z = 0.5 at time 12 and the handoff at time 13.
            float z = t / AnimationTime;

            transform.localPosition = Vector3.Slerp (StartPos, TargetCamera.transform.parent.localPosition, z);

            itsArm.transform.localRotation = Quaternion.Slerp (StartRot, TargetArm.transform.localRotation, z);
            itsBase.position = Vector3.Slerp (itsBase.position, TargetBase.position, z);
        } else {
            itsCamera.enabled = false;
            itsObserver.enabled = false;
            TargetCamera.enabled = true;
            work = false;
            tmpCanvas.gameObject.SetActive(false);
        }
    }

    public void Init()
    {
        itsCamera.enabled = true;
        itsObserver.enabled = true;
        TargetCamera.enabled = false;

        work = true;

        // The animation clock also starts after the delay, so t in Update is never negative once
        // the delay check passes.
        init_time = Time.time + DelayTime;

        delay = Time.time + DelayTime;

        StartPos = transform.localPosition;
        StartRot = itsArm.transform.localRotation;
    }
}
