/*
 * Steers a ship each frame toward a MovementHandler transform. Rotate turns it toward the handler
 * by at most RotationSpeed degrees per second, and Move pushes it forward at a speed scaled by how
 * well it faces the handler and how close it is. Stun freezes the last turn step and a movement
 * vector until StunEffectEnd, and StunnedMove replays them each frame. While the ship is in warp
 * it does not move. Enabling links MovementHandlerRoot to the player, and disabling unlinks it.
 */
using UnityEngine;

public class ME_ShipFollow : ShipMovementController
{
	public enum TargetTypes
	{
		Player = 0
	}

	public float MaxSpeed;

	public float MinSpeed = 5f;

	public float RotationSpeed;

	public ME_Follow MovementHandlerRoot;

	public bool NeedLinkHandler = true;

	public Transform MovementHandler;

	public TargetTypes TargetType;

	private Vector3 direction;

	private float Forward;

	private float Right;

	private float CurrentDistance;

	private float LastDistance;

	private float StunEffectEnd;

	private Vector3 OnStunMovingVector;

	private float OnStunRotationSpeed;

	private ShipRoot itsRoot;

	private void Start()
	{
		itsRoot = GetComponent<ShipRoot>();
	}

	private void Rotate()
	{
		// Also fills CurrentDistance, Forward and Right, which Move and Stun read later, so Rotate
		// must run before either of them.
		direction = MovementHandler.position - transform.position;
		CurrentDistance = direction.magnitude;
		direction.Normalize();
		Forward = Vector3.Dot(direction, transform.forward);
		Right = Vector3.Dot(direction, transform.right);
		float angle = Vector3.Angle(direction, transform.forward);
		// For example, RotationSpeed 90 at deltaTime 0.02 gives maxTurn 1.8; a 10° error with the
		// handler on the right yields a +1.8° turn, while a 1° error yields exactly +1°.
		float maxTurn = RotationSpeed * Time.deltaTime;
		if (angle < maxTurn)
		{
			// The signed per-frame turn is kept so that StunnedMove can repeat it; it is not
			// rescaled by deltaTime there.
			OnStunRotationSpeed = (Right > 0f) ? angle : -angle;
		}
		else
		{
			OnStunRotationSpeed = (Right > 0f) ? maxTurn : -maxTurn;
		}
		transform.Rotate(0f, OnStunRotationSpeed, 0f);
	}

	private void Move()
	{
		LastDistance = CurrentDistance;
		// Speed fades in over the last 5 units: at distance 2.5, slowdown is 0.5, so MaxSpeed 20
		// with Forward 0.8 gives 8.
		float slowdown = Mathf.Clamp(CurrentDistance, 0f, 5f) / 5f;
		float speed = MaxSpeed * Forward * slowdown;
		// MinSpeed is a floor, so the ship never stops or reverses, even right on top of the
		// handler.
		if (speed < MinSpeed)
		{
			speed = MinSpeed;
		}
		// When the handler is roughly beside or behind (Forward ≤ 0.1), the ship crawls forward at
		// MinSpeed while Rotate brings it around.
		if (Forward > 0.1)
		{
			OnStunMovingVector = transform.forward * speed;
		}
		else
		{
			OnStunMovingVector = transform.forward * MinSpeed;
		}
		transform.position += OnStunMovingVector * Time.deltaTime;
	}

	private void StunnedMove()
	{
		transform.Rotate(0f, OnStunRotationSpeed, 0f);
		transform.position += OnStunMovingVector * Time.deltaTime;
	}

	private void Update()
	{
		if (itsRoot && itsRoot.CurrentState == ShipRoot.ShipStates.InWarp)
		{
			return;
		}
		// A stun takes priority over normal steering until Time.time passes StunEffectEnd.
		if (StunEffectEnd > Time.time)
		{
			StunnedMove();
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
		StunEffectEnd = Time.time + duration;
		// Uses Forward and CurrentDistance from the last Rotate, and unlike Move it applies no
		// MinSpeed floor, so a stunned ship can drift slower than it normally moves.
		float slowdown = Mathf.Clamp(CurrentDistance, 0f, 5f) / 5f;
		if (Forward > 0.1)
		{
			OnStunMovingVector = transform.forward * MaxSpeed * Forward * slowdown;
		}
		else
		{
			// When the handler is not ahead, 0.1 is used as the alignment factor so that the ship
			// keeps a small forward drift.
			OnStunMovingVector = transform.forward * MaxSpeed * 0.1f * slowdown;
		}
	}

	private void OnEnable()
	{
		if (NeedLinkHandler)
		{
			if (TargetType == TargetTypes.Player)
			{
				Transform player = GameLogicEngine.Engine.Instance.Player.GetShipRoot().transform;
				// The handler root is moved under the player ship's parent and made to follow the
				// player before it is switched on.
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
