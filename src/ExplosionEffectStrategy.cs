/*
 * Base for effect playback strategies. It holds the manager, prefab and draw-call cost, plus an
 * Idle/Alive state that starts as Idle and lets subclasses skip work in Update.
 */
using UnityEngine;

public abstract class ExplosionEffectStrategy
{ 	
	public enum States
	{
		Idle, 
		Alive
	}
	protected States CurrentState;
	
	protected ExplosionsManager itsManager;
	public Transform	Prefab;
	public int	DrawCallCost;
	public abstract void Update();
	public abstract void Spawn(Vector3 position, Quaternion rotation);
	
	public ExplosionEffectStrategy(ExplosionsManager manager, Transform prefab, int DCCost) {
		DrawCallCost = DCCost;
		itsManager = manager;
		Prefab	= prefab;
	}
}
