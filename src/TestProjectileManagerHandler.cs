/*
 * Test projectile that moves forward at Speed, destroys itself five seconds after being enabled,
 * and holds a streak in TestProjectileManager from enable to disable.
 */
using UnityEngine;

public class TestProjectileManagerHandler : MonoBehaviour
{
    private int id = 0;
    public float Speed;
    private float SpawnTime = 0.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = transform.position + transform.forward * Speed * Time.deltaTime;
	    // Age is measured from OnEnable, not from Start.
	    if (Time.time - SpawnTime > 5.0f)
	    {
            Destroy(gameObject);
	    }
	}

    void OnEnable()
    {
        SpawnTime = Time.time;
        // TestProjectileManager must have run Init first, since spawning uses its item lists.
        id = TestProjectileManager.Instance.manager.SpawnProjectile(Color.white, transform);
    }

    void OnDisable()
    {
        TestProjectileManager.Instance.manager.DespawnProjectile(id);
    }
}
