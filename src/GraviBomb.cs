/*
 * Pulls battle actors toward the bomb each frame. A player bomb pulls the current level's live,
 * active enemies, plus the boss during a boss fight; any other bomb pulls only the player, and
 * only during Battle. Each actor moves MovingSpeed units per second along the direction to the
 * bomb, whatever its distance, and nearby debris is magnetized too.
 */
using System.Collections.Generic;
using GameLogicEngine;
using UnityEngine;

public class GraviBomb : MonoBehaviour
{
	public float MovingSpeed;
	public bool PlayerBomb;

	/// <summary>
	/// Reused and cleared each frame so the list is not reallocated.
	/// </summary>
	private readonly List<IBattleActor> Actors = new List<IBattleActor>(50);

	private void Start()
	{
	}

	private void Update()
	{
	    Actors.Clear();
		if (PlayerBomb) {
			foreach (Enemy enemy in Engine.Instance.world.GetCurrentLevel().Enemies)	{
				if (!enemy.isAlive() || !enemy.Root.isActiveAndEnabled)	{
					continue;
				}
				Actors.Add(enemy);
			}

			if (Engine.Instance.CurrentState == GameLogicEngine.Engine.JourneyStates.BossFight) {
				var enemy = Engine.Instance.world.GetCurrentLevel().Boss;
				if (enemy.isAlive() && enemy.Root.isActiveAndEnabled) {
					Actors.Add(enemy);
				}
			}
		}
		else if (Engine.Instance.CurrentState == GameLogicEngine.Engine.JourneyStates.Battle) {
			Actors.Add(Engine.Instance.Player);
		}

		foreach (var actor in Actors)
		{
			// Bomb minus actor points toward the bomb; normalizing keeps the step at MovingSpeed
			// per second.
			var delta = transform.position - actor.GetShipRoot().GetPosition();
			delta.Normalize();
			actor.GetShipRoot().transform.position += delta*MovingSpeed*Time.deltaTime;
		}
		Debris.Magnet(60 * Time.deltaTime, transform.position, 50f);
	}
}
