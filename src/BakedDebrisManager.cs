/*
 * Pools the debris and wreck objects found under this object and spawns them by toggling their
 * BakerEnabler. Init gathers both sets once and switches every member off. Wrecks are drawn at
 * random from a free list and returned to it by Despawn(Wreck). Debris are handed out in
 * round-robin order from a fixed list and are only switched off on Despawn. Spawned debris are
 * also tracked in Debris.ActiveDebrises.
 */
using UnityEngine;
using System.Collections.Generic;

public class BakerManagerItem<T>
{
    public T item;
    public BakerEnabler enabler;
}

public class BakedDebrisManager : MonoBehaviour
{
    static BakedDebrisManager _instance = null;
    /// <summary>
    /// Finds the scene's manager on first access and runs Init, so callers that arrive before Start
    /// still get filled pools. The isInited guard makes the later Init from Start do nothing.
    /// </summary>
    public static BakedDebrisManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BakedDebrisManager>();
                _instance.Init();
            }

            return _instance;
        }
    }

    List<BakerEnabler> DebrisList;
    List<BakerEnabler> WreckList;

    int debris_index = 0;

    public bool DebrisSpawnIgnore;

    bool isInited = false;

    List<Wreck> SpawnedWreckList = new List<Wreck>();

    // Use this for initialization
    void Start()
    {
        Init();
        _instance = this;
    }

    void Init()
    {
        if (isInited)
            return;

        var debrises = GetComponentsInChildren<Debris>();
        var wrecks = GetComponentsInChildren<Wreck>();

        DebrisList = new List<BakerEnabler>(debrises.Length);
        WreckList = new List<BakerEnabler>(wrecks.Length);

        for (int i = 0; i < debrises.Length; i++)
        {
            BakerEnabler be = debrises[i].GetComponent<BakerEnabler>();

            be.SwitchOff();

            DebrisList.Add(be);
        }

        for (int i = 0; i < wrecks.Length; i++)
        {
            BakerEnabler enabler = wrecks[i].GetComponent<BakerEnabler>();

            enabler.SwitchOff();
           

            WreckList.Add(enabler);
        }

        isInited = true;
    }

    public Wreck SpawnWreck()
    {
        // When the free list is empty, the first spawned wreck of type Empty is collected. The
        // second check below only passes if that Collect put an enabler back into WreckList.
        if (WreckList.Count == 0)
        {
            for (int i = 0; i < SpawnedWreckList.Count; i++)
            {
                if(SpawnedWreckList[i].Type == Wreck.Types.Empty)
                {
                    SpawnedWreckList[i].Collect();
                    break;
                }
            }
        }

        if (WreckList.Count == 0)
            return null;

        int index = Random.Range(0, WreckList.Count);

        BakerEnabler be = WreckList[index];
        // Removing the pick keeps a spawned wreck from being handed out again until it is
        // despawned.
        WreckList.RemoveAt(index);

        be.SwitchOn();

        var wreck = be.gameObject.GetComponent<Wreck>();

        SpawnedWreckList.Add(wreck);
        return wreck;
    }

    public Debris SpawnDebris()
    {
        if (DebrisSpawnIgnore)
            return null;

        // Round-robin: with three debris, the fifth spawn uses index 4 % 3 = 1 and reuses that
        // object even if it is still active.
        BakerEnabler be = DebrisList[debris_index % DebrisList.Count];
        be.SwitchOn();
        debris_index++;

        Debris d = be.gameObject.GetComponent<Debris>();

        d.Init();

        Debris.ActiveDebrises.Add(d);

        return d;
    }

    public void Despawn(Wreck wreck)
    {
        SpawnedWreckList.Remove(wreck);

        BakerEnabler be = wreck.gameObject.GetComponent<BakerEnabler>();

        be.SwitchOff();

        WreckList.Add(be);

    }

    public void Despawn(Debris debris)
    {
        if (DebrisSpawnIgnore)
            return;

        Debris.ActiveDebrises.Remove(debris);

        BakerEnabler be = debris.gameObject.GetComponent<BakerEnabler>();

        be.SwitchOff();
    }
}
