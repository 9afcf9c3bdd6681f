/*
 * Picks a graphics settings object by matching the GPU name against the configured device list,
 * falling back to DefaultLevel, then switches off the scene features that the settings flag. Setup
 * is the entry point; LookForDevicePreferences builds and clears a lookup map on each call, and
 * SetupPreferences only ever disables objects, never re-enables them. Any exception is sent to
 * Crashlytics instead of propagating.
 */
using Fabric.Crashlytics;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GraphicsLevelManager : MonoBehaviour
{
    public GraphicsDeviceSettings[] Devices;
    public GraphicsLevelSettings DefaultLevel;
    public GameObject[] belts;
    public SgtNebulaStarfield[] nebulas;
    public GameObject DebrisCombinedMesh;
    public BakedDebrisManager DebrisManager;
    public GameObject EarthClouds;
    public bool DontWork = false;

    private Dictionary<string, GraphicsLevelSettings> devices_map = new Dictionary<string, GraphicsLevelSettings>();

    GraphicsLevelSettings LookForDevicePreferences()
    {
        string device = SystemInfo.graphicsDeviceName;
        Debug.Log("GraphicsLevelManager start look for preferences for device: " + device);
        // Two entries with the same device name make Add throw; Setup catches that and applies
        // nothing.
        for(int i = 0; i < Devices.Length; ++i)
        {
            devices_map.Add(Devices[i].GraphicsDeviceName, Devices[i].Level);
        }
        GraphicsLevelSettings result = DefaultLevel;
        // On a miss TryGetValue overwrites result with null, which is why the else branch assigns
        // DefaultLevel again.
        if (devices_map.TryGetValue(device, out result))
        {
            Debug.Log("Preferences founded: " + result.name);
        }
        else
        {
            result = DefaultLevel;
            Debug.Log("Preferences didnt found. Setup default preferences.");
        }
        // Clearing the map lets a later call rebuild it without duplicate-key errors.
        devices_map.Clear();
        return result;
    }

    private void SetupPreferences(GraphicsLevelSettings settings)
    {
        if (settings.BeltsOff)
        {
            for (int i = 0; i < belts.Length; i++)
            {
                belts[i].SetActive(false);
            }
        }
        if (settings.BackNebulasOff)
        {
            for(int i = 0; i < nebulas.Length; ++i)
            {
                nebulas[i].enabled = false;
            }
        }
        if (settings.DebrisOff)
        {
            // Debris is both stopped from spawning and hidden as a combined mesh.
            DebrisManager.DebrisSpawnIgnore = true;
            DebrisCombinedMesh.SetActive(false);
        }
        if (settings.SimplifyEarth)
        {
            EarthClouds.SetActive(false);
        }
    }

    public void Setup()
    {
        try
        {
            // With DontWork set the scene is left untouched.
            if (DontWork) return;
            GraphicsLevelSettings settings = LookForDevicePreferences();
            SetupPreferences(settings);
        }
        catch (Exception exception)
        {
            // Only the stack trace is recorded; features disabled before the failure stay
            // disabled.
            Crashlytics.RecordCustomException("GraphicsManager", "Setup", exception.StackTrace);
        }
    }
}
