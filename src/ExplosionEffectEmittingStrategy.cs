/*
 * Plays an effect from one copy of the prefab, instantiated under the manager, by emitting its
 * bursts by hand. The constructor gathers the bursts of all the copy's particle systems into one
 * time-sorted schedule. Each Spawn runs a MEC coroutine that moves the copy to its spawn point
 * every frame and emits bursts as their times pass. Update drops finished coroutines and goes idle
 * once nothing is left alive.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;

public class ExplosionEffectEmittingStrategy: ExplosionEffectStrategy {
	private ParticleSystem[] EffectSystems;
	private ExplosionEffectShedule EffectPlayingShedule;

	private class ExplosionEffectShedule {
		public List<BurstDesc>	Bursts = new List<BurstDesc>(); 
		
		public class BurstDesc {
			public ParticleSystem	ps;
			public float time;
			public int	Max;
			public int	Min;
			
			public void Emit() {
				// Integer Random.Range excludes its upper bound, so Max+1 lets maxCount itself be
				// emitted.
				ps.Emit(UnityEngine.Random.Range(Min, Max+1));
			}
		}
		
		public ExplosionEffectShedule(ParticleSystem[] EffectSystems) {
			for (int j = 0; j < EffectSystems.Length; j++) {
				var psystem = EffectSystems[j];
				ParticleSystem.Burst[] Bursts = new ParticleSystem.Burst[psystem.emission.burstCount];
				var sz = psystem.emission.GetBursts(Bursts);
				for (var i =0; i<sz; ++i) {
					this.Bursts.Add(new BurstDesc(){ps = psystem, time = Bursts[i].time, Max=Bursts[i].maxCount, Min = Bursts[i].minCount});
				}
				
			}
			this.Bursts.Sort(ByTime);
		}
		
		
		static System.Comparison<BurstDesc> ByTime = (BurstDesc x, BurstDesc y) => {
			// Truncating after scaling by 1000 makes bursts less than a millisecond apart compare
			// equal; for example, 0.25 against 0.1 gives 150.
			return (int)((x.time - y.time) * 1000);
		};
		
	}
	
	ParticleSystem			EffectRootSystem;
	
	Transform PreparedObject;
	SFXChoser	Sfx;
	List<CoroutineHandle> 	Handlers = new List<CoroutineHandle>(16);
	
	public ExplosionEffectEmittingStrategy(ExplosionsManager manager, Transform prefab, int DCCost) : base(manager, prefab, DCCost)
	{
		PreparedObject = GameObject.Instantiate<Transform>(Prefab, this.itsManager.transform);
		EffectSystems = PreparedObject.GetComponentsInChildren<ParticleSystem>();
		Sfx = PreparedObject.GetComponent<SFXChoser>();
		
		EffectPlayingShedule =  new ExplosionEffectShedule(EffectSystems);
		EffectRootSystem = PreparedObject.GetComponent<ParticleSystem>();
	}
	
	public override void Update()
	{
		switch (CurrentState) {
		case States.Idle:
			return;
		default:
			// IsAlive(true) also checks the child systems, so the cost is released only after
			// every child has finished and every spawn has emitted its bursts.
			Handlers.RemoveAll(h => !h.IsRunning);
			if (!EffectRootSystem.IsAlive(true) && Handlers.Count == 0)
			{
				itsManager.DelDrawCalls(DrawCallCost);
				CurrentState = States.Idle;
			}
			break;
		}
	}
	public override void Spawn(Vector3 position, Quaternion rotation)
	{
		// Cost is charged only when leaving Idle, so overlapping spawns share the one copy and a
		// single charge.
		if (CurrentState == States.Idle)
			itsManager.AddDrawCalls(DrawCallCost);
		
		CurrentState = States.Alive;
		Handlers.Add(Timing.RunCoroutine(this.EmiterCoroutine(position, rotation, EffectPlayingShedule, PreparedObject)));
	}
	
	IEnumerator<float> EmiterCoroutine(Vector3 position, Quaternion rotation	, ExplosionEffectShedule shedule, Transform emitter_root)
	{
		// With no bursts the loop runs once and ends after one frame.
		var finish = shedule.Bursts.Count == 0;
		var StartTime = Time.time;
		int NextEmitter = 0;
		if (Sfx!=null)
			Sfx.Play();
		do
		{
			float CurrentTime = Time.time;
			
			float dt = CurrentTime - StartTime;
			// Set again before emitting each frame, since other running coroutines may have moved
			// the shared copy.
			emitter_root.position = position;
			emitter_root.rotation = rotation;
			while (NextEmitter < shedule.Bursts.Count)
			{
				
				var CurrentBurst = shedule.Bursts[NextEmitter];
				
				// Because the bursts are sorted, the loop can stop at the first burst not yet due,
				// and every burst due this frame emits together.
				if (CurrentBurst.time <= dt)
				{
					CurrentBurst.Emit();
					++ NextEmitter;
					if (NextEmitter == shedule.Bursts.Count)
						finish = true;
				}
				else
					break;
			}
			
			
			yield return Timing.WaitForOneFrame;
		}
		while (!finish);
		
	}

}
