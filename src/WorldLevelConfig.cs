/*
 * Per-level world setup: background objects for two planes, minion templates, a boss prefab and
 * light settings. BuildCache resolves each background entry by name through BackgroundsConfig and
 * finds the tagged world light and the starfield prerenderer. Enable and Disable run BuildCache
 * first if it has not yet succeeded. Enable shows the back plane only while the starfield render
 * target is refreshed, then leaves the front plane shown and placed and the light turned and
 * coloured. Disable hides the front plane again.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldLevelConfig : ScriptableObject
{
    public I2.Loc.LocalizedString Name;
    public I2.Loc.LocalizedString BossName;

    public FirstPlaneObjectConfig[] BackgroundBackPlaneObjects;
    public FirstPlaneObjectConfig[] BackgroundFrontPlaneObjects;

    public MinionGroupTemplate[] CommonShips;
    public Transform BossPrefab;

    public RangeData LightXRot;
    public RangeData LightYRot;
    public RangeData LightZRot;
    public Color LightColor;

    private Transform Light;

    /// <summary>
    /// Static, so one prerenderer reference is shared by every level config.
    /// </summary>
    private static StarfieldPrerender prerender = null;

    /// <summary>
    /// Stays false after a failed BuildCache, so the next Enable or Disable tries again.
    /// </summary>
    private bool cache_builded = false;

    public void Enable()
    {
        if (!cache_builded)
        {
            BuildCache();
        }


        foreach (FirstPlaneObjectConfig conf in BackgroundBackPlaneObjects)
        {
            if (conf.ObjectCache)
            {
                conf.ObjectCache.SetActive(true);

                // Calls every Init receiver on the object and its children; DontRequireReceiver
                // lets objects without one pass without error.
                conf.ObjectCache.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Repeated here because BuildCache can fail before it reaches its own lookup.
        if (prerender == null)
        {
            prerender = GameObject.FindObjectOfType<StarfieldPrerender>();
        }

        prerender.RefrechRT();

        foreach (FirstPlaneObjectConfig conf in BackgroundBackPlaneObjects)
        {
            if (conf.ObjectCache)
            {
                // Hidden again right after the refresh, so the back plane is active only while
                // RefrechRT runs.
                conf.ObjectCache.SetActive(false);
            }
        }

        foreach (FirstPlaneObjectConfig conf in BackgroundFrontPlaneObjects)
        {
            if (conf.ObjectCache)
            {
                conf.ObjectCache.SetActive(true);

                conf.ObjectCache.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);

                // Without ConcretePosition the object keeps whatever local transform it already
                // has.
                if (conf.ConcretePosition)
                {
                    conf.ObjectCache.transform.localPosition = conf.pos;
                    conf.ObjectCache.transform.localEulerAngles = conf.rot;
                    conf.ObjectCache.transform.localScale = conf.scale;
                }
            }
        }

        if (Light)
        {
            // Each axis takes the value of its own RangeData.
            Vector3 rot = new Vector3(LightXRot.value, LightYRot.value, LightZRot.value);
            Light.localEulerAngles = rot;
            Light.GetComponent<Light>().color = LightColor;
        }
        
    }

    public void Disable()
    {
        if (!cache_builded)
        {
            BuildCache();
        }

        foreach (FirstPlaneObjectConfig conf in BackgroundFrontPlaneObjects)
        {
            // As in Enable, an object the cache could not resolve is skipped.
            if (conf.ObjectCache)
            {
                conf.ObjectCache.SetActive(false);
            }
        }
    }

    public void BuildCache()
    {
        try
        {
            if (Light == null)
            {
                // If no object carries the tag, the transform access throws and the exception is
                // caught below.
                Light = GameObject.FindGameObjectWithTag("WorldLight").transform;
            }

            foreach (FirstPlaneObjectConfig conf in BackgroundBackPlaneObjects)
            {
                // A name missing from the dictionary throws KeyNotFoundException, which is caught
                // below; entries resolved before it keep their objects.
                conf.ObjectCache = BackgroundsConfig.Instance.BackgroundObjects[conf.ObjectName.GetHashCode()];
            }

            foreach (FirstPlaneObjectConfig conf in BackgroundFrontPlaneObjects)
            {
                conf.ObjectCache = BackgroundsConfig.Instance.BackgroundObjects[conf.ObjectName.GetHashCode()];
            }

            if (prerender == null)
            {
                prerender = GameObject.FindObjectOfType<StarfieldPrerender>();
            }

            cache_builded = true;
        }
        catch(Exception e)
        {
            // Only the stack trace is recorded. The exception is not rethrown, and cache_builded
            // stays false.
            Fabric.Crashlytics.Crashlytics.RecordCustomException("WorldLevelConfig", "BuildCache", e.StackTrace);
        }
    }
}
