/*
 * A repair ray for a ship: each FireOnce heals the living enemy with the lowest health percentage,
 * other than its own actor, and Update points and sizes the lightning ray at that target for as
 * long as one is held.
 */
using Forge3D;
using UnityEngine;

public class RayRepairShipLogic : ShipActionBaseBehaviour
{
	public F3DLightning Ray;

	private ShipRoot CurrentTarget;

	private void Start()
	{
	}

	private void OnDisable()
	{
		CurrentTarget = null;
	}

	public override void FireOnce(GameLogicEngine.AttackDescriptor desc)
	{
		// Starting at 1 with a strict less-than leaves enemies at full health out; with enemies at
		// 0.4 and 0.7, the one at 0.4 is chosen.
		float lowestHp = 1f;
		int lowestIndex = -1;
		for (int i = 0; i < GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies.Count; i++)
		{
			GameLogicEngine.Enemy enemy = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies[i];
			if (enemy.isAlive() && enemy.GetHpPercent() < lowestHp && enemy != actor)
			{
				lowestHp = enemy.GetHpPercent();
				lowestIndex = i;
			}
		}
		if (lowestIndex != -1)
		{
			CurrentTarget = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies[lowestIndex].GetShipRoot();
			desc.Target = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies[lowestIndex];
			desc.TargetRoot = desc.Target.GetShipRoot();
			CurrentTarget.DamageController.DoHeal(desc);
		}
		else
		{
			// With no damaged ally the target is cleared, and the next Update hides the ray.
			CurrentTarget = null;
		}
	}

	private void Update()
	{
		// The ray is toggled only when its active state differs from whether there is a target,
		// instead of calling SetActive every frame.
		if (Ray.isActiveAndEnabled != (CurrentTarget != null))
		{
			Ray.gameObject.SetActive(CurrentTarget != null);
		}
		if (CurrentTarget != null)
		{
			Vector3 toTarget = CurrentTarget.transform.position - transform.position;
			Ray.transform.rotation = Quaternion.LookRotation(toTarget);
			// The ray is stretched to the exact distance, so it reaches the target's position.
			Ray.ApplyLenght(toTarget.magnitude);
		}
	}

	public override bool RoleCanAttack(GameLogicEngine.IBattleActor target)
	{
		// This role can act only on targets whose ship is in the Battle state.
		return target.GetShipRoot().CurrentState == ShipRoot.ShipStates.Battle;
	}
}
