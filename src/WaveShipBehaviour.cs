/*
 * A boss ship follows its BossAbilityController's readiness. It switches to Charge with
 * CloseCombatState while the ability is ready and returns to Idle with IdleState when it is not.
 * Without a BossAbilityController it stays Idle.
 */
using UnityEngine;

public class WaveShipBehaviour : ShipBehaviour, IFastPoolItem
{
	private enum States
	{
		Idle = 0,
		Charge = 1
	}

	public ShipMovingSetup IdleState;

	public ShipMovingSetup CloseCombatState;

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
				SetState(States.Charge);
			}
			break;
		case States.Charge:
			if (BossAC && !BossAC.isReady())
			{
				SetState(States.Idle);
			}
			break;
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
		case States.Charge:
			ThisShip.MovingController.SetMovingSetup(CloseCombatState);
			break;
		}
		CurrentState = state;
	}

	public void OnFastInstantiate(FastPool pool)
	{
		// Resets to Idle without calling SetState, so the movement setup in use is not changed
		// here.
		CurrentState = States.Idle;
		UpdatePlayerRoot();
	}

	public void OnFastDestroy()
	{
	}
}
