/*
 * Registers the object's transform as a projectile streak with ProjectilesManagersHolder on enable
 * and frees it on disable, keeping the returned id in between.
 */
using UnityEngine;

public class ProjectileHandler : MonoBehaviour
{
    public int Type = 0;
    public Color color = Color.white;

    private int id = -1;
    private ProjectilesManagersHolder manager = null;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    void OnEnable()
    {
        if (manager == null) manager = ProjectilesManagersHolder.Instance;
        // The id is -1 if the holder has not started or Type is out of range; despawning ignores
        // that id.
        id = manager.SpawnProjectile(Type, color, transform);
    }

    void OnDisable()
    {
        if (manager == null) manager = ProjectilesManagersHolder.Instance;
        if (manager != null) manager.DespawnProjectile(Type, id);
        id = -1;
    }
}
