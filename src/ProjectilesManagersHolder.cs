/*
 * Scene singleton owning one ProjectilesManager per projectile type index. It forwards Start,
 * Update and LateUpdate to each manager in order and routes spawn and despawn calls by type.
 * Before Start has run, spawns return -1 and despawns do nothing.
 */
using UnityEngine;

public class ProjectilesManagersHolder : MonoBehaviour
{
    private static ProjectilesManagersHolder _instance = null;

    public static ProjectilesManagersHolder Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ProjectilesManagersHolder>();
            }
            return _instance;
        }
    }


    public Camera WorkCamera = null;
    public ProjectilesManager[] Managers;

    private bool inited = false;

    // Use this for initialization
    void Start ()
	{
	    for (int i = 0; i < Managers.Length; i++)
	    {
	        // The index in the name keeps each manager's line distinct.
	        Managers[i].Init("ProjectilesManagerLine" + i, WorkCamera);
	    }
	    inited = true;
	}
	
	// Update is called once per frame
	void Update () {
	    for (int i = 0; i < Managers.Length; i++)
	    {
	        Managers[i].Update();
	    }
	}

    void LateUpdate()
    {
        for (int i = 0; i < Managers.Length; i++)
        {
            Managers[i].LateUpdate();
        }
    }

    public int SpawnProjectile(int type, Color color, Transform start_pos)
    {
        // -1 is the value despawning ignores, so an early spawn pairs with a harmless despawn.
        if (!inited) return -1;
        if (type >= 0 && type < Managers.Length)
        {
            return Managers[type].SpawnProjectile(color, start_pos);
        }
        else Debug.LogError("Incorrect type of projectile manager");
        return -1;
    }

    public void DespawnProjectile(int type, int id)
    {
        if (!inited) return;
        if (type >= 0 && type < Managers.Length)
        {
            Managers[type].DespawnProjectile(id);
        }
    }

    void OnDisable()
    {
        // The next Instance access searches the scene again instead of returning this disabled
        // object.
        _instance = null;
    }
}
