// Stand-in for FastPool's FastPoolManager: one pool per prefab, made on first request.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools sit in a static dictionary keyed by prefab; with createIfNotExists false, an unknown
/// prefab gives null.
/// </summary>
public class FastPoolManager
{
    static FastPoolManager instance = null;
    static Dictionary<GameObject, FastPool> pools = new Dictionary<GameObject, FastPool>();

    public static FastPoolManager Instance
    {
        get
        {
            if (instance == null)
                instance = new FastPoolManager();
            return instance;
        }
    }

    public bool isInited()
    {
        return true;
    }

    public static FastPool GetPool(Transform prefab, bool createIfNotExists = true)
    {
        return GetPool(prefab.gameObject, createIfNotExists);
    }

    public static FastPool GetPool(GameObject prefab, bool createIfNotExists = true)
    {
        FastPool pool;
        if (!pools.TryGetValue(prefab, out pool) && createIfNotExists)
        {
            pool = new FastPool(prefab);
            pools.Add(prefab, pool);
        }
        return pool;
    }
}
