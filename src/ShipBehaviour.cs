/*
 * Base for ship behaviours: it caches its own ShipRoot in Start before calling the OnStart hook,
 * and PlayerShip is filled only when UpdatePlayerRoot is called.
 */
using UnityEngine;

public class ShipBehaviour : MonoBehaviour
{
	protected ShipRoot ThisShip;

	protected ShipRoot PlayerShip;

	private void Start()
	{
		ThisShip = GetComponent<ShipRoot>();
		OnStart();
	}

	protected void UpdatePlayerRoot()
	{
		PlayerShip = GameLogicEngine.Engine.Instance.Player.GetShipRoot();
	}

	protected virtual void OnStart()
	{
	}
}
