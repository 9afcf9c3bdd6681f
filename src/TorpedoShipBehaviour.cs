/*
 * A boss ship cycles through three states. It stays Idle until its BossAbilityController is ready,
 * then moves to Aiming and turns until the player is 28–32° off its nose, then moves to Charge. It
 * goes back to Idle once it is over 60 units away with the ability not ready, or over 90 units
 * away regardless. Each change of state swaps in the matching ShipMovingSetup. OnFastInstantiate
 * resets the state and fetches the player root that the Aiming and Charge states need.
 */
using UnityEngine;

public class TorpedoShipBehaviour : ShipBehaviour, IFastPoolItem
{
	private enum States
	{
		Idle = 0,
		Aiming = 1,
		Charge = 2
	}

	public ShipMovingSetup IdleState;

	public ShipMovingSetup AimingState;

	public ShipMovingSetup ChargeState;

	private BossAbilityController BossAC;

	private States CurrentState;

	protected override void OnStart()
	{
		BossAC = GetComponent<BossAbilityController>();
	}

	private void Update()
	{
		switch (CurrentState)
		{
		case States.Idle:
			if (BossAC && BossAC.isReady())
			{
				SetState(States.Aiming);
			}
			break;
		case States.Aiming:
			{
				Vector3 toPlayer = (PlayerShip.transform.position - ThisShip.transform.position).normalized;
				float angle = Vector3.Angle(ThisShip.transform.forward, toPlayer);
				// The narrow window around 30° is the trigger for the charge; exactly 30° aligned
				// is not required.
				if (angle > 28f && angle < 32f)
				{
					SetState(States.Charge);
				}
				break;
			}
		case States.Charge:
		{
			float sqrDistance = (ThisShip.transform.position - PlayerShip.transform.position).sqrMagnitude;
			// 3600 and 8100 are squared distances, that is 60 and 90 units.
			if ((sqrDistance > 3600f && !BossAC.isReady()) || sqrDistance > 8100f)
			{
				SetState(States.Idle);
			}
			break;
		}
		}
	}

	private void SetState(States state)
	{
		Debug.Log("Boss ship behaviour set state: " + state.ToString());
		switch (state)
		{
		case States.Idle:
			ThisShip.MovingController.SetMovingSetup(IdleState);
			break;
		case States.Aiming:
		{
			Vector3 toPlayer = (PlayerShip.transform.position - ThisShip.transform.position).normalized;
			float angle = Vector3.Angle(ThisShip.transform.forward, toPlayer);
			float rightDot = Vector3.Dot(toPlayer, ThisShip.transform.right);
			// More than 30° off, the turn goes opposite to the player's side; within 30° it goes
			// toward it. For example, at 50° with the player on the right (rightDot 0.6) the
			// strategy is TurnLeft.
			if (angle > 30f)
			{
				if (rightDot > 0f)
				{
					AimingState.RotationStrat = ShipMovingSetup.RotatingStrategy.TurnLeft;
				}
				else
				{
					AimingState.RotationStrat = ShipMovingSetup.RotatingStrategy.TurnRight;
				}
			}
			else if (rightDot > 0f)
			{
				AimingState.RotationStrat = ShipMovingSetup.RotatingStrategy.TurnRight;
			}
			else
			{
				AimingState.RotationStrat = ShipMovingSetup.RotatingStrategy.TurnLeft;
			}
			// AimingState is changed in place, so the setup object keeps the last chosen strategy.
			ThisShip.MovingController.SetMovingSetup(AimingState);
			break;
		}
		case States.Charge:
			ThisShip.MovingController.SetMovingSetup(ChargeState);
			break;
		}
		CurrentState = state;
	}

	public void OnFastInstantiate(FastPool pool)
	{
		// Setting the field directly does not apply IdleState to the movement controller; only
		// SetState does that.
		CurrentState = States.Idle;
		UpdatePlayerRoot();
	}

	public void OnFastDestroy()
	{
	}
}
