// The prefabs of the game scene: ships, warps, shots, ability effects, explosions, floating texts,
// UI rows and reward particles, built once as normal GameObjects under the inactive "Prefabs" root.
using System.Collections.Generic;
using System.Reflection;
using DigitalRuby.ThunderAndLightning;
using Forge3D;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds the prefabs and registers the ones the data names (Assets). Clones placed in the scene
/// are active; the originals under "Prefabs" never run.
/// </summary>
public static class Prefabs
{
    /// <summary>Layer of the player's hull: in no mask of the player's own shots and blasts.</summary>
    public const int PlayerLayer = 11;
    public const int MinesHiddenLayer = 12;
    public const int MinesLayer = 13;

    /// <summary>
    /// Looked up by name on every read, not cached; the layer names the enemy hulls and the rays of
    /// MeshShooting.
    /// </summary>
    public static int ShipLayer { get { return LayerMask.NameToLayer("ShipMeshes"); } }
    /// <summary>
    /// The single bit of the same "ShipMeshes" layer that ShipLayer returns; the player's turret,
    /// mega ray and abilities aim with it.
    /// </summary>
    public static LayerMask EnemyMask { get { return LayerMask.GetMask("ShipMeshes"); } }
    /// <summary>
    /// Each bit of the mask is a layer index, so this is 1 &lt;&lt; 11 = 2048, and only objects on
    /// PlayerLayer pass it.
    /// </summary>
    public static LayerMask PlayerMask { get { return 1 << PlayerLayer; } }

    /// <summary>
    /// Parent of every prefab; set at the start of Build, and read by Get and by every builder that
    /// creates objects under it.
    /// </summary>
    public static Transform Root;

    public static GameObject PlayerShip;
    public static List<F3DFXController> EnemyTurrets = new List<F3DFXController>();
    /// <summary>
    /// Turret to weapon name, filled while the ships are built and resolved into configs only in
    /// AfterLoad.
    /// </summary>
    public static Dictionary<F3DFXController, string> TurretWeapons = new Dictionary<F3DFXController, string>();

    public static GameObject WarpIn, WarpOut;
    public static GameObject AudioSource;
    public static GameObject DamageText, EvadeText, MoneyText;
    public static GameObject ExplosionSmall, ExplosionBig, ExplosionPlayer, ExplosionWreck, ForsageJump, TeleportStart, TeleportEnd;
    public static GameObject BossAgony;
    public static GameObject ImpactVulcan, ImpactEnemy, ImpactMissile, MuzzleVulcan;
    public static GameObject AbilityWave, AbilityTorpedo, AbilityDrones, AbilityBomb, AbilitySwarm, AbilityECM, ForsageWave;
    public static GameObject BossTorpedo, BossMines;
    public static GameObject Mine;
    public static GameObject HPBar, WrackMarker, InventoryRow, StoreRow, DebugToggle;
    /// <summary>
    /// Reward particle prefabs keyed by their object name, as Particle stores them.
    /// </summary>
    public static Dictionary<string, GameObject> Particles = new Dictionary<string, GameObject>();

    /// <summary>Every explosion effect, as ExplosionsManager.Effects lists them.</summary>
    public static List<ExplosionEffect> Explosions = new List<ExplosionEffect>();

    /// <summary>
    /// Order matters: the effects, shots, ability prefabs, texts and warps must exist before any
    /// ship is built, because the ship builders read those static fields (ExplosionPlayer,
    /// AbilityWave, DamageText, WarpIn and so on).
    /// </summary>
    public static void Build(GameObject holder)
    {
        // Root is set before anything else because every builder parents its objects under it.
        Root = holder.transform;
        // The shared collections are emptied so a second Build starts from nothing rather than
        // adding to the lists of an earlier run.
        EnemyTurrets.Clear();
        TurretWeapons.Clear();
        Particles.Clear();
        Explosions.Clear();

        // Built first because each AbilityController's AudioSourcePrefab points at it.
        AudioSource = Obj("AudioSource", Root);
        Add<AudioSource>(AudioSource);
        Add<F3DDespawn>(AudioSource);

        // BuildEffects makes ImpactEnemy, ImpactMissile and ExplosionSmall, which BuildShots and
        // BuildAbilities then wire into beams, missiles and the Mine, so these four calls keep
        // this order.
        BuildEffects();
        BuildShots();
        BuildAbilities();
        BuildTexts();

        // The warps are built before any ship, since Hull reads WarpIn and WarpOut for every
        // ShipRoot.
        WarpIn = Obj("WarpIn_Effect", Root);
        F3DWarpJump warpIn = Add<F3DWarpJump>(WarpIn);
        warpIn.isWarpIn = true;
        warpIn.WarpTime = 1f;
        // Only the warp-in gets a sound delay, 0.8 s into its 1 s warp.
        warpIn.SFXDelay = 0.8f;
        warpIn.JumpSFX = JumpSound("WarpIn_Effect_Sound");
        WarpOut = Obj("WarpOut_Effect", Root);
        F3DWarpJump warpOut = Add<F3DWarpJump>(WarpOut);
        warpOut.isWarpIn = false;
        warpOut.WarpTime = 1f;
        warpOut.JumpSFX = JumpSound("WarpOut_Effect_Sound");

        // The ships come after every effect prefab; the Jumper minion needs TeleportStart and
        // TeleportEnd, and the bosses need BossTorpedo and BossMines.
        PlayerShip = BuildPlayer();
        BuildMinion("Ship_Enemy_Fighter", MinionRole.DEFAULT, "Weapon_Enemy_Vulcan");
        BuildMinion("Ship_Enemy_Commander", MinionRole.Commander, "Weapon_Enemy_Laser");
        BuildMinion("Ship_Enemy_Repair", MinionRole.Repair, null);
        BuildMinion("Ship_Enemy_Jumper", MinionRole.Jumper, "Weapon_Enemy_Vulcan");
        // The ability id also chooses the turret's weapon in BuildBoss: only 101 (Boss_Torpedo)
        // gets the missile weapon.
        BuildBoss("Boss_Small", 105, 60f, null);
        BuildBoss("Boss_Wave", 100, 30f, typeof(WaveShipBehaviour));
        BuildBoss("Boss_Torpedo", 101, 50f, typeof(TorpedoShipBehaviour));
        BuildEscort("Escort_Dragon_Ship");
        BuildEscort("Escort_Falcon_Ship");

        // UI rows and reward particles use none of the ships, so they come last.
        BuildUiRows();
        BuildParticles();

        // Only the direct children of Root are registered, after all are built; nested objects
        // such as Model, Turret or the sockets are registered only as part of their ship.
        for (int i = 0; i < Root.childCount; i++)
        {
            Assets.Register(Root.GetChild(i).gameObject);
        }
    }

    /// <summary>After the data is loaded: the enemy turrets' weapon configs, named by the data.</summary>
    public static void AfterLoad()
    {
        // Needs Build to have run first, since BossAgony is null until BuildEffects creates it.
        Assets.Apply(BossAgony.GetComponent<MeshExplosionsSpawner>());
        foreach (KeyValuePair<F3DFXController, string> pair in TurretWeapons)
        {
            // Each turret recorded in TurretWeapons gets the config whose name was stored for it
            // in BuildMinion or BuildBoss.
            pair.Key.WeaponConfig = Assets.Get<InventoryItemConfig>(pair.Value);
        }
    }

    // ------------------------------------------------------------------ ships

    static GameObject BuildPlayer()
    {
        GameObject ship = Obj("Ship_Player", Root);
        // The "Player" tag and PlayerLayer put the hull inside PlayerMask, which the enemy
        // turrets, boss abilities and mines hit, and outside EnemyMask, which the player's own
        // weapons use.
        ship.tag = "Player";
        ship.layer = PlayerLayer;
        // A hull sphere of radius 4, the same as a minion's and half a boss's.
        ShipRoot root = Hull(ship, 4f);

        ShipMoving moving = Add<ShipMoving>(ship);
        moving.WorkSetup = new ShipMovingSetup();
        moving.WorkSetup.RotationStrat = ShipMovingSetup.RotatingStrategy.OnVector;
        moving.WorkSetup.RotationSpeed = 90f;
        moving.WorkSetup.MaxMovementSpeed = 10f;
        moving.WorkSetup.Acceleration = 10f;
        // These speeds (10 max, 10 acceleration) are what the boss speed of 15 is set against in
        // BuildBoss.
        moving.WorkSetup.EvasionSize = 5f;

        Add<FireHandler>(ship);
        Damage(ship);
        PlayerDespawn despawn = Add<PlayerDespawn>(ship);
        despawn.ExplosionPrefab = new Transform[] { ExplosionPlayer.transform };
        Add<PlayerCommand>(ship);
        Add<ME_SpeedStats>(ship);
        Model(ship);

        AbilityController abilities = Add<AbilityController>(ship);
        // The player's abilities damage only the enemy ship layer.
        abilities.SkillDamageMask = EnemyMask;
        abilities.AudioSourcePrefab = AudioSource.transform;
        abilities.AbilityWavePrefab = AbilityWave.transform;
        abilities.AbilityTorpedoesPrefab = AbilityTorpedo.transform;
        abilities.AbilityDronesPrefab = AbilityDrones.transform;
        abilities.AbilityBombPrefab = AbilityBomb.transform;
        abilities.AbilitySwarmPrefab = AbilitySwarm.transform;
        abilities.AbilityECMPrefab = AbilityECM.transform;
        abilities.ForsageJumpPrefab = ForsageJump.transform;
        abilities.ForsageWavePrefab = ForsageWave.transform;
        // A second movement setup with three times WorkSetup's speed and acceleration (30 against
        // 10) and rotation 120 against 90.
        abilities.ForsageSetup = new ShipMovingSetup();
        abilities.ForsageSetup.RotationStrat = ShipMovingSetup.RotatingStrategy.OnVector;
        abilities.ForsageSetup.RotationSpeed = 120f;
        abilities.ForsageSetup.MaxMovementSpeed = 30f;
        abilities.ForsageSetup.Acceleration = 30f;
        Add<LightningBoltScript>(ship);

        // The ray's origin sits 4 units ahead of the ship's centre, at the front of the radius-4
        // hull.
        GameObject megaRay = Obj("MegaRay", ship.transform, new Vector3(0f, 0f, 4f));
        MegaBeamController mega = Add<MegaBeamController>(megaRay);
        mega.BeamObject = Obj("Beam", megaRay.transform);
        // The beam starts hidden; the ray object itself stays active.
        mega.BeamObject.SetActive(false);
        mega.layerMask = EnemyMask;
        abilities.MegaRay = mega;

        // Two sockets, which Turret places at x = -1 and x = +1.
        F3DFXController turret = Turret(ship, F3DFXController.Type.Player, 2, EnemyMask);
        turret.FireMaxDistance = 400f;
        turret.FireMinDistance = 0f;
        Targets(ship, 2);

        GameObject field = Obj("Forcefield", ship.transform);
        // Layer 2 is Unity's built-in Ignore Raycast layer, so rays pass through this large
        // sphere.
        field.layer = 2;
        Add<Forcefield_Mobile>(field);
        SphereCollider pickup = Add<SphereCollider>(field);
        pickup.isTrigger = true;
        // A trigger sphere of radius 15, wider than the hull, so it reports overlaps without
        // blocking anything.
        pickup.radius = 15f;

        GameObject trail = Obj("EngineTrail", ship.transform, new Vector3(0f, 0f, -3f));
        TrailHandler trailHandler = Add<TrailHandler>(trail);
        trailHandler.VertexSpawnType = TrailHandler.VertexBornType.FromDistance;
        // With FromDistance spawning, 2 is the spacing the trail's vertices are laid at; each
        // lives 1.5 s.
        trailHandler.VertexSpawnDelay = 2f;
        trailHandler.Lifetime = 1.5f;
        trailHandler.MaxWidth = 1f;

        GameObject debrisForce = Obj("DebrisForce", ship.transform);
        DebrisForce force = Add<DebrisForce>(debrisForce);
        force.Range = 30f;
        force.Force = 5f;

        // Two anchors 8 units to each side and 6 behind the ship, fixed in the ship's local space.
        root.EscortShipsAnchors = new Transform[]
        {
            Obj("EscortAnchorLeft", ship.transform, new Vector3(-8f, 0f, -6f)).transform,
            Obj("EscortAnchorRight", ship.transform, new Vector3(8f, 0f, -6f)).transform
        };
        return ship;
    }

    /// <summary>
    /// The role chooses the movement: a Jumper teleports, a Repair ship follows, and every other
    /// role orbits with ShipMoving.
    /// </summary>
    static void BuildMinion(string name, MinionRole role, string weapon)
    {
        GameObject ship = Obj(name, Root);
        ship.layer = ShipLayer;
        ShipRoot root = Hull(ship, 4f);
        // The role goes in by reflection, through SetField, because ShipRoot keeps the field
        // private.
        SetField(root, "Role", role);

        if (role == MinionRole.Jumper)
        {
            // Jumps go at most 60 units, with TeleportStart at the start and TeleportEnd at the
            // landing.
            ME_ShipJump jump = Add<ME_ShipJump>(ship);
            jump.TeleportStartPrefab = TeleportStart.transform;
            jump.TeleportEndPrefab = TeleportEnd.transform;
            jump.MaxDistance = 60f;
            jump.YRotation = 30f;
            GameObject handlerRoot = Obj("MovementHandlerRoot", ship.transform);
            ME_Follow follow = Add<ME_Follow>(handlerRoot);
            follow.RotationSpeed = 20f;
            // The jump target point rides 25 units ahead of a root that turns at 20; the Radius of
            // 10 is set on it.
            GameObject handler = Obj("MovementHandler", handlerRoot.transform, new Vector3(0f, 0f, 25f));
            ME_Jump jumpPoint = Add<ME_Jump>(handler);
            jumpPoint.Radius = 10f;
            jump.MovementHandlerRoot = follow;
            jump.MovementHandler = jumpPoint;
        }
        else if (role == MinionRole.Repair)
        {
            // The repair ship keeps station near the player instead of orbiting.
            ME_ShipFollow follower = Add<ME_ShipFollow>(ship);
            // The follower moves between 5 and 14 units per second toward a handler 30 units ahead
            // of its own turning root.
            follower.MaxSpeed = 14f;
            follower.MinSpeed = 5f;
            follower.RotationSpeed = 90f;
            GameObject handlerRoot = Obj("MovementHandlerRoot", ship.transform);
            ME_Follow follow = Add<ME_Follow>(handlerRoot);
            follow.RotationSpeed = 20f;
            follower.MovementHandlerRoot = follow;
            follower.MovementHandler = Obj("MovementHandler", handlerRoot.transform, new Vector3(0f, 0f, 30f)).transform;
        }
        else
        {
            // Fighters and Commanders orbit between 20 and 35 units, with a max speed of 12
            // against the player's 10.
            ShipMoving moving = Add<ShipMoving>(ship);
            moving.WorkSetup = new ShipMovingSetup();
            moving.WorkSetup.OrbitRadiusMin = 20f;
            moving.WorkSetup.OrbitRadiusMax = 35f;
            moving.WorkSetup.RotationSpeed = 60f;
            moving.WorkSetup.MaxMovementSpeed = 12f;
            moving.WorkSetup.Acceleration = 8f;
            moving.WorkSetup.EvasionSize = 4f;
        }

        Add<FireHandler>(ship);
        Damage(ship);
        EnemyDespawn despawn = Add<EnemyDespawn>(ship);
        // One small explosion and two debris pieces when a minion dies.
        despawn.ExplosionPrefab = new Transform[] { ExplosionSmall.transform };
        despawn.DebrisCount = 2;
        Add<MainTargetHandler>(ship);
        Model(ship);
        // Only the Fighter gets the blow points.
        if (role == MinionRole.DEFAULT)
        {
            // Where blasts land on the hull (a developer tool: rays onto "ShipMeshes").
            MeshShooting shooting = Add<MeshShooting>(Obj("BlowPoints", ship.transform));
            shooting.ShootingRadius = 10f;
            shooting.cicles = 20;
        }

        // Among the calls in Build only the Repair ship passes null, so it alone gets the repair
        // ray and no turret.
        if (weapon != null)
        {
            // One socket, which Turret places at x = 0.
            F3DFXController turret = Turret(ship, F3DFXController.Type.Minion, 1, PlayerMask);
            turret.FireMaxDistance = 150f;
            turret.FireMinDistance = 0f;
            // The turret waits 1 s before its first shot.
            turret.StartFiringDelay = 1f;
            // Only the name is stored here; the config is set by AfterLoad.
            TurretWeapons[turret] = weapon;
        }
        else
        {
            // The repair ship heals the weakest ally with its ray instead of firing.
            GameObject logic = Obj("RepairLogic", ship.transform);
            RayRepairShipLogic repair = Add<RayRepairShipLogic>(logic);
            GameObject ray = Obj("RepairRay", logic.transform);
            F3DLightning lightning = Add<F3DLightning>(ray);
            lightning.Visual = Obj("Visual", ray.transform).transform;
            // The ray starts inactive.
            ray.SetActive(false);
            repair.Ray = lightning;
        }
        Targets(ship, 2);
    }

    /// <summary>
    /// The behaviour type picks an extra behaviour component; null, as for Boss_Small, adds none.
    /// </summary>
    static void BuildBoss(string name, int abilityId, float activationDistance, System.Type behaviour)
    {
        GameObject ship = Obj(name, Root);
        ship.layer = ShipLayer;
        // A hull of radius 8, twice a minion's, and the return value is not needed.
        Hull(ship, 8f);

        // Bosses fly faster than the player (10), so they keep up with it when it flies away.
        ShipMoving moving = Add<ShipMoving>(ship);
        // Orbit(40, 60, 40, 15) keeps a 40 to 60 unit orbit at rotation 40 and speed 15.
        moving.WorkSetup = Orbit(40f, 60f, 40f, 15f);
        Add<FireHandler>(ship);
        Damage(ship);
        EnemyDespawn despawn = Add<EnemyDespawn>(ship);
        despawn.ExplosionPrefab = new Transform[] { ExplosionBig.transform };
        Add<MainTargetHandler>(ship);

        BossAbilityController boss = Add<BossAbilityController>(ship);
        boss.AbilityID = abilityId;
        boss.ActivationDistance = activationDistance;
        // All three bosses summon minions.
        boss.SummonMinions = true;

        AbilityController abilities = Add<AbilityController>(ship);
        // Boss abilities hit PlayerMask, so they can damage only the player's hull.
        abilities.SkillDamageMask = PlayerMask;
        abilities.AudioSourcePrefab = AudioSource.transform;
        abilities.AbilityWavePrefab = AbilityWave.transform;
        // The torpedo and bomb slots take the boss versions, built with PlayerMask; the other
        // slots share the player's prefabs.
        abilities.AbilityTorpedoesPrefab = BossTorpedo.transform;
        abilities.AbilityDronesPrefab = AbilityDrones.transform;
        abilities.AbilityBombPrefab = BossMines.transform;
        abilities.AbilitySwarmPrefab = AbilitySwarm.transform;
        abilities.AbilityECMPrefab = AbilityECM.transform;
        abilities.ForsageJumpPrefab = ForsageJump.transform;
        abilities.ForsageWavePrefab = ForsageWave.transform;
        Add<LightningBoltScript>(ship);

        // The behaviour is chosen by comparing the passed type, so a type other than these two
        // adds nothing.
        if (behaviour == typeof(WaveShipBehaviour))
        {
            WaveShipBehaviour wave = Add<WaveShipBehaviour>(ship);
            // Close combat orbits at 10 to 20 units, turning at 90 with speed 20, against the idle
            // 40 to 60.
            wave.IdleState = Orbit(40f, 60f, 40f, 15f);
            wave.CloseCombatState = Orbit(10f, 20f, 90f, 20f);
        }
        else if (behaviour == typeof(TorpedoShipBehaviour))
        {
            TorpedoShipBehaviour torpedo = Add<TorpedoShipBehaviour>(ship);
            torpedo.IdleState = Orbit(40f, 60f, 40f, 15f);
            torpedo.AimingState = Orbit(40f, 60f, 60f, 15f);
            // Orbit(0, 0, 0, 25) has no orbit range and no rotation speed; the strategy set on the
            // next line keeps the charge from turning.
            torpedo.ChargeState = Orbit(0f, 0f, 0f, 25f);
            torpedo.ChargeState.RotationStrat = ShipMovingSetup.RotatingStrategy.None;
        }

        // Three sockets, which Turret places at x = -2, 0 and +2.
        F3DFXController turret = Turret(ship, F3DFXController.Type.Boss, 3, PlayerMask);
        turret.FireMaxDistance = 200f;
        turret.FireMinDistance = 0f;
        // Bosses wait 2 s before firing, minions 1 s.
        turret.StartFiringDelay = 2f;
        // The boss role's hull: twice the level's BossHP.
        turret.HealthCoef = 2f;
        // 101 (Boss_Torpedo) fires missiles; 100 and 105 fire the laser.
        TurretWeapons[turret] = abilityId == 101 ? "Weapon_Boss_Missiles" : "Weapon_Enemy_Laser";
        Targets(ship, 3);
    }

    /// <summary>
    /// An escort gets no hull, layer, collider or weapon, only the follow component with sharpness
    /// 3.
    /// </summary>
    static void BuildEscort(string name)
    {
        GameObject ship = Obj(name, Root);
        ME_EscortShipsFollow follow = Add<ME_EscortShipsFollow>(ship);
        follow.FollowSharpness = 3f;
    }

    /// <summary>The ship's model: its mesh, bobbing and swaying in flight.</summary>
    static void Model(GameObject ship)
    {
        // The model is a child, so its bobbing and swaying move the visuals without moving the
        // ship root.
        GameObject model = Obj("Model", ship.transform);
        MeshFilter filter = Add<MeshFilter>(model);
        filter.mesh = new Mesh();
        filter.mesh.name = ship.name + "_Mesh";
        // The mesh gets three vertices, all with upward normals, and a name built from the ship's
        // name.
        filter.mesh.vertices = new Vector3[] { new Vector3(0f, 1f, 2f), new Vector3(-2f, 0f, -2f), new Vector3(2f, 0f, -2f) };
        filter.mesh.normals = new Vector3[] { Vector3.up, Vector3.up, Vector3.up };
        Add<MeshParser>(model);
        ME_SinDistance bob = Add<ME_SinDistance>(model);
        // Only the Y coefficient is set, so the bob is vertical: amplitude 0.5, speed factor 2.
        bob.AxesCoefs = new Vector3(0f, 1f, 0f);
        bob.Amplitude = 0.5f;
        bob.SpeedFactor = 2f;
        ME_Swag sway = Add<ME_Swag>(model);
        // The sway swings between -10 and +10 at speed 10.
        sway.MinAngle = -10f;
        sway.MaxAngle = 10f;
        sway.Speed = 10f;
    }

    /// <summary>
    /// Acceleration and evasion are fixed at 8 for every setup made here, so only the orbit radii,
    /// rotation speed and max speed differ between the boss states.
    /// </summary>
    static ShipMovingSetup Orbit(float min, float max, float rotation, float speed)
    {
        ShipMovingSetup setup = new ShipMovingSetup();
        setup.OrbitRadiusMin = min;
        setup.OrbitRadiusMax = max;
        setup.RotationSpeed = rotation;
        setup.MaxMovementSpeed = speed;
        setup.Acceleration = 8f;
        setup.EvasionSize = 8f;
        return setup;
    }

    /// <summary>The ship root: ShipRoot with its warps and the hull collider shots hit.</summary>
    static ShipRoot Hull(GameObject ship, float radius)
    {
        // ShipRoot and the hull collider sit on the ship's own object, and every ship shares the
        // same two warp prefabs.
        ShipRoot root = Add<ShipRoot>(ship);
        root.WarpInEffectPrefab = WarpIn.transform;
        root.WarpOutEffectPrefab = WarpOut.transform;
        // Every hull starts with an empty escort list.
        root.EscortShips = new List<ME_EscortShipsFollow>();
        SphereCollider hull = Add<SphereCollider>(ship);
        hull.radius = radius;
        return root;
    }

    /// <summary>
    /// Every ship with health shares the same three floating text prefabs and the BossAgony prefab.
    /// </summary>
    static DamageApplyer Damage(GameObject ship)
    {
        DamageApplyer damage = Add<DamageApplyer>(ship);
        damage.DamageTextPrefab = DamageText.transform;
        damage.EvadeTextPrefab = EvadeText.transform;
        damage.MoneyTextPrefab = MoneyText.transform;
        damage.BossAgonyPrefab = BossAgony.transform;
        damage.DamageTextColor = Color.white;
        // Colours by kind of number: heals green, skill damage light blue, crits red, plain damage
        // white.
        damage.HealTextColor = new Color(0.2f, 1f, 0.3f, 1f);
        damage.SkillDamageTextColor = new Color(0.4f, 0.8f, 1f, 1f);
        damage.CritDamage = Color.red;
        return damage;
    }

    static F3DFXController Turret(GameObject ship, F3DFXController.Type type, int sockets, LayerMask targets)
    {
        GameObject turretObject = Obj("Turret", ship.transform);
        F3DFXController turret = Add<F3DFXController>(turretObject);
        turret.type = type;
        turret.TargetMask = targets;
        // Turrets retarget every 0.25 s.
        turret.TargetingDelay = 0.25f;
        turret.TurretSocket = new Transform[sockets];
        for (int i = 0; i < sockets; i++)
        {
            // Sockets are spaced 2 apart and centred on the turret, 3 units forward: x = (i -
            // (sockets - 1) / 2) * 2, so 3 sockets give -2, 0, +2.
            GameObject socket = Obj("Socket" + i, turretObject.transform, new Vector3((i - (sockets - 1) * 0.5f) * 2f, 0f, 3f));
            Add<SocketAutoAim>(socket);
            turret.TurretSocket[i] = socket.transform;
        }
        return turret;
    }

    /// <summary>
    /// Each ship gets count target points, all at the ship's origin as Obj creates them without an
    /// offset.
    /// </summary>
    static void Targets(GameObject ship, int count)
    {
        for (int i = 0; i < count; i++)
        {
            TargetHandler target = Add<TargetHandler>(Obj("TargetPoint" + i, ship.transform));
            target.Offset = 0.6f;
            target.Speed = 1f;
        }
    }

    // ------------------------------------------------------------------ effects

    /// <summary>A particle effect with one burst and a sound chooser, as the explosions are.</summary>
    public static GameObject Effect(string name, Transform parent, bool withSound)
    {
        GameObject effect = Obj(name, parent);
        ParticleSystem ps = Add<ParticleSystem>(effect);
        // Emission is a Unity module struct bound to its system, so SetBursts takes effect: one
        // burst at time 0 of 10 to 20 particles.
        ps.emission.SetBursts(new ParticleSystem.Burst[] { new ParticleSystem.Burst(0f, 10, 20) });
        if (withSound)
        {
            Add<AudioSource>(effect);
            SFXChoser sfx = Add<SFXChoser>(effect);
            // The effect's only clip is named after it with "_Sound" and given a length of 1 s.
            AudioClip clip = new AudioClip();
            clip.name = name + "_Sound";
            clip.length = 1f;
            sfx.clips = new AudioClip[] { clip };
        }
        return effect;
    }

    /// <summary>A warp's jump sound: a placeholder clip, as the effects' sounds are.</summary>
    static AudioSampleDescriptor JumpSound(string name)
    {
        // The descriptor's clip is named by the caller and given a length of 1 s.
        AudioSampleDescriptor sound = new AudioSampleDescriptor();
        sound.Clip = new AudioClip();
        sound.Clip.name = name;
        sound.Clip.length = 1f;
        return sound;
    }

    /// <summary>
    /// Every explosion also gets an entry in Explosions, added in call order, so list indexes
    /// follow the calls in BuildEffects.
    /// </summary>
    static GameObject Explosion(string name, ExplosionEffect.Groups group)
    {
        GameObject effect = Effect(name, Root, true);
        ExplosionEffect entry = new ExplosionEffect();
        entry.group = group;
        // Every entry starts as Emitting with a draw call cost of 1; BuildEffects changes only the
        // first.
        entry.type = ExplosionEffect.Types.Emitting;
        entry.Prefab = effect.transform;
        entry.DrawCallCost = 1;
        Explosions.Add(entry);
        return effect;
    }

    /// <summary>A pooled effect that goes back to its pool after a while.</summary>
    static GameObject Timed(string name, float seconds)
    {
        // A silent effect whose BeamsDespawn time is the given number of seconds.
        GameObject effect = Effect(name, Root, false);
        BeamsDespawn despawn = Add<BeamsDespawn>(effect);
        despawn.DespawnTime = seconds;
        return effect;
    }

    static void BuildEffects()
    {
        ExplosionSmall = Explosion("Explosion_Small", ExplosionEffect.Groups.MinionBlowUps);
        // Minion blow-ups overlap, so each one gets its own copy from a pool.
        Explosions[0].type = ExplosionEffect.Types.Pooling;
        ExplosionBig = Explosion("Explosion_Big", ExplosionEffect.Groups.BossesBlowUps);
        ExplosionPlayer = Explosion("Explosion_Player", ExplosionEffect.Groups.PlayerBlowUps);
        ExplosionWreck = Explosion("Explosion_Wreck", ExplosionEffect.Groups.None);
        ForsageJump = Explosion("Forsage_Jump", ExplosionEffect.Groups.None);
        TeleportStart = Explosion("Teleport_Start", ExplosionEffect.Groups.None);
        TeleportEnd = Explosion("Teleport_End", ExplosionEffect.Groups.None);

        ImpactVulcan = Timed("Impact_Vulcan", 1f);
        // Only the vulcan impact turns to face the camera.
        Add<FaceToCam>(ImpactVulcan).Scale = 1f;
        ImpactEnemy = Timed("Impact_Enemy", 1f);
        ImpactMissile = Timed("Impact_Missile", 1f);
        // The muzzle flash lasts 0.2 s, the impacts 1 s.
        MuzzleVulcan = Timed("Muzzle_Vulcan", 0.2f);

        // The boss's wreck drifting and blowing up while the agony camera shows it.
        BossAgony = Obj("BossAgony", Root);
        ShipAgonyMoving agony = Add<ShipAgonyMoving>(BossAgony);
        agony.MovingSpeed = 2f;
        // Each axis rotates at a speed between -10 and +10.
        agony.MinRotationSpeed = new Vector3(-10f, -10f, -10f);
        agony.MaxRotationSpeed = new Vector3(10f, 10f, 10f);
        RepeatableEffect blasts = Add<RepeatableEffect>(BossAgony);
        // The repeating blasts reuse the small minion explosion, with a Duration of 0.5.
        blasts.Prefab = ExplosionSmall.transform;
        blasts.Duration = 0.5f;
        MeshExplosionsSpawner hull = Add<MeshExplosionsSpawner>(BossAgony);
        // The hull blasts come 0.2 to 0.5 s apart after a 0.1 s start delay, with an offset of 1.
        hull.min_delay = 0.2f;
        hull.max_delay = 0.5f;
        hull.start_delay = 0.1f;
        hull.ExplosionPrefabs = new Transform[] { ExplosionSmall.transform };
        hull.offset = 1f;

        // Nothing in the game spawns the gravity bomb; its prefab is here for when something does.
        GameObject gravity = Obj("GraviBomb", Root);
        GraviBomb bomb = Add<GraviBomb>(gravity);
        bomb.MovingSpeed = 5f;
    }

    /// <summary>
    /// Every projectile flies at 150 for 2 s with a hit radius of 3; the line index and colour are
    /// passed to its ProjectileHandler.
    /// </summary>
    static GameObject Projectile(string name, int line, Color color)
    {
        GameObject shot = Obj(name, Root);
        F3DProjectile projectile = Add<F3DProjectile>(shot);
        projectile.Speed = 150f;
        projectile.Lifetime = 2f;
        projectile.HitRadius = 3f;
        ProjectileHandler streak = Add<ProjectileHandler>(shot);
        streak.Type = line;
        streak.color = color;
        return shot;
    }

    /// <summary>
    /// A trigger radius of 0 is passed by the rocket and the swarm; the ability torpedo, bomb and
    /// boss versions pass 5 or 8.
    /// </summary>
    static GameObject Missile(string name, float speed, float turn, float lifetime, float hitRadius, float trigger, LayerMask mask)
    {
        GameObject go = Obj(name, Root);
        F3DMissile missile = Add<F3DMissile>(go);
        missile.Speed = speed;
        missile.TurnSpeed = turn;
        missile.Lifetime = lifetime;
        missile.HitRadius = hitRadius;
        missile.TriggerRadius = trigger;
        missile.ImpactPrefab = ImpactMissile.transform;
        // Missile_Rocket and Ability_Swarm pass 0, an empty mask; the others pass EnemyMask or
        // PlayerMask.
        missile.layerMask = mask;
        return go;
    }

    static void BuildShots()
    {
        Projectile("Shot_Vulcan", 0, new Color(1f, 0.9f, 0.2f, 1f));
        Projectile("Shot_Enemy", 1, Color.red);

        // The laser beam and the lightning arc share the enemy impact and vanish after 0.4 s.
        GameObject beam = Obj("Beam_Laser", Root);
        F3DBeam beamFx = Add<F3DBeam>(beam);
        beamFx.Visual = Obj("Visual", beam.transform).transform;
        beamFx.ImpactPrefab = ImpactEnemy.transform;
        Add<BeamsDespawn>(beam).DespawnTime = 0.4f;

        GameObject arc = Obj("Lightning_Arc", Root);
        F3DLightning arcFx = Add<F3DLightning>(arc);
        arcFx.Visual = Obj("Visual", arc.transform).transform;
        arcFx.ImpactPrefab = ImpactEnemy.transform;
        Add<BeamsDespawn>(arc).DespawnTime = 0.4f;

        // Speed 60, turn speed 8, 5 s lifetime, hit radius 2.
        Missile("Missile_Rocket", 60f, 8f, 5f, 2f, 0f, 0);
    }

    static GameObject Pulsewave(string name)
    {
        GameObject go = Obj(name, Root);
        F3DPulsewave wave = Add<F3DPulsewave>(go);
        // The wave grows from scale 0.1 to 25 over 1 s.
        wave.StartScale = 0.1f;
        wave.EndScale = 25f;
        wave.Duration = 1f;
        return go;
    }

    static void BuildAbilities()
    {
        AbilityWave = Pulsewave("Ability_Wave");
        ForsageWave = Pulsewave("Forsage_Wave");
        // Turn speed 0: the torpedo and bomb do not turn; the bomb is slower (15 against 40) with
        // a larger trigger radius (8 against 5).
        AbilityTorpedo = Missile("Ability_Torpedo", 40f, 0f, 3f, 2f, 5f, EnemyMask);
        AbilityBomb = Missile("Ability_Bomb", 15f, 0f, 2f, 2f, 8f, EnemyMask);
        AbilitySwarm = Missile("Ability_Swarm", 50f, 6f, 6f, 2f, 0f, 0);
        // The same numbers as Ability_Torpedo; only the mask differs, so it seeks the player.
        BossTorpedo = Missile("BossAbility_Torpedo", 40f, 0f, 3f, 2f, 5f, PlayerMask);
        // Speed 0 makes these stationary, lasting 12 s with an 8 unit trigger.
        BossMines = Missile("BossAbility_Mines", 0f, 0f, 12f, 2f, 8f, PlayerMask);
        AbilityDrones = Obj("Ability_Drones", Root);
        Add<PlayerDroneSwarm>(AbilityDrones);
        AbilityECM = Obj("Ability_ECM", Root);
        Add<ECMFake>(AbilityECM);

        Mine = Obj("Mine", Root);
        Mine mine = Add<Mine>(Mine);
        mine.TriggerRadius = 8f;
        mine.TriggerMask = PlayerMask;
        // A mine triggers within 8 units of the player's layer and is set to a DamagePercent of
        // 0.1.
        mine.DamagePercent = 0.1f;
        mine.ExplosionPrefab = ExplosionSmall.transform;
    }

    // ------------------------------------------------------------------ texts and UI

    /// <summary>
    /// A floating number: a canvas of its own, so a clone spawned at the scene's root is drawn over
    /// the game, its position measured from the screen's centre (as DamageText and MoneyText set it).
    /// </summary>
    static GameObject FloatingText(string name)
    {
        // Created with a RectTransform, which the Canvas and the TextMeshPro text need.
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the local values, so the prefab sits at Root's origin.
        go.transform.SetParent(Root, false);
        Add<Canvas>(go);
        TextMeshProUGUI text = Add<TextMeshProUGUI>(go);
        text.fontSize = 30f;
        // Each floating text despawns after 1 s.
        Add<BeamsDespawn>(go).DespawnTime = 1f;
        return go;
    }

    static void BuildTexts()
    {
        DamageText = FloatingText("DamageText");
        DamageText damage = Add<DamageText>(DamageText);
        // Damage and evade texts both have a MaxFontSize of 40 over the base size of 30 and rise
        // at 60; only damage text has a flow-up delay.
        damage.MaxFontSize = 40;
        damage.speed = new Vector3(0f, 60f, 0f);
        damage.FlowUpDelay = 0.2f;

        EvadeText = FloatingText("EvadeText");
        DamageText evade = Add<DamageText>(EvadeText);
        evade.MaxFontSize = 40;
        evade.speed = new Vector3(0f, 60f, 0f);

        MoneyText = FloatingText("MoneyText");
        MoneyText money = Add<MoneyText>(MoneyText);
        money.speed = new Vector3(0f, 60f, 0f);
        // The money text's text field is set to the TextMeshPro component on the same object.
        money.text = MoneyText.GetComponent<TextMeshProUGUI>();
    }

    static void BuildUiRows()
    {
        // A health bar that follows its ship over the play field.
        RectTransform bar = Ui("HPBar", Root, 0f, 0f, 80f, 10f);
        HPBar = bar.gameObject;
        EnergyBar energy = Add<EnergyBar>(HPBar);
        EnergyBarDesc fill = new EnergyBarDesc();
        fill.Bar = Image("Fill", bar, 0f, 0f, 80f, 10f);
        fill.InheritColor = true;
        fill.DowngradeSpeed = 2f;
        fill.UpgradeSpeed = 2f;
        // One fill bar, shrinking and growing at speed 2.
        energy.Bars = new EnergyBarDesc[] { fill };
        Add<HPBarDataGetter>(HPBar);
        EnergyBarFollowObject follow = Add<EnergyBarFollowObject>(HPBar);
        // The bar is offset 40 upward from the object it follows.
        follow.offset = new Vector3(0f, 40f, 0f);

        // A salvage marker over a wreck; a tap tows the wreck in.
        RectTransform marker = Ui("WrackMarker", Root, 0f, 0f, 80f, 80f);
        WrackMarker = marker.gameObject;
        Button markerButton = Add<Button>(WrackMarker);
        Add<Image>(WrackMarker);
        WrackInfoMarker info = Add<WrackInfoMarker>(WrackMarker);
        info.TrueIcon = Image("TrueIcon", marker, 0f, 0f, 60f, 60f);
        // The true icon starts hidden and the unknown icon shown.
        info.TrueIcon.enabled = false;
        info.UnknownIcon = Image("UnknownIcon", marker, 0f, 0f, 60f, 60f);
        info.Finger = Ui("Finger", marker, 0f, -60f, 40f, 40f).gameObject;
        // The finger sits 60 below the marker's centre and moves with amplitude 10.
        Add<FingerMover>(info.Finger).amplitude = 10f;
        Add<UIObjectFollowSceneObject>(WrackMarker);
        OnClick(markerButton, info.StartTrack);

        InventoryRow = BuildInventoryRow();
        StoreRow = BuildStoreRow("StoreRow", Root).gameObject;

        RectTransform toggleRow = Ui("DebugToggle", Root, 0f, 0f, 600f, 50f);
        DebugToggle = toggleRow.gameObject;
        DebugBackgroundToggle toggle = Add<DebugBackgroundToggle>(DebugToggle);
        toggle.toggle = Add<Toggle>(Ui("Toggle", toggleRow, -260f, 0f, 50f, 50f).gameObject);
        Add<Image>(toggle.toggle.gameObject);
        // A persistent listener is kept in the event's serialized data, so clones of the prefab
        // keep it, which a listener added with AddListener would not.
        UnityEditor.Events.UnityEventTools.AddPersistentListener(toggle.toggle.onValueChanged, toggle.OnToggle);
        toggle.name = Add<Text>(Ui("Name", toggleRow, 40f, 0f, 500f, 50f).gameObject);
        toggle.offset = Add<LayoutElement>(Ui("Offset", toggleRow, -290f, 0f, 10f, 50f).gameObject);
    }

    static GameObject BuildInventoryRow()
    {
        // Children are placed relative to the row's centre, so negative x is the left half.
        RectTransform row = Ui("InventoryItemRow", Root, 0f, 0f, 1000f, 160f);
        InventoryItemController item = Add<InventoryItemController>(row.gameObject);
        item.ItemBackground = Add<Image>(row.gameObject);
        item.ActiveItemColor = new Color(0.3f, 0.5f, 0.9f, 1f);
        item.InactiveItemColor = new Color(0.2f, 0.2f, 0.2f, 1f);
        item.DiscoveredItemsColor = Color.white;
        item.UndiscoveredItemsColor = new Color(0.5f, 0.5f, 0.5f, 1f);

        // The icon, over its border, opens the details of the item.
        item.ItemIconBorder = Image("IconBorder", row, -420f, 0f, 140f, 140f);
        Button icon = Button("Icon", row, -420f, 0f, 130f, 130f);
        item.ItemIcon = icon.GetComponent<Image>();
        OnClick(icon, item.OnGetDetailInfo);
        item.Stars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // Three stars 40 apart under the icon: x = -460, -420, -380, all at y = -60.
            item.Stars[i] = Image("Star" + (i + 1), row, -460f + i * 40f, -60f, 30f, 30f);
        }
        item.ItemName = Text("ItemName", row, -100f, 40f, 500f, 50f);
        item.ItemStrenght = Text("ItemStrenght", row, -100f, -20f, 300f, 50f);
        item.ItemStrenghtIcon = Image("ItemStrenghtIcon", row, -280f, -20f, 40f, 40f);
        item.ItemLevel = Text("ItemLevel", row, -100f, -60f, 300f, 40f);
        item.UnknownItemTerm = Term("Inventory/UNKNOWN_ITEM");
        item.ItemLevelTerm = Term("Inventory/LEVEL");

        // Upgrade: a tap upgrades once, holding repeats (InventoryItemAutoUpdater).
        item.UpdateButton = Button("UpgradeButton", row, 360f, 0f, 240f, 120f, "Upgrade");
        item.UpdatePrice = Text("Price", item.UpdateButton.transform, 0f, -40f, 220f, 40f);
        OnClick(item.UpdateButton, item.OnUpgrade);
        // The hold repeat on the upgrade button waits 0.5 s by default.
        Add<InventoryItemAutoUpdater>(item.UpdateButton.gameObject).DefaultDelay = 0.5f;
        item.ActivateButton = Button("ActivateButton", row, 360f, 0f, 240f, 120f, "Equip");
        OnClick(item.ActivateButton, item.OnSetActive);
        item.OpenButton = Button("OpenButton", row, 360f, 0f, 240f, 120f, "Open");
        OnClick(item.OpenButton, item.OnGetDetailInfo);
        // Quick sale: the game sells only a revealed item that is not equipped.
        Button sell = Button("SellButton", row, 140f, 0f, 160f, 100f, "Sell");
        OnClick(sell, item.OnSell);

        item.OnUpgradeEffect = BoxEffect("OnUpgradeEffect", row);
        item.OnUnknownEffect = BoxEffect("OnUnknownEffect", row);
        return row.gameObject;
    }

    static UIParticleBoxFitter BoxEffect(string name, RectTransform parent)
    {
        // A zero-size rect holding a particle system, whose UIParticleBoxFitter is returned.
        RectTransform effect = Ui(name, parent, 0f, 0f, 0f, 0f);
        Add<ParticleSystem>(effect.gameObject);
        return Add<UIParticleBoxFitter>(effect.gameObject);
    }

    /// <summary>A shop row: goods, value, price and the buy button (the slot's controller wires the button).</summary>
    public static StoreItemController BuildStoreRow(string name, Transform parent, float x = 0f, float y = 0f)
    {
        // Public with optional x and y so callers can build a row under any parent; at its default
        // position it sits at the parent's centre.
        RectTransform row = Ui(name, parent, x, y, 900f, 160f);
        Add<Image>(row.gameObject);
        StoreItemController store = Add<StoreItemController>(row.gameObject);
        store.NoGoodsText = Text("NoGoodsText", row, 0f, 0f, 600f, 60f, "-");
        store.Icon = Image("Icon", row, -370f, 0f, 120f, 120f);
        store.GoodsName = Text("GoodsName", row, -100f, 30f, 400f, 50f);
        store.GoodsValue = Text("GoodsValue", row, -100f, -30f, 400f, 50f);
        store.BuyButton = Button("BuyButton", row, 320f, 0f, 240f, 120f);
        // Price and currency icon are children of the buy button, so their positions are relative
        // to it.
        store.Price = Text("Price", store.BuyButton.transform, 20f, 0f, 160f, 60f);
        store.CurrencyIcon = Image("CurrencyIcon", store.BuyButton.transform, -80f, 0f, 50f, 50f);
        // The tooltip trigger is on the buy button.
        store.Tooltip = Add<ModelShark.TooltipTrigger>(store.BuyButton.gameObject);
        return store;
    }

    /// <summary>
    /// Reward particles, one per kind, each flying to the arrive handler named by its TargetName
    /// (the handlers are the HUD counters and buttons of the same names).
    /// </summary>
    static void BuildParticles()
    {
        // Each kind gets one prefab, with the target name set on its UIParticle.
        Particle("UIParticle_Money", "GoldCounter");
        Particle("UIParticle_XP", "PlayerLevelText");
        Particle("UIParticle_Gems", "GemsCounter");
        Particle("UIParticle_Tokens", "TokensCounter");
        Particle("UIParticle_PreTokens", "PreTokensCounter");
        Particle("UIParticle_Medal", "MedalsCounter");
        Particle("UIParticle_BossBox", "BossBoxArrive");
        Particle("UIParticle_InventoryItem", "InventoryButton");
        Particle("UIParticle_AdsChest", "AdsChestArrive");
        Particle("UIParticle_Skill", "SkillManagerButton");
    }

    static void Particle(string name, string target)
    {
        RectTransform rt = Ui(name, Root, 0f, 0f, 60f, 60f);
        // Every kind launches at 300 to 600 with an initial acceleration of 1500, then accelerates
        // at 8000 to a top speed of 3000.
        UIParticle particle = Add<UIParticle>(rt.gameObject);
        particle.TargetName = target;
        particle.InitMoveType = UIParticle.InitMovingType.Blow;
        particle.MinInitialSpeed = 300f;
        particle.MaxInitialSpeed = 600f;
        particle.InitialAcceleration = 1500f;
        particle.TargetAcceleration = 8000f;
        particle.MaxTargetSpeed = 3000f;
        particle.Icon = Image("Icon", rt, 0f, 0f, 60f, 60f);
        // Keyed by the prefab name; a repeated name would replace the earlier entry.
        Particles[name] = rt.gameObject;
    }

    /// <summary>A prefab by name.</summary>
    public static Transform Get(string name)
    {
        // A linear scan of Root's direct children; the first match wins, and null is returned when
        // none matches.
        for (int i = 0; i < Root.childCount; i++)
        {
            if (Root.GetChild(i).name == name)
            {
                return Root.GetChild(i);
            }
        }
        return null;
    }

    /// <summary>Sets a serialized field the inspector shows but the script keeps private.</summary>
    public static void SetField(object target, string field, object value)
    {
        // GetField returns null when the runtime type declares no instance field of that name, and
        // SetValue then throws NullReferenceException; a value of the wrong type makes SetValue
        // throw ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
