/*
 * Scene-wide registry of background objects and level groups, found on first access to Instance.
 * Initialization collects every object tagged for the far and near background planes into a
 * dictionary keyed by the hash of its name and hides them. It then lets every level config in
 * every group resolve its objects from that dictionary. Level numbers map to groups in blocks of
 * 30 and wrap around the group array.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class LevelConfigShipDescriptor
{
    public Transform ShipPrefab;
    public float Probability;
}

[Serializable]
public class FirstPlaneObjectConfig
{
    public string ObjectName;
    [HideInInspector]
    public GameObject ObjectCache;
    public bool ConcretePosition;
    public Vector3 pos;
    public Vector3 rot;
    public Vector3 scale;
}

public class BackgroundsConfig : MonoBehaviour
{
    public LevelsGroupConfig[] LevelGroups;
    static BackgroundsConfig _instance = null;

    public Dictionary<int, GameObject> BackgroundObjects = new Dictionary<int, GameObject>();

    public static BackgroundsConfig Instance
    {
        get
        {
            if(null == _instance )
            {
                _instance = FindObjectOfType<BackgroundsConfig>();
                // _instance is set before Init, so BuildCache calling back into Instance gets this
                // object instead of starting Init again.
                _instance.Init();
            }

            return _instance;
        }
    }

    void Init() {
        GameObject[] BackPlaneObjs = GameObject.FindGameObjectsWithTag("BackFarPlane");
        GameObject[] FrontPlaneObjs = GameObject.FindGameObjectsWithTag("BackNearPlane");

        foreach (GameObject go in BackPlaneObjs)
        {
            // Add throws on a repeated key, so two background objects with the same name, or names
            // with equal hashes, stop initialization.
            BackgroundObjects.Add(go.name.GetHashCode(), go);
            go.SetActive(false);
        }

        foreach (GameObject go in FrontPlaneObjs)
        {
            BackgroundObjects.Add(go.name.GetHashCode(), go);
            go.SetActive(false);
        }

        // Runs after both planes are registered, because BuildCache looks names up in
        // BackgroundObjects.
        foreach(LevelsGroupConfig levelgroup in LevelGroups) {
            foreach (WorldLevelConfig worldConfig in levelgroup.Levels)
            {
                worldConfig.BuildCache();
            }
        }
    }

    public LevelsGroupConfig GetLevelGroupConfig(int level) 
    {
        // Example: level 75 gives group 2. With two groups the modulo wraps it to group 0, and
        // that group then picks its entry 75 % 30 = 15.
        int groupindex = level / 30;
        return LevelGroups[groupindex % LevelGroups.Length];
    }

    public WorldLevelConfig GetLevelConfig(int level) 
    {
        LevelsGroupConfig levelgroup = GetLevelGroupConfig(level);

        return levelgroup.GetLevel(level);
    }
}
