/*
 * Moves a ship every frame along its own forward axis while steering its yaw. Normally CalcMove
 * clears the steering value Right, lets the rotation strategy in WorkSetup set it, turns toward
 * the accumulated yaw, ramps speed up to the maximum and hands the resulting velocity to the
 * root's target handlers. While a stun lasts, the ship instead drifts along the direction it faced
 * when stunned. Pool callbacks reset state between uses: spawning re-reads the current yaw and
 * clears the stun, and despawning drops the target and steering.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ShipMoving : ShipMovementController, IFastPoolItem
{
	Transform Target;
	//направление движения
	float Right;
	/// <summary>
	/// Throttle in [-1, 1] set by UpdateOrbitSpeed; it is -1 when there is no target.
	/// </summary>
	float Forward;

	private float CurrentSpeed;
	private float TargetSpeed;

	//текущий угол поворота относительно Root. Движение должно быть плавным
	float YRotation;

	/// <summary>
	/// Given by SetRoot; while it is unset, CalcMove still moves the ship but passes its velocity
	/// to no target handlers.
	/// </summary>
	ShipRoot Root;

	//на время отлючаются все системы корабля
	// и корабль двигается в случайном направлении
	float StunEffectEnd;
	/// <summary>
	/// Captured by Stun; the stunned drift uses it with CurrentSpeed, which keeps its stun-time
	/// value unless FullStop zeroes it.
	/// </summary>
	Vector3 OnStunMovingVector;

	// данная переменная прописывается к кораблю лидеру 
	// вместе с командой следования 
	Vector3 OnVectorDirection;   // в противном случае стоит value equale Vector3.zero

	public ShipMovingSetup WorkSetup;
	
	void Start()
	{
		OnVectorDirection = new Vector3(0f, 0f, 1f);
	}

	public override void SetTarget(Transform t)
	{
		Target = t;
	}

    public override ShipMovingSetup GetMovingSetup()
    {
        return WorkSetup;
    }

    public override void SetMovingSetup(ShipMovingSetup s)
    {
        WorkSetup = s;
    }

    public override void SetOnVectorDirection(Vector3 dir)
	{
		OnVectorDirection = dir;
	}

    public override void SetRoot(ShipRoot r)
    {
        Root = r;
    }

    //сброс параметров движения
    void Clear()
	{
		Target = null;
		Right = 0f;
		Forward = 0f;

		TargetSpeed = WorkSetup.MaxMovementSpeed;
		
		YRotation = 0f;
	}
	
	/// <summary>
	/// Adds to Right when the other object lies on this ship's right and subtracts when it lies on
	/// the left, by x^5 of how deep it is in the reaction band. Example: sizes 5 and 5 give a band
	/// from distance 10 to 30; at 20, x = 1 - (20 - 10) / 20 = 0.5 and the change is 0.03125; at 10
	/// or less it is 1, and at 30 or more nothing is added.
	/// </summary>
	void UpdateEvasion(Transform EvadeObject, float EvadeObjectSize, float OurObjectSize) //Evasion - уклонения
	{
		var v = EvadeObject.position - transform.position;
		
		var totalSize = OurObjectSize + EvadeObjectSize;
		var r = totalSize * 2;

		var d = v.magnitude;

		// форсим объекты начинать уход с более ближнего расстояния
		var x = 1f - Mathf.Clamp((d - OurObjectSize - EvadeObjectSize) / r, 0f, 1f);
		if (x <= 0f)
			return;

		// за основу берем кривую вида x^5 , где x - [0, 1]
		var dirChange = Mathf.Pow(x, 5f);

		var dot2 = Vector3.Dot(transform.right, v);
		
		bool plus =  dot2 > 0f;

		Right += plus ? dirChange : -dirChange;
	}
	
	/// <summary>
	/// Right, clamped to [-1, 1], scales the turn: YRotation accumulates the wanted yaw in [0,
	/// 360), and the real yaw moves toward it by at most RotationSpeed*dt degrees, so 90 degrees
	/// per second at dt 0.02 allows 1.8 degrees per frame.
	/// </summary>
	void UpdateRotation(float dt)
	{
		Right = Mathf.Clamp(Right, -1f, 1f);
		YRotation += Right * WorkSetup.RotationSpeed * dt;
		
		if (YRotation >= 360f)	
			YRotation -= 360f;
		if (YRotation < 0f)
			YRotation += 360f;
		
		var euler = transform.eulerAngles;
		euler.y = Mathf.MoveTowardsAngle(euler.y, YRotation, WorkSetup.RotationSpeed * dt);
		transform.localEulerAngles = euler;
	}

	void UpdateOrbitSpeed()
	{
		switch (WorkSetup.SpeedStrat)
		{				
			case ShipMovingSetup.SpeedStrategy.Default:
				if(WorkSetup.OrbitRadiusMin <= 0f)
					return;
				if (Target == null)
				{
					Forward = -1f;
				}
				else
				{
					// Example: radius 10 gives an orbit of about 62.8; at speed 20 that takes
					// about 3.14 s, and a full turn at 90 degrees per second takes 4 s, so Forward
					// is about 0.785. At speed 0 the float division gives infinity and Forward
					// clamps to 1.
					var orbitLength = WorkSetup.OrbitRadiusMin * 2f * Mathf.PI;
					var timeForOneOrbit = orbitLength / CurrentSpeed;
					var timeForRotation = 360f / WorkSetup.RotationSpeed;
					var ratio = timeForOneOrbit / timeForRotation;
					Forward = Mathf.Clamp(ratio, -1f, 1f);
				}
				break;
		}
	}

	void UpdateOrbitRotation()
	{
		switch (WorkSetup.RotationStrat)
		{
			case ShipMovingSetup.RotatingStrategy.Default:
			{
				var targetPos = Target == null || !WorkSetup.ApplyTargetMoving ? Vector3.zero : Target.position;
				var v = transform.position - targetPos;
				var sqrD = v.sqrMagnitude;
				var minD = WorkSetup.OrbitRadiusMin * WorkSetup.OrbitRadiusMin;
				var maxD = WorkSetup.OrbitRadiusMax * WorkSetup.OrbitRadiusMax;
				var distOk = minD >= sqrD;
				var distOkMax = maxD >= sqrD;
				v.Normalize();

				var dot = Vector3.Dot(transform.right, v);
				var dot3 = Vector3.Dot(transform.forward, v);
				var tangError = Mathf.Abs(dot) < 0.01f && dot3 < 0f;
				
				var abnormalDistOk = tangError && !distOk;
				
				// The centre is the target only when ApplyTargetMoving is set, otherwise the world
				// origin. Outside the minimum radius the ship turns toward the centre and inside
				// it turns away; when the centre lies almost dead ahead and the ship is outside,
				// no turn is added, so it keeps closing in.
				if (!abnormalDistOk)
				{
					var leftDir = dot < 0f;
					var plus = distOk ^ leftDir;
					Right += plus ? 1f : -1f;
				}
				break;
			}
			case ShipMovingSetup.RotatingStrategy.OnVector:
				if (OnVectorDirection.sqrMagnitude > 0.01f)
				{
					var dot = Vector3.Dot(transform.right, OnVectorDirection);
					var dot2 = Vector3.Dot(transform.forward, OnVectorDirection);

					var angle = Vector3.Angle(transform.forward, OnVectorDirection);
					// Once the remaining angle fits in one frame's turn, the direction is cleared,
					// so this strategy stops steering until SetOnVectorDirection supplies a new
					// one.
					if (angle < WorkSetup.RotationSpeed*Time.deltaTime)
					{
						OnVectorDirection = Vector3.zero;
						Right = 0f;
					}
					else
					{
						if (dot > 0f)
						{
							Right = 1f;
						}
						else
						{
							Right = -1f;
						}
					}
				}
				break;
			case ShipMovingSetup.RotatingStrategy.None:
				Right = 0f;
				break;
			case ShipMovingSetup.RotatingStrategy.TurnRight:
				Right = 1f;
				break;
			case ShipMovingSetup.RotatingStrategy.TurnLeft:
				Right = -1f;
				break;
		}
	}

    void AddToObjList(ref List<ShipRoot> list, ShipRoot ship)
	{
		// Skips null and inactive ships and this ship itself.
		if (ship != null && ship.gameObject.activeSelf && ship.gameObject != gameObject)
		    list.Add(ship);
	}

	void UpdateEvasionRotation()
	{
        var objList = new List<ShipRoot>(30);
       
        AddToObjList(ref objList, GameLogicEngine.Engine.Instance.Player.Root);
		
        foreach (var enemy in GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies)
        {
            AddToObjList(ref objList, enemy.Root);
        }
									     
		if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Boss != null)	
        {
			AddToObjList(ref objList, GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Boss.Root);
        }
			        
		foreach (var obj in objList)
		{
			var size = obj.MovingController.GetMovingSetup().EvasionSize;
			UpdateEvasion(obj.transform, size, WorkSetup.EvasionSize);
		}
	}

	void CalcMove()
	{

		Right = 0f;

		UpdateOrbitSpeed();

		UpdateOrbitRotation();
		
		var dt = Time.deltaTime;

		if (Mathf.Abs(Right) > 0f)
		{
			UpdateRotation(dt);
		}

		TargetSpeed = WorkSetup.MaxMovementSpeed;


		TargetSpeed = Mathf.Clamp(TargetSpeed, 0f, WorkSetup.MaxMovementSpeed);


		
		var d = TargetSpeed - CurrentSpeed;
		var c = WorkSetup.Acceleration*dt;
		var d2 = d >= 0f ? Mathf.Min(c, d) : Mathf.Min(-c, d);
		// Speed moves toward TargetSpeed by at most Acceleration*dt per frame: with acceleration 5
		// and dt 0.1, speed 10 becomes 10.5, and 19.8 stops at a maximum of 20.
		CurrentSpeed = Mathf.Clamp(CurrentSpeed + d2, CurrentSpeed - c, CurrentSpeed + c);
		CurrentSpeed = Mathf.Clamp(CurrentSpeed, 0f, WorkSetup.MaxMovementSpeed);
		
		
		var pos = transform.position;
		pos += transform.forward * CurrentSpeed * dt;
		transform.localPosition = pos;
		
		var velocity = transform.forward * CurrentSpeed;
		
		if (Root)
        {
			foreach (var h in Root.target_offsets) h.CurrentShipSpeed = velocity;
		}
	}
	
	void StunnedMove()
	{
	
		var dt = Time.deltaTime;
		
		// Right is not reset here, so a ship that was turning when stunned keeps turning at that
		// rate.
		UpdateRotation(dt);
		
		var pos = transform.position;
		pos += OnStunMovingVector * CurrentSpeed * dt;
		transform.localPosition = pos;
	}
	
	void Update()
	{		
		if (StunEffectEnd > Time.time)
		{
			StunnedMove();
		}
		else
		{
			CalcMove();
		}
	}

	void OnSpawned()
	{
		OnVectorDirection = new Vector3(0f, 0f, 1f);
		YRotation = transform.eulerAngles.y;
		StunEffectEnd = 0f;
	}

	void OnDespawned()
	{
		Clear();
	}
	
	void Init(GLEDescriptor desc)
	{
		Target = desc.target;
	
	}
	
	public override void Stun(float duration)
	{
		// A later call replaces the end time, even when its duration is shorter.
		StunEffectEnd = Time.time + duration;
		OnStunMovingVector = transform.forward;
	}
	
	public void OnFastInstantiate(FastPool pool)
	{
		OnSpawned();
	}
	public void OnFastDestroy(){OnDespawned();}

	public override void FullStop()
	{
		// Outside a stun, CalcMove ramps the speed back up from zero on the next frame.
		CurrentSpeed = 0f;
	}
}
