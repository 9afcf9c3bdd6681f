using UnityEngine;

/// <summary>
/// Spawns one randomly chosen explosion prefab at this object's position whenever it is disabled.
/// </summary>
public class ExplosionOnDisable : MonoBehaviour {
	public Transform[] Explosions;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDisable() {
		// Skips the spawn when no manager instance exists.
		if (ExplosionsManager.Instance != null) {
			ExplosionsManager.Instance.SpawnExplosion(Explosions [Random.Range (0, Explosions.Length)], transform.position, Quaternion.identity);
		}
	}
}
