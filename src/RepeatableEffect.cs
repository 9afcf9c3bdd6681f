/*
 * Spawns the Prefab explosion at the object's position every Duration seconds while enabled,
 * running the loop as an MEC coroutine started on enable and killed on disable.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RepeatableEffect : MonoBehaviour
{
    public Transform Prefab;
    public float Duration;
    private float time_till_repeat;
    private CoroutineHandle handle;

    IEnumerator<float> Repeater()
    {
        while (true)
        {
            ExplosionsManager.Instance.SpawnExplosion(Prefab, transform.position, Quaternion.identity);
            // The first explosion fires as soon as the coroutine starts; the wait comes after it.
            yield return Timing.WaitForSeconds(Duration);
        }
    }

    void OnEnable()
    {
        // The handle check keeps a second loop from starting while one is already held.
        if (!handle.IsValid)
        {
            handle = Timing.RunCoroutine(Repeater());
        }
    }

    void OnDisable()
    {
        if (handle.IsValid)
        {
            Timing.KillCoroutines(handle);
        }
    }
}
