// Stand-in for FastPool's FastPool: clones of one prefab, kept when despawned and reused.
using System.Collections.Generic;
using UnityEngine;

public class FastPool
{
    GameObject prefab;
    List<GameObject> cache = new List<GameObject>();

    internal FastPool(GameObject prefab)
    {
        this.prefab = prefab;
    }

    public static bool CreatingDone()
    {
        return true;
    }

    /// <summary>Reuses a despawned clone or makes a new one, places and activates it, then tells its IFastPoolItems.</summary>
    public GameObject FastInstantiate(Vector3 position, Quaternion rotation, Transform parent = null)
    {
        GameObject clone = null;
        // Clones destroyed with their scene are skipped.
        while (clone == null && cache.Count > 0)
        {
            clone = cache[cache.Count - 1];
            cache.RemoveAt(cache.Count - 1);
        }
        if (clone == null)
        {
            clone = Object.Instantiate(prefab, position, rotation, parent);
        }
        else
        {
            clone.transform.SetParent(parent, false);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
        }
        clone.SetActive(true);
        foreach (IFastPoolItem item in Items(clone))
            item.OnFastInstantiate(this);
        return clone;
    }

    /// <summary>The clone's T, or null when it has none (the clone then goes back to the pool).</summary>
    public T FastInstantiate<T>(Vector3 position, Quaternion rotation, Transform parent = null) where T : Component
    {
        GameObject clone = FastInstantiate(position, rotation, parent);
        T component = clone.GetComponent<T>();
        if (component == null)
            FastDestroy(clone);
        return component;
    }

    public T FastInstantiate<T>(Vector3 position) where T : Component
    {
        return FastInstantiate<T>(position, prefab.transform.rotation, null);
    }

    /// <summary>
    /// Every IFastPoolItem of the clone, also where it sits under an inactive parent (a row added to
    /// a closed panel is still a pooled item).
    /// </summary>
    static List<IFastPoolItem> Items(GameObject obj)
    {
        List<GameObject> all = new List<GameObject>();
        obj.transform.CollectHierarchy(all);
        List<IFastPoolItem> items = new List<IFastPoolItem>();
        foreach (GameObject go in all)
            foreach (Component c in go.components)
                if (c is IFastPoolItem item)
                    items.Add(item);
        return items;
    }

    /// <summary>Tells the clone's IFastPoolItems, deactivates it and keeps it for reuse.</summary>
    public void FastDestroy(GameObject obj)
    {
        if (cache.Contains(obj))
            return;
        foreach (IFastPoolItem item in Items(obj))
            item.OnFastDestroy();
        obj.SetActive(false);
        cache.Add(obj);
    }
}
