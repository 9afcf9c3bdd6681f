/*
 * Fires a ship turret's weapon. Each attack request picks a turret socket, aims it at a target
 * offset from the attack descriptor, and spawns pooled projectiles, beams or missiles, chosen by
 * the weapon config's main or secondary gun type. Sockets are used in turn through curSocket,
 * which both the immediate paths and the delayed volley coroutines advance. Non-player turrets
 * pass a per-socket random ID to GetTargetOffset. Player turrets follow the player's active weapon
 * through an inventory listener added in Start and removed in OnDestroy. RoleCanAttack allows
 * firing only inside a distance band and angle, and after a start delay that Update counts down.
 */
using System.Collections.Generic;
using GameLogicEngine;
using MEC;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Forge3D
{
	public class F3DFXController : ShipActionBaseBehaviour, IFastPoolItem
	{
		public enum Type
		{
			Player,
			Boss,
			Minion
		}

		/// <summary>
		/// Player subscribes to inventory weapon changes, Boss fires beams from every socket at
		/// once, and any non-Player swaps TargetHandlerID per socket.
		/// </summary>
		public Type type = Type.Minion;

		private int timerID = -1;

		//------------TURRET SETUP
		[Header("Turret setup")] public Transform[] TurretSocket;

		public float vulcanOffset;

		public float TargetingDelay;
		public LayerMask TargetMask;
		public float FireAngle = 360f;
		public float FireMaxDistance = 200;
		public float FireMinDistance = 20;
		public bool OneTargetHandler;

		/// <summary>
		/// For non-Player turrets GetSocket overwrites this with the current socket's handle; beams
		/// pass it on as RandomID.
		/// </summary>
		private int TargetHandlerID;

		private RND rnd = new RND();

		/// <summary>
		/// One random handle per TurretSocket, in the same order, so GetSocket can index it by
		/// socket index; it is empty until Start runs.
		/// </summary>
		private List<int> SocketTargetHandles = new List<int>();
		private int curSocket;

		//------------ WEAPON SETUP
		public InventoryItemConfig WeaponConfig;

		public bool DontFire;
		public float StartFiringDelay = 0f;
		/// <summary>
		/// Update lowers this every frame, and each pool spawn resets it to StartFiringDelay;
		/// RoleCanAttack refuses while it is above zero.
		/// </summary>
		private float CurrentFiringDelay = 0f;

		private void Awake()
		{
		}

		public void SetWeaponConfig(InventoryItemConfig item)
		{
			WeaponConfig = item;
		}

		private void Start()
		{
			// The float overload of Random.Range is used, and the cast truncates the result to an
			// int.
			TargetHandlerID = (int) Random.Range(0f, 999999f);
			for (int i = 0; i < TurretSocket.Length; i++)
			{
				SocketTargetHandles.Add((int) Random.Range(0f, 999999f));
			}

			if (type == Type.Player)
			{
				// Both this subscription and its removal in OnDestroy depend on the same type
				// check, so they stay paired.
				Engine.Instance.Player.PlayerInventory.dispatcher.AddListener(PlayerWeaponChangeHandler);
				UpdateWeaponConfig();
			}

			// For non-Player turrets, the config must come from the inspector or from
			// SetWeaponConfig before this check runs.
			if (WeaponConfig == null)
			{
				Debug.LogError("WeaponConfig is null: " + gameObject.name);
			}
		}

		private void OnDestroy()
		{
			if (type == Type.Player)
			{
				Engine.Instance.Player.PlayerInventory.dispatcher.RemoveListener(PlayerWeaponChangeHandler);
			}
		}

		private void Update()
		{
			CurrentFiringDelay -= Time.deltaTime;
		}

		private void AdvanceSocket()
		{
			curSocket++;
			if (curSocket >= TurretSocket.Length)
			{
				curSocket = 0;
			}
		}

		/// <summary>
		/// Only projectiles lead the target: the target's ship speed is scaled by the socket's
		/// distance from the turret root over 200. For example, speed (10,0,0) with the socket 4
		/// units away adds (0.2,0,0). Beams and missiles aim at the current position.
		/// </summary>
		private Vector3 CalcPredictPoint(TargetHandler TargetOffset, Transform socket, AttackDescriptor.AttackType type)
		{
			Vector3 destPos = TargetOffset.transform.position;

			switch (type == AttackDescriptor.AttackType.MainAttack
				? WeaponConfig.MainGunType
				: WeaponConfig.SecondaryGunType)
			{
				case InventoryItemConfig.WeaponTypes.Projectiles:
					Vector3 estimatedProjSpeed = TargetOffset.CurrentShipSpeed *
					                             (socket.position - transform.position).magnitude / 200f;
					destPos += estimatedProjSpeed;
					break;
				case InventoryItemConfig.WeaponTypes.Beams:
					break;
				case InventoryItemConfig.WeaponTypes.Missiles:
					break;
			}

			return destPos;
		}

		private Transform GetSocket(AttackDescriptor desc, bool predict, bool force_first_socket = false)
		{
			int socket_idx = force_first_socket ? 0 : curSocket;

			// Player turrets keep the single ID from Start for every socket.
			if (type != Type.Player)
			{
				TargetHandlerID = SocketTargetHandles[socket_idx];
			}

			// LookAt turns the socket itself, so spawned effects take their position and rotation
			// from it.
			TurretSocket[socket_idx].LookAt(predict
				? CalcPredictPoint(desc.TargetRoot.GetTargetOffset(TargetHandlerID), TurretSocket[socket_idx],
					desc.Type)
				: desc.TargetRoot.GetTargetOffset(TargetHandlerID).transform.position); //current pos

			return TurretSocket[socket_idx];
		}

		public override void FireOnce(AttackDescriptor desc)
		{
			if (DontFire)
			{
				return;
			}

			// The attack type picks which gun's weapon type applies, and the same attack type then
			// picks the main or secondary descriptor.
			switch (desc.Type == AttackDescriptor.AttackType.MainAttack
				? WeaponConfig.MainGunType
				: WeaponConfig.SecondaryGunType)
			{
				case InventoryItemConfig.WeaponTypes.Projectiles:
					if (desc.Type == AttackDescriptor.AttackType.MainAttack)
					{
						ShootProjectiles(WeaponConfig.MainProjectileDesc, desc, true);
					}
					else
					{
						ShootProjectiles(WeaponConfig.SecondaryProjectileDesc, desc, false);
					}

					break;
				case InventoryItemConfig.WeaponTypes.Beams:
					if (desc.Type == AttackDescriptor.AttackType.MainAttack)
					{
						ShootBeams(WeaponConfig.MainBeamDesc, desc);
					}
					else
					{
						ShootBeams(WeaponConfig.SecondaryBeamDesc, desc);
					}

					break;
				case InventoryItemConfig.WeaponTypes.Missiles:
					if (desc.Type == AttackDescriptor.AttackType.MainAttack)
					{
						ShootMissiles(WeaponConfig.MainMissileConfig, desc);
					}
					else
					{
						ShootMissiles(WeaponConfig.SecondaryMissileConfig, desc);
					}

					break;
			}
		}

		private void SpawnProjectile(ProjectilesWeaponConfig effect_desc, AttackDescriptor attack_desc,
			Transform work_socket)
		{
			// Quaternion.Euler takes degrees, so a unit-sphere vector gives a spread of at most
			// one degree per axis.
			Quaternion randomRotation = Quaternion.Euler(Random.onUnitSphere);
			if (effect_desc.MuzzlePrefab)
			{
				var muzzle = FastPoolManager.GetPool(effect_desc.MuzzlePrefab).FastInstantiate(work_socket.position,
					work_socket.rotation, SceneRoot.Instance.Shots);
			}

			// The projectile starts one unit ahead of the socket along its forward axis.
			F3DProjectile projectile = FastPoolManager.GetPool(effect_desc.ProjectilePrefab).FastInstantiate<F3DProjectile>(
				work_socket.position + work_socket.forward, randomRotation * work_socket.rotation,
				SceneRoot.Instance.Shots);

			if (projectile)
			{
				projectile.SetOffset(vulcanOffset);
				projectile.layerMask = TargetMask;
				projectile.desc = attack_desc;
				projectile.impact_prefab = effect_desc.ImpactPrefab;
			}
		}

		private IEnumerator<float> ShootProjectilesValley(ProjectilesWeaponConfig effect_desc,
			AttackDescriptor attack_desc, bool main_gun)
		{
			// Damage is split across the queue: later shots get the floor share and the first shot
			// gets the rest, so the total is kept. For example, 100 damage over 3 shots gives 34,
			// 33 and 33.
			var damage = System.Math.Floor(attack_desc.Damage / effect_desc.QueueSize);

			for (int i = 0; i < effect_desc.QueueSize; i++)
			{
				if (i > 0)
				{
					yield return Timing.WaitForSeconds(effect_desc.QueueDelay);
				}

				var desc = attack_desc.Clone();
				if (main_gun)
				{
					desc.Damage = i == 0 ? attack_desc.Damage - damage * (effect_desc.QueueSize - 1) : damage;
				}
				else
				{
					// On the secondary gun only the first projectile carries damage; the rest deal
					// 0.
					desc.Damage = i == 0 ? attack_desc.Damage : 0;
				}

				// Each shot re-aims after QueueDelay, so later shots lead the target's new
				// position. curSocket may also have been advanced by other attacks in the
				// meantime.
				var work_socket = GetSocket(attack_desc, true);
				SpawnProjectile(effect_desc, desc, work_socket);
				AdvanceSocket();
			}
		}

		private void ShootProjectiles(ProjectilesWeaponConfig effect_desc, AttackDescriptor attack_desc, bool main_gun)
		{
			// A QueueSize of 1 or less fires a single shot straight away.
			if (effect_desc.QueueSize > 1)
			{
				Timing.RunCoroutine(ShootProjectilesValley(effect_desc, attack_desc, main_gun));
			}
			else
			{
				SpawnProjectile(effect_desc, attack_desc, GetSocket(attack_desc, true));
				AdvanceSocket();
			}
		}

		private void ShootBeams(BeamWeaponConfig effect_desc, AttackDescriptor attack_desc)
		{
			// A Boss fires from every socket and splits the damage evenly; for example, 4 sockets
			// and 100 damage give 25 each. Other types fire from one socket.
			int count = type == Type.Boss ? TurretSocket.Length : 1;
			for (int i = 0; i < count; i++)
			{
				var work_socket = GetSocket(attack_desc, false);
				var fx = FastPoolManager.GetPool(effect_desc.BeamPrefab).FastInstantiate(work_socket.position,
					work_socket.rotation, SceneRoot.Instance.Shots);
				var desc = attack_desc.Clone();
				desc.Damage = attack_desc.Damage / count;
				// The beam prefab carries either F3DBeam or F3DLightning, and either one gets the
				// same settings.
				var beam = fx.GetComponent<F3DBeam>();
				if (beam)
				{
					beam.layerMask = TargetMask;
					beam.desc = desc;
					beam.RandomID = TargetHandlerID;
					beam.DamageDelay = 0;
					beam.Socket = work_socket;
				}
				else
				{
					var lightning = fx.GetComponent<F3DLightning>();
					if (lightning)
					{
						lightning.layerMask = TargetMask;
						lightning.desc = desc;
						lightning.RandomID = TargetHandlerID;
						lightning.DamageDelay = 0;
						lightning.Socket = work_socket;
					}
				}

				AdvanceSocket();
			}
		}

		private void SpawnMissile(MissileWeaponConfig effect_desc, AttackDescriptor attack_desc, Transform work_socket)
		{
			var forw = work_socket.forward;
			// randomVector stays zero, so the missile launches straight along the socket's forward
			// axis.
			Vector3 randomVector = Vector3.zero;

			Vector3 swirl = forw + randomVector;

			F3DMissile missile = FastPoolManager.GetPool(effect_desc.MissilePrefab).FastInstantiate<F3DMissile>(
				work_socket.position, Quaternion.LookRotation(swirl), SceneRoot.Instance.Shots);

			if (missile)
			{
				// The missile's target offset comes from a random ID in rnd.GetRandomInt(0, 100),
				// not from the socket handle.
				missile.target =
					attack_desc.TargetRoot.GetTargetOffset(rnd.GetRandomInt(0, 100))
						.transform;
				missile.layerMask = TargetMask;
				missile.attack_desc = attack_desc;
				missile.TargetingDelay = TargetingDelay;
			}
		}

		private IEnumerator<float> ShootMissile(MissileWeaponConfig effect_desc, AttackDescriptor attack_desc)
		{
			// The damage split is the same as for projectile volleys, and every missile shares it.
			var damage = System.Math.Floor(attack_desc.Damage / effect_desc.VolleyCount);

			for (int i = 0; i < effect_desc.VolleyCount; i++)
			{
				if (i > 0)
				{
					yield return Timing.WaitForSeconds(effect_desc.TimeBetweenMissiles);
				}

				var desc = attack_desc.Clone();
				desc.Damage = i == 0 ? attack_desc.Damage - damage * (effect_desc.VolleyCount - 1) : damage;
				// Missile sockets are aimed at the current position, with no prediction.
				var work_socket = GetSocket(desc, false);
				SpawnMissile(effect_desc, desc, work_socket);

				AdvanceSocket();
			}
		}

		private void ShootMissiles(MissileWeaponConfig effect_desc, AttackDescriptor attack_desc)
		{
			// A VolleyCount of 1 or less launches one missile straight away.
			if (effect_desc.VolleyCount > 1)
			{
				Timing.RunCoroutine(ShootMissile(effect_desc, attack_desc));
			}
			else
			{
				SpawnMissile(effect_desc, attack_desc, GetSocket(attack_desc, false));
				AdvanceSocket();
			}
		}

		private void UpdateWeaponConfig()
		{
			// This runs in Start and on each ActiveWeaponChange event.
			WeaponConfig = GameLogicEngine.Engine.Instance.Player.PlayerInventory.Weapon.Desc.value;
		}

		void PlayerWeaponChangeHandler(int type)
		{
			// The parameter shadows the field, so the turret type is read as this.type.
			if (type == (int)Inventory.EventTypes.ActiveWeaponChange && this.type == Type.Player)
			{
				UpdateWeaponConfig();
			}
		}

		public void OnFastInstantiate(FastPool pool)
		{
			// Taking the turret from the pool again restarts the start delay.
			CurrentFiringDelay = StartFiringDelay;
		}

		public void OnFastDestroy()
		{
		}

		public override bool RoleCanAttack(IBattleActor target)
		{
			// Any single failing check blocks the attack. Comparing squared distances avoids a
			// square root. Vector3.Angle returns at most 180, so the default FireAngle of 360
			// never blocks.
			Vector3 diff = target.GetShipRoot().transform.position - transform.position;
			bool dist_far = diff.sqrMagnitude > FireMaxDistance * FireMaxDistance;
			bool dist_close = diff.sqrMagnitude < FireMinDistance * FireMinDistance;
			bool angle = Vector3.Angle(diff, transform.forward) > FireAngle;
			bool start_firing_delay = CurrentFiringDelay > 0;

			bool res = !(dist_far || dist_close || angle || start_firing_delay);

			return res;
		}
	}
}
