/*
 * Turns an ability activation into in-world effects around the ship this component sits on.
 * InitAbility maps the ability ID to one launcher, which takes projectiles, pulse waves or drone
 * swarms from FastPoolManager pools and schedules delayed steps as MEC coroutines. Area hits all
 * go through SplashDamage, which damages colliders on SkillDamageMask, destroys nearby missiles,
 * flags nearby mines and pushes debris. Lightning visuals come from a fixed set gathered in Start
 * and moved between FreeLC and UsedLC, so Start must run before CreateLightningBolt. The static
 * Get* helpers turn UpgradesLevel into radii, delays and counts.
 */
using DigitalRuby.ThunderAndLightning;
using Forge3D;
using GameLogicEngine;
using MEC;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AbilityController : MonoBehaviour
{
	/// <summary>
	/// Layers searched by every OverlapSphere here and handed to swarm missiles as their hit mask.
	/// </summary>
	public LayerMask SkillDamageMask;

	public Transform AudioSourcePrefab;

	public AudioMixerGroup SFXGroup;

	[Header("Ability Wave")]
	public Transform AbilityWavePrefab;

	[Header("Ability Torpedoes")]
	public Transform AbilityTorpedoesPrefab;

	[Header("Ability Drones")]
	public Transform AbilityDronesPrefab;

	[Header("Ability Bomb")]
	public Transform AbilityBombPrefab;

	[Header("Ability Swarm")]
	public Transform AbilitySwarmPrefab;

	[Header("Ability ECM")]
	public Transform AbilityECMPrefab;

	[Header("Ability MegaRay")]
	public MegaBeamController MegaRay;

	/// <summary>
	/// Every bolt script found in the scene at Start; bolts are reused, never created here.
	/// </summary>
	private LightningBoltPrefabScript[] LightningControllers;

	/// <summary>
	/// A bolt sits in exactly one of UsedLC or FreeLC: CreateLightningBolt moves it to UsedLC and
	/// FadeLightning moves it back after its delay.
	/// </summary>
	private List<LightningBoltPrefabScript> UsedLC = new List<LightningBoltPrefabScript>();

	private List<LightningBoltPrefabScript> FreeLC = new List<LightningBoltPrefabScript>();

	private ShipRoot itsRoot;

	/// <summary>
	/// Reused target buffer for missile volleys, cleared on each launch so no list is allocated per
	/// volley.
	/// </summary>
	private List<Enemy> enemies = new List<Enemy>(50);

	/// <summary>
	/// Scales both the damage radius and the visual scale of regular pulse waves.
	/// </summary>
	public float WaveSizeModifier = 1f;

	[Header("Ability MegaRay")]
	public ShipMovingSetup ForsageSetup;

	public Transform ForsageJumpPrefab;

	public Transform ForsageWavePrefab;

	public float JumpTime = 0.5f;

	private SgtThruster[] Thrusters;

	private void Start()
	{
		itsRoot = GetComponent<ShipRoot>();
		// The bolt set is fixed here; bolts added to the scene later are never pooled.
		LightningControllers = UnityEngine.Object.FindObjectsOfType<LightningBoltPrefabScript>();
		foreach (LightningBoltPrefabScript bolt in LightningControllers)
		{
			FreeLC.Add(bolt);
		}
		Thrusters = GetComponentsInChildren<SgtThruster>();
	}

	private void Update()
	{
	}

	public void InitAbility(int SlotID, AbilitySlot ability, AttackDescriptor desc)
	{
		// IDs come in pairs such as 0 and 100 that share a launcher; 3, 4 and 6 and 103 and 104
		// have their own, and any other ID does nothing.
		switch (ability.WorkAbility.value.ID)
		{
		case 0:
		case 100:
			LauchWave(desc, ability);
			break;
		case 1:
		case 101:
			LaunchTorpedo(desc, ability);
			break;
		case 2:
		case 102:
			LaunchDrones(desc, ability);
			break;
		case 3:
			LaunchMegaGun(desc, ability);
			break;
		case 103:
			LaunchMissile(desc, ability);
			break;
		case 4:
			LaunchBomb(desc, ability);
			break;
		case 104:
			LaunchMines(desc, ability);
			break;
		case 5:
		case 105:
			CreateLightningBolt(desc, ability);
			break;
		case 6:
			StartForsage(desc, ability);
			break;
		}
	}

	public static float GetForsageWaveSize(AbilitySlot ability)
	{
		// Level 1 gives 15, level 3 gives 15 + 7.5 = 22.5.
		return 15f + 3.75f * (ability.UpgradesLevel - 1);
	}

	public void StartForsage(AttackDescriptor desc, AbilitySlot ability)
	{
		// Without a ShipRoot there is no movement controller to stop, so the whole jump is
		// skipped.
		if (itsRoot != null)
		{
			ShipMovementController movingController = itsRoot.MovingController;
			Debris.Magnet(20f, transform.position, 50f);
			ExplosionsManager.Instance.SpawnExplosion(ForsageJumpPrefab, transform.position, transform.rotation);
			// The ship is moved 60 units forward at once; the jump effect stays at the old spot
			// and the debris burst and waves happen at the new one.
			transform.position += transform.forward * 60f;
			Debris.Explosion(50f, transform.position, 30f);
			Timing.RunCoroutine(PulsewaveSpawn(ForsageWavePrefab, 0f, 0.0, 30f, desc, ability));
			Timing.RunCoroutine(PulsewaveSpawn(ForsageWavePrefab, 0.1f, 0.0, 30f, desc, ability));
			// Only the third pulse deals damage, the full desc.Damage; the first two are visual.
			Timing.RunCoroutine(PulsewaveSpawn(ForsageWavePrefab, 0.2f, desc.Damage, 30f, desc, ability));
			movingController.FullStop();
		}
	}

	public static float GetForsageSpeedModifier(AbilitySlot ability)
	{
		// Level 5 gives 1 + 0.5 = 1.5.
		return 1f + 0.125f * (ability.UpgradesLevel - 1);
	}

	public static float GetWaveSize(AbilitySlot ability)
	{
		// Level 1 gives 25, level 5 gives 25 + 25 = 50, before WaveSizeModifier.
		return 25f + 6.25f * (ability.UpgradesLevel - 1);
	}

	private void LauchWave(AttackDescriptor desc, AbilitySlot ability)
	{
		double Damage = desc.Damage;
		float Radius = GetWaveSize(ability) * WaveSizeModifier;
		Timing.RunCoroutine(PulsewaveSpawn(AbilityWavePrefab, 0f, Damage / 3.0, Radius, desc, ability));
		Timing.RunCoroutine(PulsewaveSpawn(AbilityWavePrefab, 0.3f, Damage / 3.0, Radius, desc, ability));
		// The last pulse takes the remainder rather than another third, so the three parts always
		// add back to Damage: 90 splits as 30, 30 and 90 - 60 = 30.
		Timing.RunCoroutine(PulsewaveSpawn(AbilityWavePrefab, 0.6f, Damage - Damage / 3.0 * 2.0, Radius, desc, ability));
	}

	private void LaunchECMFake(AttackDescriptor desc)
	{
		ECMFake decoy = FastPoolManager.GetPool(AbilityECMPrefab, true).FastInstantiate<ECMFake>(transform.position, Quaternion.identity, SceneRoot.Instance.Effects);
		if (decoy != null)
		{
			decoy.Target = transform;
			decoy.Lifetime = GameConfig.Instance.Abilities[5].CooldownDuration - 1f;
		}
	}

	public static float GetBombRadius(AbilitySlot ability)
	{
		// Grows by 3.125 per level above 1: level 3 gives 25 + 6.25 = 31.25.
		return 25f + 25f * (ability.UpgradesLevel - 1) * 0.125f;
	}

	private void LaunchBomb(AttackDescriptor desc, AbilitySlot ability)
	{
		// The bomb spawns 10 units behind the ship with no target and no attack descriptor, so its
		// damage comes only from OnHitAction.
		F3DMissile missile = FastPoolManager.GetPool(AbilityBombPrefab, true).FastInstantiate<F3DMissile>(transform.position + -transform.forward * 10f, transform.rotation, SceneRoot.Instance.Effects);
		if (missile)
		{
			if (ability.WorkAbility.value.Sample1 != null)
			{
				ability.WorkAbility.value.Sample1.CreateAndPlay(AudioSourcePrefab, transform.position, SFXGroup);
			}
			missile.target = null;
			missile.attack_desc = null;
			missile.TargetingDelay = 0f;
			float rad = GetBombRadius(ability);
			missile.OnHitAction = delegate
			{
				// The missile position is read when the hit happens, not at launch, so the blast
				// centres on where the bomb ends up.
				SplashDamage(rad, missile.transform.position, desc, desc.Damage, ability, 10, 200f, rad);
			};
		}
	}

	public static float GetMineRadius(AbilitySlot ability)
	{
		// Grows by 1.25 per level above 1: level 5 gives 20 + 5 = 25.
		return 20f + 10f * (ability.UpgradesLevel - 1) * 0.125f;
	}

	private void LaunchMines(AttackDescriptor desc, AbilitySlot ability)
	{
		// Six mines are dropped 0.1 s apart, at 0 through 0.5 s.
		for (int i = 0; i < 6; i++)
		{
			Timing.RunCoroutine(MineSpawn(i * 0.1f, desc, ability));
		}
	}

	private IEnumerator<float> MineSpawn(float delay, AttackDescriptor desc, AbilitySlot ability)
	{
		if (delay > 0f)
		{
			yield return Timing.WaitForSeconds(delay);
		}
		// Checked after the wait so a ship deactivated in the meantime drops nothing.
		if (gameObject.activeSelf)
		{
			F3DMissile missile = FastPoolManager.GetPool(AbilityBombPrefab, true).FastInstantiate<F3DMissile>(transform.position + -transform.forward * 10f, transform.rotation, SceneRoot.Instance.Effects);
			if (missile)
			{
				if (ability.WorkAbility.value.Sample1 != null)
				{
					ability.WorkAbility.value.Sample1.CreateAndPlay(AudioSourcePrefab, transform.position, SFXGroup);
				}
				missile.target = null;
				missile.attack_desc = null;
				missile.TargetingDelay = 0f;
				float rad = GetMineRadius(ability);
				missile.OnHitAction = delegate
				{
					// Smaller debris push than the bomb (strength 30 against 200) with the same
					// damage path.
					SplashDamage(rad, missile.transform.position, desc, desc.Damage, ability, 3, 30f, rad);
				};
			}
		}
	}

	private IEnumerator<float> PulsewaveSpawn(Transform prefab, float delay, double damage, float size, AttackDescriptor desc, AbilitySlot ability)
	{
		if (delay > 0f)
		{
			yield return Timing.WaitForSeconds(delay);
		}
		if (gameObject.activeSelf)
		{
			GameObject wave = FastPoolManager.GetPool(prefab, true).FastInstantiate(transform.position, Quaternion.identity, SceneRoot.Instance.Effects);
			// Every wave is returned to its pool one second after it appears, whatever its size.
			Timing.RunCoroutine(PulsewaveDespawn(wave, 1f, prefab));
			F3DPulsewave pulsewave = wave.GetComponent<F3DPulsewave>();
			if (pulsewave != null)
			{
				// Visual scale grows 0.25 per level above 1: level 3 gives 1.5 times
				// WaveSizeModifier.
				pulsewave.ScaleModif = (1f + (ability.UpgradesLevel - 1) * 0.25f) * WaveSizeModifier;
			}
			if (ability.WorkAbility.value.Sample1 != null)
			{
				ability.WorkAbility.value.Sample1.CreateAndPlay(AudioSourcePrefab, transform.position, SFXGroup);
			}
			if (desc != null)
			{
				// Damage is centred on the ship position at the moment of this pulse, not where
				// the ability started.
				SplashDamage(size, transform.position, desc, damage, null, 1, 100f, size);
			}
		}
	}

	private void SplashDamage(float radius, Vector3 centre, AttackDescriptor desc, double damage, AbilitySlot ability, int MissileHit, float ExplosionStrenght, float ExplosionRadius)
	{
		// Each collider with a DamageApplyer gets its own clone of desc, so the overridden damage
		// and target never change the caller's descriptor.
		foreach (Collider collider in Physics.OverlapSphere(centre, radius, SkillDamageMask.value))
		{
			DamageApplyer applyer = collider.gameObject.GetComponent<DamageApplyer>();
			if (applyer)
			{
				AttackDescriptor attackDescriptor = desc.Clone();
				attackDescriptor.Damage = damage;
				attackDescriptor.Target = applyer.actor;
				attackDescriptor.TargetRoot = attackDescriptor.Target.GetShipRoot();
				applyer.ApplyDamage(attackDescriptor, collider.transform.position);
			}
		}
		for (int j = 0; j < F3DMissile.SpawnedMissiles.Count; j++)
		{
			float sqrDistance = (centre - F3DMissile.SpawnedMissiles[j].transform.position).sqrMagnitude;
			// Squared distances are compared so no square root is needed: radius 10 catches
			// missiles closer than 100 squared units.
			if (sqrDistance < radius * radius)
			{
				if (F3DMissile.SpawnedMissiles[j].attack_desc != null)
				{
					// Damage is zeroed before the missile is destroyed so it deals nothing on the
					// way out.
					F3DMissile.SpawnedMissiles[j].attack_desc.Damage = 0.0;
				}
				F3DMissile.SpawnedMissiles[j].OnMissileDestroy();
			}
		}
		for (int k = 0; k < Mine.SpawnedMines.Count; k++)
		{
			float sqrDistance = (centre - Mine.SpawnedMines[k].transform.position).sqrMagnitude;
			if (sqrDistance < radius * radius)
			{
				// Mines are only flagged here; their removal happens elsewhere.
				Mine.SpawnedMines[k].MustBeDestroyed = true;
			}
		}
		// Debris is pushed from the centre of the blast.
		Debris.Explosion(ExplosionStrenght, centre, ExplosionRadius);
	}

	private IEnumerator<float> PulsewaveDespawn(GameObject wave, float delay, Transform template)
	{
		yield return Timing.WaitForSeconds(delay);
		FastPoolManager.GetPool(template.gameObject, true).FastDestroy(wave);
	}

	public static float GetTorpedoRadius(AbilitySlot ability)
	{
		// Level 1 gives 10, level 5 gives 10 + 10 = 20.
		return 10f + 2.5f * (ability.UpgradesLevel - 1);
	}

	private void LaunchTorpedo(Vector3 pos, Vector3 rot, AttackDescriptor desc, AbilitySlot ability)
	{
		// Torpedoes go under the Shots root, unlike bombs and waves, which go under Effects.
		F3DMissile missile = FastPoolManager.GetPool(AbilityTorpedoesPrefab, true).FastInstantiate<F3DMissile>(pos, Quaternion.Euler(rot), SceneRoot.Instance.Shots);
		if (missile)
		{
			float Radius = GetTorpedoRadius(ability);
			missile.target = null;
			missile.attack_desc = null;
			missile.TargetingDelay = 0f;
			missile.OnHitAction = delegate
			{
				SplashDamage(Radius, missile.transform.position, desc, desc.Damage, ability, 0, 20f, Radius);
			};
		}
	}

	public static float GetDronesHealDelay(AbilitySlot ability)
	{
		// Level 5 gives 0.5 - 0.2 = 0.3 s between heals.
		return 0.5f - (ability.UpgradesLevel - 1) * 0.05f;
	}

	private void LaunchDrones(AttackDescriptor desc, AbilitySlot ability)
	{
		PlayerDroneSwarm drones = FastPoolManager.GetPool(AbilityDronesPrefab, true).FastInstantiate<PlayerDroneSwarm>(transform.position, Quaternion.identity, SceneRoot.Instance.Effects);
		if (drones != null)
		{
			if (ability.WorkAbility.value.Sample1 != null)
			{
				ability.WorkAbility.value.Sample1.CreateAndPlay(AudioSourcePrefab, transform.position, SFXGroup);
			}
			drones.HealsDelay = GetDronesHealDelay(ability);
			drones.HPS = desc.Damage;
			drones.target = transform;
			drones.target_actor = itsRoot.GetActor();
			// The swarm lasts 5 s less than the ability's configured cooldown.
			drones.Lifetime = GameConfig.Instance.Abilities[2].CooldownDuration - 5f;
			drones.desc = desc;
		}
	}

	public void LaunchDronesFromWrack()
	{
		PlayerDroneSwarm drones = FastPoolManager.GetPool(AbilityDronesPrefab, true).FastInstantiate<PlayerDroneSwarm>(transform.position, Quaternion.identity, SceneRoot.Instance.Effects);
		if (drones != null)
		{
			double playerHitPointsBonus = Engine.Instance.world.GetCurrentLevel().GetData().PlayerHitPointsBonus;
			drones.HealsDelay = 0.5f;
			drones.Lifetime = 5f;
			// The level's hit-point bonus is scaled by HealsDelay / Lifetime: a bonus of 100 gives
			// 100 × 0.5 / 5 = 10.
			drones.HPS = playerHitPointsBonus * drones.HealsDelay / drones.Lifetime;
			drones.target = transform;
			drones.target_actor = itsRoot.GetActor();
			drones.desc = null;
		}
	}

	private float FixAngle(float angle)
	{
		// Brings an angle into 0 to 360 inclusive: -30 becomes 330, 725 becomes 5, and 360 stays
		// 360.
		while (angle > 360f)
		{
			angle -= 360f;
		}
		while (angle < 0f)
		{
			angle += 360f;
		}
		return angle;
	}

	private void LaunchTorpedo(AttackDescriptor desc, AbilitySlot ability)
	{
		if (ability.WorkAbility.value.Sample1 != null)
		{
			ability.WorkAbility.value.Sample1.CreateAndPlay(AudioSourcePrefab, transform.position, SFXGroup);
		}
		Vector3 pos = transform.position;
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.y = FixAngle(eulerAngles.y);
		// Angles are not wrapped again after this; Quaternion.Euler accepts values past 360.
		eulerAngles.y = FixAngle(eulerAngles.y + 70f);
		// With heading h, the first fan lands at h+80, 90, 100, 110 and 120 degrees of yaw.
		for (int i = 0; i < 5; i++)
		{
			eulerAngles.y += 10f;
			LaunchTorpedo(pos, eulerAngles, desc, ability);
		}
		// Jumps from h+120 to h+260, so the second fan lands at h+270 through h+310, the same as
		// h-90 through h-50.
		eulerAngles.y += 140f;
		for (int j = 0; j < 5; j++)
		{
			eulerAngles.y += 10f;
			LaunchTorpedo(pos, eulerAngles, desc, ability);
		}
	}

	private void LaunchMegaGun(AttackDescriptor desc, AbilitySlot ability)
	{
		MegaRay.Fire(ability, desc);
	}

	public static int GetMissileVolleySize(AbilitySlot ability)
	{
		// Level 1 fires 5 missiles, level 3 fires 7.
		return 4 + ability.UpgradesLevel;
	}

	private void LaunchMissile(AttackDescriptor desc, AbilitySlot ability)
	{
		if (ability.WorkAbility.value.Sample1 != null)
		{
			ability.WorkAbility.value.Sample1.CreateAndPlay(AudioSourcePrefab, transform.position, SFXGroup);
		}
		int missileVolleySize = GetMissileVolleySize(ability);
		float delay = 0.2f;
		// Enemy targets are gathered only when the attack is not aimed at the player; the boss
		// goes first during a boss fight, then every living enemy.
		if (desc.Target != Engine.Instance.Player)
		{
			enemies.Clear();
			if (Engine.Instance.CurrentState == Engine.JourneyStates.BossFight)
			{
				enemies.Add(Engine.Instance.world.GetCurrentLevel().Boss);
			}
			foreach (Enemy enemy in Engine.Instance.world.GetCurrentLevel().Enemies)
			{
				if (enemy.isAlive())
				{
					enemies.Add(enemy);
				}
			}
		}
		for (int i = 0; i < missileVolleySize; i++)
		{
			double damage = desc.Damage;
			AttackDescriptor attackDescriptor = desc.Clone();
			attackDescriptor.Damage = damage;
			if (desc.Target != Engine.Instance.Player)
			{
				if (enemies.Count > 1)
				{
					// Missiles cycle through the targets: with 3 enemies and 5 missiles the order
					// is 0, 1, 2, 0, 1. With no enemies the clone keeps desc's target.
					attackDescriptor.Target = enemies[i % enemies.Count];
				}
				if (enemies.Count == 1)
				{
					attackDescriptor.Target = enemies[0];
				}
				attackDescriptor.TargetRoot = attackDescriptor.Target.GetShipRoot();
			}
			// Missile i waits 0.2 × i seconds, so five missiles leave at 0, 0.2, 0.4, 0.6 and 0.8
			// s.
			Timing.RunCoroutine(LaunchMissile(attackDescriptor, delay * i, ability));
		}
	}

	private IEnumerator<float> LaunchMissile(AttackDescriptor desc, float delay, AbilitySlot ability)
	{
		float TargetingDelay = 0.25f;
		// Missiles are staggered 0.2 s apart; the active check runs after the wait.
		yield return Timing.WaitForSeconds(delay);
		if (gameObject.activeSelf)
		{
			Vector3 start_offset = transform.up * 10f;
			// Launch direction is mostly up from the ship with up to 3 units of random sideways
			// spread, so missiles fan out before homing.
			Vector3 start_deviation = UnityEngine.Random.insideUnitSphere * 3f;
			Vector3 start_direction = start_offset + start_deviation;
			F3DMissile missile = FastPoolManager.GetPool(AbilitySwarmPrefab, true).FastInstantiate<F3DMissile>(transform.position, Quaternion.LookRotation(start_direction), SceneRoot.Instance.Shots);
			if (missile)
			{
				// The offset index is a random integer from 0 to 100, spreading hits over
				// different points of the target.
				missile.target = desc.TargetRoot.GetTargetOffset((int)(UnityEngine.Random.value * 100f)).transform;
				missile.layerMask = SkillDamageMask;
				missile.attack_desc = desc;
				// The 0.25 s targeting delay lets the missile fly its launch direction before
				// turning toward the target.
				missile.TargetingDelay = TargetingDelay;
			}
		}
	}

	private IEnumerator<float> FadeLightning(float delay, LightningBoltPrefabScript lc)
	{
		yield return Timing.WaitForSeconds(delay);
		// Returns the bolt to manual mode and the free list so another cast can reuse it.
		lc.ManualMode = true;
		UsedLC.Remove(lc);
		FreeLC.Add(lc);
	}

	public static float GetStunDelay(AbilitySlot ability)
	{
		// Grows 0.75 s per level above 1: level 3 gives 3 + 1.5 = 4.5.
		return 3f + (ability.UpgradesLevel - 1) * 0.25f * 3f;
	}

	private void CreateLightningBolt(AttackDescriptor desc, AbilitySlot ability)
	{
		LightningBoltScript lightning = gameObject.GetComponent<LightningBoltScript>();
		lightning.Camera = Camera.main;
		if (ability.WorkAbility.value.Sample1 != null)
		{
			ability.WorkAbility.value.Sample1.CreateAndPlay(AudioSourcePrefab, transform.position, SFXGroup);
		}
		float stunDelay = GetStunDelay(ability);
		// Every damageable collider within 200 units takes the same desc unchanged, unlike
		// SplashDamage, which clones it.
		foreach (Collider collider in Physics.OverlapSphere(transform.position, 200f, SkillDamageMask.value))
		{
			DamageApplyer applyer = collider.gameObject.GetComponent<DamageApplyer>();
			if (applyer && applyer.actor != null)
			{
				GameObject targetShip = applyer.actor.GetShipRoot().gameObject;
				applyer.ApplyDamage(desc, collider.transform.position);
				applyer.actor.GetShipRoot().Stun(stunDelay);
				// When all bolts are in use, damage and stun still apply; only the visual bolt is
				// skipped.
				if (FreeLC.Count <= 0)
				{
					continue;
				}
				LightningBoltPrefabScript lightningBoltPrefabScript = FreeLC[0];
				FreeLC.RemoveAt(0);
				UsedLC.Add(lightningBoltPrefabScript);
				lightningBoltPrefabScript.Camera = Camera.main;
				lightningBoltPrefabScript.Source = gameObject;
				lightningBoltPrefabScript.Destination = targetShip;
				lightningBoltPrefabScript.ManualMode = false;
				Timing.RunCoroutine(FadeLightning(1f, lightningBoltPrefabScript));
			}
		}
		// During Battle, every living, active enemy of the level is stunned as well, even outside
		// the 200-unit sphere.
		foreach (Enemy enemy in Engine.Instance.world.GetCurrentLevel().Enemies)
		{
			if (!enemy.isAlive() || !enemy.Root.isActiveAndEnabled)
			{
				continue;
			}
			if (Engine.Instance.CurrentState == Engine.JourneyStates.Battle)
			{
				enemy.Root.Stun(stunDelay);
			}
		}
	}
}
