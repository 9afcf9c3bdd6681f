/*
 * Produces short hit-stop freezes. Gameplay code asks for a pause by type, which only records a
 * pending flag and keeps the longest delay asked for. A coroutine on the real-time segment picks
 * up the request on the next frame, stops TimeTool, waits that long in real time, then resumes it.
 * Update ticks TimeTool every frame.
 */
using UnityEngine;
using System.Collections;
using MEC;
using System.Collections.Generic;

public class PauseTool : MonoBehaviour
{
    public enum PauseType
    {
        MainGunHit = 0,
        CriticalHit = 1,
        Explosion = 2,
        SkillHit = 3,
    }

    private static PauseTool _instance = null;
    public static PauseTool Instance 
    {
        get
        {
			// Found lazily in the scene and stays null if no PauseTool exists.
			if(_instance == null)
            {
                _instance = FindObjectOfType<PauseTool>();
            }
            return _instance;
        }
    }

    private bool NeedPause;
    private float PauseSize;

    [Range(0f, 0.2f)]
    public float MainHitDelay;
    [Range(0f, 0.2f)]
    public float CriticalHitDelay;
    [Range(0f, 0.2f)]
    public float ExplosionDelay;
    [Range(0f, 0.2f)]
    public float SkillHitDelay;

    public bool PausesOn = true;

    void Start()
    {
        // The real-time segment lets the wait run on while TimeTool has game time stopped.
        Timing.RunCoroutine(PauseCoroutine(), Segment.RealtimeUpdate);
    }

    void Update()
    {
        TimeTool.Update();
    }

    public void SetPause(PauseType type)
    {
        if (!PausesOn)
        {
            return;
        }

        float delay = 0f;
        switch (type)
        {
            case PauseType.CriticalHit:
                delay = CriticalHitDelay;
                break;
            case PauseType.Explosion:
                delay = ExplosionDelay;
                break;
            case PauseType.MainGunHit:
                delay = MainHitDelay;
                break;
            case PauseType.SkillHit:
                delay = SkillHitDelay;
                break;
        }

        // Keeps only the largest pending delay: MainGunHit at 0.05 then Explosion at 0.15 before
        // the coroutine runs gives one 0.15 pause, not 0.2.
        NeedPause = true;
        if (PauseSize < delay)
        {
            PauseSize = delay;
        }
    }

    IEnumerator<float> PauseCoroutine()
    {
        while (true)
        {
            yield return Timing.WaitForOneFrame;
            if (NeedPause)
            {
                NeedPause = false;
                // Copying and clearing before the wait means requests made during a freeze build
                // up a fresh pause, which runs one frame after this one ends.
                float pauseLength = PauseSize;
                PauseSize = 0f;
                TimeTool.ForceMode = true;
                TimeTool.Stop();
                yield return Timing.WaitForSeconds(pauseLength);
                TimeTool.Play();
                TimeTool.ForceMode = false;
            }
        }
    }
}
