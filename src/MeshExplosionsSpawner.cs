/*
 * While enabled, spawns a random explosion prefab at a random vertex of config, scaled by offset
 * and moved into world space. The first explosion comes after start_delay.
 */
using UnityEngine;

public class MeshExplosionsSpawner : MonoBehaviour {
	public MeshPointsConfig config;
	public float min_delay;
	public float max_delay;
	public float start_delay;
	private float delay = 999f;
	public Transform[] ExplosionPrefabs;
	public float offset = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(delay<=0f)
		{
			// delay is added to, not reset, so any time spent past zero shortens the next
			// interval.
			delay += Random.Range(min_delay, max_delay);
			Vector3 place = config.vertecies_list[Random.Range(0, config.vertecies_list.Count)] * offset;
			place = transform.localToWorldMatrix.MultiplyPoint(place);
			ExplosionsManager.Instance.SpawnExplosion(ExplosionPrefabs[Random.Range(0, ExplosionPrefabs.Length)], place, Quaternion.identity);
		}
		delay -= Time.deltaTime;
	}

	void OnEnable()
	{
		delay = start_delay;
	}
}
