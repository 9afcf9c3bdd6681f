/*
 * Plays each spawn as its own instance taken from a FastPool for the prefab, and charges the
 * draw-call cost once per instance. Update returns to the pool each instance whose systems,
 * children included, have finished, releases its cost, and goes idle once none remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplosionEffectPoolingStrategy: ExplosionEffectStrategy {
	FastPool			itsPool;
	List<ParticleSystem>			PooledParticleSystem = new List<ParticleSystem>();
	
	public ExplosionEffectPoolingStrategy(ExplosionsManager manager, Transform prefab, int DCCost) : base(manager, prefab, DCCost)
	{
		itsPool = FastPoolManager.GetPool(this.Prefab, true);
	}
	
	public override void Spawn(Vector3 position, Quaternion rotation)
	{
		itsManager.AddDrawCalls(DrawCallCost);
		CurrentState = States.Alive;
		var targetObj = itsPool.FastInstantiate(position, rotation, itsManager.transform);
		PooledParticleSystem.Add(targetObj.GetComponent<ParticleSystem>());
		var sfx = targetObj.GetComponent<SFXChoser>();
		if (sfx!=null)
			sfx.Play();
	}
	
	public override void Update()
	{
		switch (CurrentState) {
		case States.Idle:
			return;
		default:
			// The index advances only when an item is kept, because RemoveAt shifts the next item
			// into slot i.
			for (int i=0; i<PooledParticleSystem.Count;) {
				if (PooledParticleSystem[i].IsAlive(true))
					++i;
				else {
					itsPool.FastDestroy(PooledParticleSystem[i].gameObject);
					PooledParticleSystem.RemoveAt(i);
					itsManager.DelDrawCalls(DrawCallCost);	
				}
				
				if (PooledParticleSystem.Count == 0)
					CurrentState = States.Idle;
			}
			
			
			break;
		}
	}
	
}
