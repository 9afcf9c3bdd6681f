using UnityEngine;

/// <summary>
/// Spins a ship at a constant YRotation degrees per second and teleports it when it strays too far
/// from MovementHandlerRoot. The new position comes from MovementHandler.GetJumpPosition, with
/// explosion prefabs spawned at the old and new spots. In warp it neither spins nor jumps. OnEnable
/// and OnDisable link and unlink the handler root to the player, in the same way as the follow
/// controller.
/// </summary>
public class ME_ShipJump : ShipMovementController
{
	public enum TargetTypes
	{
		Player = 0
	}

	public Transform TeleportStartPrefab;

	public Transform TeleportEndPrefab;

	public ME_Jump MovementHandler;

	public ME_Follow MovementHandlerRoot;

	public bool NeedLinkHandler = true;

	public float MaxDistance;

	public float YRotation;

	private float CurrentDistance;

	public TargetTypes TargetType;

	private ShipRoot itsRoot;

	private void Start()
	{
		itsRoot = GetComponent<ShipRoot>();
	}

	private void Rotate()
	{
		transform.Rotate(0f, YRotation * Time.deltaTime, 0f);
	}

	private void Move()
	{
		Vector3 toHandler = MovementHandlerRoot.transform.position - transform.position;
		// CurrentDistance holds a squared distance, so it is compared against MaxDistance squared,
		// which avoids a square root.
		CurrentDistance = toHandler.sqrMagnitude;
		// For example, MaxDistance 30 triggers a jump once the squared distance exceeds 900.
		if (CurrentDistance > MaxDistance * MaxDistance)
		{
			// The start effect is spawned before the position changes and the end effect after it,
			// so each one marks its own side of the jump.
			ExplosionsManager.Instance.SpawnExplosion(TeleportStartPrefab, transform.position, Quaternion.identity);
			transform.position = MovementHandler.GetJumpPosition();
			ExplosionsManager.Instance.SpawnExplosion(TeleportEndPrefab, transform.position, Quaternion.identity);
		}
	}

	private void Update()
	{
		if (itsRoot && itsRoot.CurrentState == ShipRoot.ShipStates.InWarp)
		{
			return;
		}
		Rotate();
		Move();
	}

	public override void SetTarget(Transform t)
	{
	}

	public override ShipMovingSetup GetMovingSetup()
	{
		return null;
	}

	public override void SetMovingSetup(ShipMovingSetup s)
	{
	}

	public override void SetOnVectorDirection(Vector3 dir)
	{
	}

	public override void SetRoot(ShipRoot r)
	{
	}

	public override void Stun(float duration)
	{
	}

	private void OnEnable()
	{
		if (NeedLinkHandler)
		{
			if (TargetType == TargetTypes.Player)
			{
				Transform player = GameLogicEngine.Engine.Instance.Player.GetShipRoot().transform;
				MovementHandlerRoot.transform.SetParent(player.parent);
				MovementHandlerRoot.Target = player;
				MovementHandlerRoot.gameObject.SetActive(true);
			}
		}
	}

	private void OnDisable()
	{
		if (NeedLinkHandler)
		{
			MovementHandlerRoot.Target = null;
			MovementHandlerRoot.gameObject.SetActive(false);
		}
	}

	public override void FullStop()
	{
	}
}
