using Forge3D;
using UnityEngine;

/// <summary>
/// Heals the allied enemy with the lowest health percent, other than itself, and draws a ray to it.
/// </summary>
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
		// Starting at 1 means only damaged allies qualify; with everyone at full health no target
		// is chosen and the ray hides.
		float num = 1f;
		int num2 = -1;
		for (int i = 0; i < GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies.Count; i++)
		{
			GameLogicEngine.Enemy enemy = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies[i];
			if (enemy.isAlive() && enemy.GetHpPercent() < num && enemy != actor)
			{
				num = enemy.GetHpPercent();
				num2 = i;
			}
		}
		if (num2 != -1)
		{
			GameLogicEngine.Enemy enemy2 = actor as GameLogicEngine.Enemy;
			CurrentTarget = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies[num2].GetShipRoot();
			desc.Target = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies[num2];
			desc.TargetRoot = desc.Target.GetShipRoot();
			CurrentTarget.DamageController.DoHeal(desc);
		}
		else
		{
			CurrentTarget = null;
		}
	}

	private void Update()
	{
		// The ray object is toggled only when its state differs, avoiding a SetActive call every
		// frame.
		if (Ray.isActiveAndEnabled != (CurrentTarget != null))
		{
			Ray.gameObject.SetActive(CurrentTarget != null);
		}
		if (CurrentTarget != null)
		{
			Vector3 vector = CurrentTarget.transform.position - base.transform.position;
			Ray.transform.rotation = Quaternion.LookRotation(vector);
			Ray.ApplyLenght(vector.magnitude);
		}
	}

	public override bool RoleCanAttack(GameLogicEngine.IBattleActor target)
	{
		// Acts only on targets whose ship is in the Battle state.
		return target.GetShipRoot().CurrentState == ShipRoot.ShipStates.Battle;
	}
}
