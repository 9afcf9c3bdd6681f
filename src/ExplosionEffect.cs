/*
 * Serializable settings for one effect. Init stores the ID and builds an emitting or pooling
 * strategy from type, passing it the prefab and draw-call cost. Update and Spawn then forward to
 * that strategy, so Init must run before either of them.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionEffect {
	
	#region Types
	
	public enum Groups
	{
		None,
		MinionBlowUps,
		BossesBlowUps,
		PlayerBlowUps,
		_LAST_ENUM_
	}
	public enum Types
	{
		Pooling,
		Emitting
	}
	#endregion
	
	public Groups 					group;
	public Types					type = Types.Emitting;
	public float					SpawnRejectBudget = -1.0f; // not implemented yet
	public Transform				Prefab;
	public int						DrawCallCost;
	
	public int 						MinLevelAvailable;

	private int						ID;
	
	public int GetID() 
	{
		return ID;
	}

	ExplosionEffectStrategy	Strategy;
	
	public void Init(ExplosionsManager parent, int id)
	{
		ID = id;
		// Any type other than Emitting, which here means Pooling, gets the pooling strategy.
		if (type == Types.Emitting)
			Strategy = new ExplosionEffectEmittingStrategy(parent, this.Prefab, this.DrawCallCost);
		else
			Strategy = new ExplosionEffectPoolingStrategy(parent, this.Prefab, this.DrawCallCost);
	}
	
	public void Update()
	{
		this.Strategy.Update();
	}
	
	public void Spawn(Vector3 position, Quaternion rotation)
	{
		this.Strategy.Spawn(position, rotation);
	}
}
