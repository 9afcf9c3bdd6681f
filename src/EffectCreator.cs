/*
 * Each time this object is enabled, spawns the prefab's effect here through the manager.
 */
using UnityEngine;

public class EffectCreator : MonoBehaviour {
	
	public Transform	EffectPrefab;
	
	void OnEnable()
	{
		ExplosionsManager.Instance.SpawnExplosion(EffectPrefab, transform.position , transform.rotation);
	}
}
