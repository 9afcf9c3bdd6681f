/*
 * Base for ship role components. It holds tuning coefficients and the battle actor, and subclasses
 * supply FireOnce and RoleCanAttack.
 */
using UnityEngine;

public abstract class ShipActionBaseBehaviour : MonoBehaviour
{
	[Header("Role common parameters")]
	public float HealthCoef = 1f;

	public float ActionCoef = 1f;

	public float RoF = 1f;

	public float BehaviourActionCoef = 1f;

	protected GameLogicEngine.IBattleActor actor;

	public abstract void FireOnce(GameLogicEngine.AttackDescriptor desc);

	public abstract bool RoleCanAttack(GameLogicEngine.IBattleActor target);

	private void Init(GLEDescriptor desc)
	{
		// A descriptor whose object is not an IBattleActor is logged, and the actor stays null.
		actor = desc.gle_object as GameLogicEngine.IBattleActor;
		if (actor == null)
		{
			Debug.LogError("Can't convert GLE object to IBattleActor");
			return;
		}
		GameLogicEngine.Enemy enemy = actor as GameLogicEngine.Enemy;
		if (enemy != null)
		{
			// Only Enemy actors receive the coefficients; note the argument order HealthCoef,
			// ActionCoef, BehaviourActionCoef, RoF.
			enemy.InitRole(HealthCoef, ActionCoef, BehaviourActionCoef, RoF);
		}
	}
}
