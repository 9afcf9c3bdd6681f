/*
 * Drives camera shake through the EZCameraShake library's shared CameraShaker using four
 * inspector-set presets. One is a sustained shake started by ForsageShakeStart, or by Start when
 * AllwaysForsage is set, and kept until ForsageShakeStop fades it out; the others are small,
 * medium and large one-off shakes.
 */
using System;
using UnityEngine;

[Serializable]
public class ShakeParams
{
    public float Magnitude;
    public float Roughness;
    public float FadeIn;
    public float FadeOut;
}

public class CameraShakerEx : MonoBehaviour {

    private static CameraShakerEx _instance;

    public bool AllwaysForsage = false;
    public ShakeParams ForsageShakeParams;
    public ShakeParams SmallShakeParams;
    public ShakeParams MediumShakeParams;
    public ShakeParams LargeShakeParams;

    private EZCameraShake.CameraShakeInstance ForsageShake;

    /// <summary>
    /// Searches the scene only while nothing is cached, and yields null if no CameraShakerEx
    /// exists.
    /// </summary>
    public static CameraShakerEx Instance
    {
        get {
            if (_instance == null)
                _instance = FindObjectOfType<CameraShakerEx>();
            return _instance;
        }

    }

    private void Start()
    {
        if (_instance == null)
            _instance = FindObjectOfType<CameraShakerEx>();
        if (AllwaysForsage)
            ForsageShakeStart();
    }

    private void Update()
    {
        
    }

    public void ForsageShakeStart()
    {
        // The returned handle is kept so ForsageShakeStop can fade it; starting again before
        // stopping overwrites it.
        ForsageShake = EZCameraShake.CameraShaker.Instance.StartShake(ForsageShakeParams.Magnitude, ForsageShakeParams.Roughness, ForsageShakeParams.FadeIn, Vector3.one, Vector3.one * 0.1f);
    }

    public void ForsageShakeStop()
    {
        // A stop without a running shake, or a second stop, does nothing.
        if (ForsageShake != null)
        {
            ForsageShake.StartFadeOut(ForsageShakeParams.FadeOut);
            // Flagged for removal once faded, then the handle is dropped so a later start gets a
            // fresh one.
            ForsageShake.DeleteOnInactive = true;
            ForsageShake = null;
        }
    }

    public void SmallShake()
    {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(SmallShakeParams.Magnitude, SmallShakeParams.Roughness, SmallShakeParams.FadeIn, SmallShakeParams.FadeOut);
    }

    public void MediumShake()
    {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(MediumShakeParams.Magnitude, MediumShakeParams.Roughness, MediumShakeParams.FadeIn, MediumShakeParams.FadeOut);
    }

    public void LargeShake()
    {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(LargeShakeParams.Magnitude, LargeShakeParams.Roughness, LargeShakeParams.FadeIn, LargeShakeParams.FadeOut);
    }

}
