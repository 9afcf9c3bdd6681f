/*
 * Pooled wreck pickup whose reward type is set by Init. Init resets its state, binds the player's
 * forcefield collider and may change the requested type based on level, progress and state; wrecks
 * that are not Empty are registered for markers. Each frame the wreck counts down its lifetime,
 * explodes and despawns on timeout, and is collected near the forcefield or on contact with it.
 * Collect grants the reward and despawns. Despawn unregisters the wreck, stops tracking and marks
 * it Empty.
 */
using UnityEngine;
using GameLogicEngine;

public class Wreck : MonoBehaviour {
    public bool Taken = false;
    public float TimeTillDestroy = 0;
    public float TimeTillDestroyCurrent = 0;
    Collider PlayerCollider;
    public Rigidbody WrackRigidbody;
    public enum Types { Health, Gems, Story, Money, Tokens, Chest, Empty };
    public Types Type = Types.Health;
    public Transform ExplosionsPrefab;
    public AudioClipDesriptor ExplosionSFX;
    
    private double RewardSize = 0;
    public bool isScaned = false;
    public bool Tracked = false;
    public float TrackingForce;

	void Start () {
        WrackRigidbody = GetComponent<Rigidbody>();
        EngineSupportClass.dispatcher.AddListener(OnLevelSceneStart);
	}

    void OnDestroy()
    {
        EngineSupportClass.dispatcher.RemoveListener(OnLevelSceneStart);
    }
	
	// Update is called once per frame
	void Update () {
        TimeTillDestroyCurrent -= Time.deltaTime;
        // PlayerCollider is set only in Init, so Update needs Init to have run first.
        float sqrDistance = (transform.position - PlayerCollider.transform.position).sqrMagnitude;
        if (TimeTillDestroyCurrent < 0f)
        {
            BlowUp();
            // On timeout a Chest also clears ChestLocked, as OnLevelSceneStart does; Collect does
            // not clear it.
            if (Type == Types.Chest)
                Engine.Instance.ADS_INFO.ChestLocked = false;
            Despawn();
        }

        if (sqrDistance <= 225f) // 225f = 15*15, 15 - radius of all colliders where wreck should be collected
        {
            Collect();
        }
        // The wreck counts as scanned once it comes within 40 units (1600 = 40*40); only Init
        // clears the flag.
        if (!isScaned && sqrDistance <= 1600f)
            isScaned = true;
    }

    void FixedUpdate()
    {
        if(Tracked && WrackRigidbody!=null)
        {
            // Each physics step covers a TrackingForce*fixedDeltaTime fraction of the remaining
            // gap to the player ship. For example, TrackingForce 5 at 0.02 s closes 10% of the gap
            // per step.
            Vector3 target = Vector3.Lerp(transform.position, Engine.Instance.Player.GetShipRoot().transform.position, TrackingForce * Time.fixedDeltaTime);
            WrackRigidbody.MovePosition(target);
        }
    }

    void BlowUp()
    {
        
        ExplosionsManager.Instance.SpawnExplosion(ExplosionsPrefab, transform.position, Quaternion.identity);
        ExplosionSFX.SetupAndPlayClip(transform.position);
    }

    void Despawn()
    {
        // Once the object is inactive, later calls do nothing. Empty wrecks were never passed to
        // AddWrack, so they are not removed here.
        if (gameObject.activeSelf)
        {
            if (Type != Types.Empty)
                WrackInfoMarkerController.Instance.DelWrack(this);
            Tracked = false;
            WrackRigidbody.isKinematic = false;
            BakedDebrisManager.Instance.Despawn(this);
            Type = Types.Empty;
        }
    }

    public void Collect()
    {
        // This statistic is counted for every type, Empty included.
        Engine.Instance.Player.AddStats(ActorStatistics.Items.WracksGained, 1d);
        switch (Type)
        {
            case Types.Health:
                Engine.Instance.Player.GetShipRoot().abilities.LaunchDronesFromWrack();
                break;
            case Types.Gems:
                Engine.Instance.Player.AddHardCurrency(1d, false);
                UIParticleManager.Instance.CreateCurrencyUIparticles(1d, 30f, 1, 0f, transform, UIParticleManager.CurrencyType.Gems, 0f, 0f, false);
                break;
            case Types.Money:
                // Money pays the level's current RewenueBase, not the RewardSize stored in Init.
                UIParticleManager.Instance.CreateCurrencyUIparticles(Engine.Instance.world.GetCurrentLevel().GetData().RewenueBase, 10f, 1, 0f, transform, UIParticleManager.CurrencyType.Money, 0.5f, 0f, false);
                break;
            case Types.Story:
                break;
            case Types.Tokens:
                UIParticleManager.Instance.CreateCurrencyUIparticles(RewardSize, 10f, 1, 0f, transform, UIParticleManager.CurrencyType.Tokens, 0.5f, 0f, false);
                break;
            case Types.Chest:
                UIParticleManager.Instance.CreateAdsChestParticle(transform.position);
                break;
            // Empty wrecks give no reward; they only explode.
            case Types.Empty:
                BlowUp();
                break;
            default:
                break;
        }
        Despawn();
    }
    /// <summary>
    /// Touching the forcefield collects the wreck even beyond the 15-unit check in Update.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (PlayerCollider == collision.collider)
        {
            Collect();
        }
    }
    
    public void Init(Types type)
    {
        if (WrackRigidbody == null)
            WrackRigidbody = GetComponent<Rigidbody>();
        Taken = false;
        isScaned = false;
        Tracked = false;
        WrackRigidbody.isKinematic = false;
        int CurrentLvl = Engine.Instance.world.CurrentLevel;
        Engine.JourneyStates CurrentState = Engine.Instance.CurrentState;
        int Progress = Engine.Instance.world.GetCurrentLevel().Progress;
        PlayerCollider = Engine.Instance.Player.GetShipRoot().Forcefield.GetComponent<Collider>();

        Type = type;
        // The lifetime always starts at 10 s, which overwrites any TimeTillDestroy value set in
        // the inspector.
        TimeTillDestroyCurrent = TimeTillDestroy = 10f;
        switch (Type)
        {
            case Types.Health:
                // Health turns Empty at level 0 or during a boss fight.
                if (CurrentLvl < 1 || CurrentState == Engine.JourneyStates.BossFight)
                    Type = Types.Empty;
                break;
            case Types.Gems:
                RewardSize = 1d;
                // Gems need a level of at least 1, progress of at most 20 and no boss fight.
                if (CurrentLvl < 1 || Progress > 20 || CurrentState == Engine.JourneyStates.BossFight)
                    Type = Types.Empty;
                break;
            case Types.Money:
                RewardSize = Engine.Instance.world.GetCurrentLevel().GetData().RewenueBase;
                if (CurrentLvl < 1 || CurrentState == Engine.JourneyStates.BossFight)
                    Type = Types.Empty;
                break;
            case Types.Story:
                break;
            case Types.Tokens:
                double level = Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.MaxLevel) + 6d;
                // RewardSize = floor(CalcPrice(1) * r / (MaxLevel + 6)) with r between 0.4 and
                // 0.6. For example, price 1000, MaxLevel 14 and r 0.5 give floor(500/20) = 25.
                RewardSize = System.Math.Floor(Engine.Instance.BonusLib.CalcPrice(1) * (0.4 + 0.2*Random.value)/level);
                // Before any prestige, when the reward is below 1, past progress 60 or during a
                // boss fight, the wreck turns Empty.
                if(Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0 || RewardSize < 1 || Progress > 60 || CurrentState == Engine.JourneyStates.BossFight)
                    Type = Types.Empty;
                break;
            case Types.Empty:
                // An Empty request may become an ads chest, announced through AdsChestSpawn.
                // Otherwise it has a 5% chance of becoming Gems when progress is below 21 and the
                // level is above 5.
                if(Engine.Instance.isAdsChestSpawn())
                {
                    Type = Types.Chest;
                    Engine.Instance.dispatcher.Invoke((int)GameLogicEngine.Engine.EventTypes.AdsChestSpawn);
                }
                else
                {
                    WorldLevel l = Engine.Instance.world.GetCurrentLevel();
                    if (l.Progress < 21 && Random.value < 0.05 && Engine.Instance.world.CurrentLevel > 5)
                        Type = Types.Gems;
                }
                break;
            default:
                break;
        }
        // A wreck is registered only if its final type is not Empty, which matches the check in
        // Despawn.
        if (Type != Types.Empty)
        {
            WrackInfoMarkerController.Instance.AddWrack(this);
        }
    }

    void OnLevelSceneStart(int msg)
    {
        EngineSupportClass.EventTypes ev = (EngineSupportClass.EventTypes)msg;
        if (gameObject.activeSelf && ev == EngineSupportClass.EventTypes.NewLevelSceneStart)
        {
            if (Type == Types.Chest)
                Engine.Instance.ADS_INFO.ChestLocked = false;
            Despawn();
        }
    }

    /// <summary>
    /// Adds 15 s of lifetime and makes the body kinematic so that FixedUpdate can pull it with
    /// MovePosition. Despawn and Init turn kinematic off again.
    /// </summary>
    public void StartTrack()
    {
        Tracked = true;
        WrackRigidbody.isKinematic = true;
        TimeTillDestroyCurrent += 15f;
    }
}
