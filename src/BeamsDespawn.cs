/*
 * Pooled object that counts spawns and despawns in static counters, and DespawnTime seconds after
 * spawning returns itself to the pool that created it, or destroys itself when no pool was
 * recorded.
 */
using UnityEngine;
using MEC;
using System.Collections;
using System.Collections.Generic;


public class BeamsDespawn : MonoBehaviour, IFastPoolItem
{
	public float DespawnTime;

	static int Spawned = 0;
	static int Despawned;

	FastPool itsPool;

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	public void OnSpawned()
	{
		Spawned++;
        Timing.RunCoroutine(DespawnCoroutine());
	}

	public void OnDespawned ()
	{
		Despawned++;
	}

	public void OnFastInstantiate(FastPool pool)
	{
		itsPool = pool;
		OnSpawned();
	}

	public void OnFastDestroy ()
	{
		OnDespawned ();
	}

    IEnumerator<float> DespawnCoroutine()
	{
        yield return Timing.WaitForSeconds(DespawnTime);

		if (itsPool != null)
		{
			itsPool.FastDestroy(transform.gameObject);
			// Cleared so that only the next OnFastInstantiate sets a pool again.
			itsPool = null;
		}
		else
		{
			Debug.Log("FastPool cache is empty!");
			Destroy(transform.gameObject);
		}
	}
}
