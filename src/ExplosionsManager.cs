/*
 * Routes explosion requests from a prefab Transform to the ExplosionEffect configured for it,
 * ticks every effect each frame and keeps a shared draw-call counter that effects raise and lower.
 * Init fills a prefab-to-effect map and one effect list per group once, from Start or lazily from
 * the first SpawnExplosion. Requests are dropped until the pool manager is ready and the game has
 * run three seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosionsManager : MonoBehaviour
{
    private static ExplosionsManager _instance = null;

    public static ExplosionsManager Instance
    {
        get
        {
            // The scene is searched only while no instance is cached; later calls return the
            // cached one.
            if (_instance == null)
            {
                _instance = FindObjectOfType<ExplosionsManager>();
            }                  
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public ExplosionEffect[] Effects;

    private Dictionary<Transform, ExplosionEffect> PrefabToEffectMap = new Dictionary<Transform, ExplosionEffect>();
    private List<List<ExplosionEffect>> GroupsToEffects = new List<List<ExplosionEffect>>();
    private int CurrentDrawCalls = 0;
    public int DrawCallsBudget = 0;
    public int UsedDrawCalls = 0;

    private void Init()
    {
        // A non-empty map means Init has already run, since Start and SpawnExplosion can both call
        // it.
        if (PrefabToEffectMap.Count != 0) return;
        for (int i = 0; i < (int)ExplosionEffect.Groups._LAST_ENUM_; i++)
        {
            GroupsToEffects.Add(new List<ExplosionEffect>());
        }
        for (int i = 0; i < Effects.Length; i++)
        {
            Effects[i].Init(this, i);
            // Two effects with the same prefab make Dictionary.Add throw.
            PrefabToEffectMap.Add(Effects[i].Prefab, Effects[i]);
            // The group value indexes GroupsToEffects, which holds one list for each enum value
            // below _LAST_ENUM_.
            GroupsToEffects[(int)(Effects[i].group)].Add(Effects[i]);
        }
    }	

	// Update is called once per frame
	void Update ()
	{
	    for (int i = 0; i < Effects.Length; i++)
	    {
	        Effects[i].Update();
	    }
	}

    public void AddDrawCalls(int dc)
    {
        CurrentDrawCalls += dc;
        // UsedDrawCalls mirrors the private counter after every change.
        UsedDrawCalls = CurrentDrawCalls;
    }

    public void DelDrawCalls(int dc)
    {
        CurrentDrawCalls -= dc;
        // A negative total is only logged and is kept as it is.
        if (CurrentDrawCalls < 0) Debug.LogError("incorrect draw call deleting!");
        UsedDrawCalls = CurrentDrawCalls;
    }

    public void SpawnExplosion(Transform prefab, Vector3 position,
        Quaternion rotation)
    {
        // Requests arriving in the first 3 seconds of game time or before the pool is ready are
        // ignored without a log.
        if (!FastPoolManager.Instance.isInited() || Time.time < 3.0f) return;
        if (PrefabToEffectMap.Count == 0) Init();
        ExplosionEffect effect = null;
        // An unregistered prefab logs its name and spawns nothing.
        if (PrefabToEffectMap.TryGetValue(prefab, out effect))
        {
            effect.Spawn(position, rotation);
        }
        else Debug.LogError("Can't find effect by prefab in SpawnExplosion: " + prefab.gameObject.name);
    }
}
