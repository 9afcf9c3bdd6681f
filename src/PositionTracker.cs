/*
 * Once the game is inited, each LateUpdate moves and turns this object to follow a ship chosen by
 * Type. Player modes re-read the player's ship root every frame. Enemy target mode follows
 * whatever OnEngineEvent last stored. Boss mode also switches to the boss during a boss fight on a
 * boss level. Listens to the engine dispatcher from Start to OnDestroy.
 */
using System;
using UnityEngine;

public class PositionTracker : MonoBehaviour
{
	public enum PositionType
	{
		PlayerTargetPos,
		PlayerRealPos,
		EnemyTarget,
		EnemyBoss
	}

	public PositionType Type;

	/// <summary>
	/// All modes share this field; it stays null until a mode or an engine event sets it, and while
	/// it is null the object does not move.
	/// </summary>
	Transform Target;


	void Start ()
	{
		GameLogicEngine.Engine.Instance.dispatcher.AddListener (OnEngineEvent);
	}

	void OnDestroy ()
	{
		GameLogicEngine.Engine.Instance.dispatcher.RemoveListener (OnEngineEvent);
	}

	void LateUpdate ()
	{
        if (!EngineSupportClass.Instance.GameInited)
            return;

        switch (Type)
		{
			case PositionType.EnemyBoss:

				if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel ().isBossLevel () &&
				    GameLogicEngine.Engine.Instance.CurrentState == GameLogicEngine.Engine.JourneyStates.BossFight)
				{
					Target = GameLogicEngine.Engine.Instance.world.GetCurrentLevel ().Boss.GetShipRoot ().transform;
				}

				if (Target != null)
				{
					transform.position = Target.position;
					transform.rotation = Target.rotation;
				}

				break;
			case PositionType.EnemyTarget:

				if (Target != null)
				{
					transform.position = Target.position;
					transform.rotation = Target.rotation;
				}

				break;
			case PositionType.PlayerRealPos:
				Target = GameLogicEngine.Engine.Instance.Player.GetShipRoot ().transform;

				if (Target != null)
				{
					transform.position = Target.position;
					transform.rotation = Target.rotation;
				}

				break;
			case PositionType.PlayerTargetPos:
				Target = GameLogicEngine.Engine.Instance.Player.GetShipRoot ().transform;

				if (Target != null)
				{
					// Position comes from the ship root's GetPosition rather than its transform,
					// while rotation still comes from the transform.
					transform.position = GameLogicEngine.Engine.Instance.Player.GetShipRoot ().GetPosition();
					transform.rotation = Target.rotation;
				}

				break;
		}


	}

	void OnEngineEvent (int msg)
	{
		var type = (GameLogicEngine.Engine.EventTypes)msg;

		if (type == GameLogicEngine.Engine.EventTypes.MainTargetChanged)
		{
			var enemies = GameLogicEngine.Engine.Instance.world.GetCurrentLevel ().Enemies;

			for (int i = 0; i < enemies.Count; ++i)
			{
				// The first enemy flagged as main target wins; the boss is only a fallback when no
				// enemy is flagged.
				if (enemies [i].isMainTarget)
				{
					Target = enemies [i].GetShipRoot ().transform;
					return;
				}
			}

			if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel ().isBossLevel () &&
			    GameLogicEngine.Engine.Instance.CurrentState == GameLogicEngine.Engine.JourneyStates.BossFight)
			{
				Target = GameLogicEngine.Engine.Instance.world.GetCurrentLevel ().Boss.GetShipRoot ().transform;
			}
		}
	}
}
