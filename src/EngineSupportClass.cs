/*
 * Runs the Unity side of a game whose rules live in GameLogicEngine.Engine. Every frame it ticks
 * that engine, and it answers engine events by spawning the player, minion groups and bosses from
 * pools and flying them in with warp-jump effects. Start subscribes to the engine dispatcher,
 * spawns the player, then asks infrastructure to run the game, whose callback reaches InitGame to
 * load a save or set new-game defaults and build the level backgrounds. A change of level goes
 * through FadedStateTransaction: warp out, fade out, refill HP, save, swap backgrounds, warp in,
 * set the next state and fade in. Timers and transitions are tagged "ESC" so that entering the
 * battle-begin, death, boss-travel or prestige state can kill any that are still pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using UnityEngine.SceneManagement;
using MEC;
using UnityEngine.Playables;
using GameLogicEngine;
using Cinemachine;
using Forge3D;
using UnityEngine.Events;

public class EngineSupportClass : MonoBehaviour
{
    /// <summary>
    /// Raised through the static dispatcher as plain ints, so listeners compare against the numeric
    /// value and reordering these members changes what they receive.
    /// </summary>
    public enum EventTypes {
        NewLevelSceneStart, PlayerWarpOutStart, PlayerWarpOutEnd, PlayerWarpInStart, PlayerWarpInEnd, EnemiesWarpInEnd, BossWarpInEnd, AfterLocalLoad, BeforeLocalWrite, UpdateProgressPanel
    }

    /// <summary>
    /// Assigned in SpawnPlayer. BuildInstance, BuildBossInstance and FadedStateTransaction
    /// dereference it, so they rely on Start having already run.
    /// </summary>
    ShipRoot Player;
    public Transform[] EnemyPrefab;
    public Transform[] BossPrefab;
    public Transform PlayerPrefab;
    /// <summary>
    /// CurrentLevel, CurrentTemplate and CurrentLevelGroup are replaced together by
    /// LevelBackgroundChange. BuildInstance takes minion roles and prefabs from them, and
    /// BuildBossInstance takes the boss prefab from CurrentLevel.
    /// </summary>
    WorldLevelConfig CurrentLevel;
    MinionGroupTemplate CurrentTemplate;

    public WorldLevelConfig RaidCutScene;
    LevelsGroupConfig CurrentLevelGroup;

    /// <summary>
    /// Set by LoadSave, then read and cleared on the next battle-begin. It makes the first battle
    /// after a load skip the faded transition.
    /// </summary>
    bool GameWasLoaded = false;
    /// <summary>
    /// Set on entering the death state. It forces the next battle-begin through a faded transition
    /// without a warp-out, and is cleared there.
    /// </summary>
    bool PlayerWasDie = false;
    /// <summary>
    /// Set when the boss is built. The next battle-begin uses it to wait 5 seconds before fading,
    /// then clears it.
    /// </summary>
    public bool BossFight = false;

    static EngineSupportClass _instance = null;

    public GameInfrastructure infrastructure;
    public TutorialEngine tutorial_engine;
    public AudioSampleDescriptor MinionsJumpSFX;

    public GraphicsLevelManager graphics_manager;

    public PlayableDirector ArriveCameraDirector;
    public CinemachineVirtualCamera WarpOutCamera;
    public CinemachineBrain CameraBrain;

    /// <summary>
    /// Starts at the last BossPrefab index in Start and again on prestige, and goes up by one on
    /// each new level that is a boss level.
    /// </summary>
    int BossIndex = 0;

    /// <summary>
    /// Supplies unit-circle spawn directions and the seed that BuildInstance feeds to
    /// UnityEngine.Random.
    /// </summary>
    GameLogicEngine.RND rnd = new GameLogicEngine.RND();

    //Singleton
    public static EngineSupportClass Instance {
        // Lazily searches the scene for the component on first access and caches the result.
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<EngineSupportClass>();
            }
            return _instance;
        }
    }

    public bool GameInited = false;

    /// <summary>
    /// Static, so it outlives scene loads. It broadcasts this class's EventTypes values to UI and
    /// effects listeners.
    /// </summary>
    public static GameLogicEngine.EngineEvent dispatcher = new GameLogicEngine.EngineEvent();

    public AudioSource Music;

    /// <summary>
    /// The order matters here. The engine listener must be attached before the player warp-in
    /// finishes, because that warp-in starts a timer that moves the engine into BattleBegin.
    /// </summary>
    void Start()
    {
        Debug.Log("Engine.Support");
        // BossPrefab must be assigned in the inspector; with an empty array the index starts at
        // -1.
        BossIndex = BossPrefab.Length - 1;
        DontDestroyOnLoad(gameObject);
        GameLogicEngine.Engine.Instance.dispatcher.AddListener(EngineEventHandler);
        SpawnPlayer();
        infrastructure.RunGame(
            delegate (SaveDesc save)
            {
                InitGame(save);
            }
        );


    }

    /// <summary>
    /// With a save, the engine state is restored and LevelBackgroundChange runs twice: once inside
    /// LoadSave and again below. Without a save, 2 is added to the player's ShieldRepairs before
    /// the level is built.
    /// </summary>
    public void InitGame(SaveDesc save) {
        if (save != null)
        {
            LoadSave(save);
        }
        else {
            Engine.Instance.Player.ShieldRepairs.Add(2);
        }
        
        LevelBackgroundChange();

        // Once this is set, AddGemsFromPush credits gems directly instead of holding them in
        // PushGems.
        GameInited = true;

        //График
        graphics_manager.Setup();

    }

    void Update()
    {
        // Game logic advances on scaled time, so pausing via timeScale freezes it. The total play
        // time below uses unscaled time and keeps counting.
        GameLogicEngine.Engine.Instance.Update(Time.deltaTime);
        GameLogicEngine.Engine.Instance.UpdateTotalTime(Time.unscaledDeltaTime);
    }

    /// <summary>
    /// The player appears at the world origin, is moved 500 units behind along its own forward
    /// axis, and warps back in. On arrival a 1-second "ESC" timer switches the engine to
    /// BattleBegin and PlayerWarpInEnd is raised. The fade-in and the arrival camera timeline start
    /// at the same moment.
    /// </summary>
    void SpawnPlayer() {
        GLEDescriptor gle_desc = new GLEDescriptor();
        gle_desc.gle_object = Engine.Instance.Player;

        Vector2 v = rnd.GetUniteCircle() * UnityEngine.Random.Range(15f, 20f);
        Vector3 PlayerSpawnPoint = Vector3.zero;
        
        GameObject tank = FastPoolManager.GetPool(PlayerPrefab).FastInstantiate(PlayerSpawnPoint, Quaternion.Euler(0f, 0f, 0f), SceneRoot.Instance.Ships);
        this.Player = Engine.Instance.Player.Root = tank.GetComponent<ShipRoot>();
        Engine.Instance.Player.Root.InitRoot();

        tank.BroadcastMessage("Init", gle_desc, SendMessageOptions.DontRequireReceiver);
        
        // For example, with forward (0,0,1) the ship starts the jump at (0,0,-500).
        Vector3 hide_out_point = PlayerSpawnPoint - tank.transform.forward * 500f;

        WarpIn(hide_out_point, PlayerSpawnPoint, Engine.Instance.Player.Root, tank.transform.localRotation, delegate () {
            Timing.RunCoroutine(StateTimer(GameLogicEngine.Engine.JourneyStates.BattleBegin, 1.0f), "ESC");
            dispatcher.Invoke((int)EventTypes.PlayerWarpInEnd);
        }, true);

        //Fade
        SceneFadePanel.Instance.FadeIn();

        //Camera arrival
        ArriveCameraDirector.Play();
    }

    /// <summary>
    /// Takes a warp effect from the ship's pool at the destination, teleports the ship to StartPos
    /// and hands the effect both points and the arrival callback. If the pool returns nothing, the
    /// ship is not moved, the callback never runs and null is returned.
    /// </summary>
    Forge3D.F3DWarpJump WarpIn(Vector3 StartPos, Vector3 EndPos, ShipRoot ship, Quaternion ship_orient, Action action_on_arrive, bool play_sfx) {

        Forge3D.F3DWarpJump f3d = FastPoolManager.GetPool(ship.WarpInEffectPrefab).FastInstantiate<Forge3D.F3DWarpJump>(EndPos, ship_orient, SceneRoot.Instance.Effects);
        if (f3d)
        {
            f3d.Ship = ship;
            f3d.ShipJumpEndPoint = EndPos;
            f3d.ShipJumpStartPoint = StartPos;
            f3d.Ship.transform.position = StartPos;
            f3d.StartWarp(action_on_arrive);
            if (play_sfx) {
                Timing.RunCoroutine(f3d.PlaySFX());
            }

            return f3d;
        }
        return null;
    }

    /// <summary>
    /// The jump targets a point 1000 units ahead along the ship's forward axis, starting from its
    /// current position. As with WarpIn, a null pool result means no callback and a null return.
    /// </summary>
    Forge3D.F3DWarpJump WarpOut(ShipRoot ship, Action arrive_action, bool play_sfx)
    {
        Vector3 from = ship.transform.position;
        Vector3 to = ship.transform.position + ship.transform.forward * 1000;

        Forge3D.F3DWarpJump jmp_fx = FastPoolManager.GetPool(ship.WarpOutEffectPrefab).FastInstantiate<Forge3D.F3DWarpJump>(from, ship.transform.localRotation, SceneRoot.Instance.Effects);
        if (jmp_fx)
        {
            jmp_fx.Ship = ship;
            jmp_fx.ShipJumpEndPoint = to;
            jmp_fx.ShipJumpStartPoint = from;


            jmp_fx.StartWarp(arrive_action);
            if (play_sfx)
            {
                Timing.RunCoroutine(jmp_fx.PlaySFX());
            }

            return jmp_fx;
        }
        return null;
    }



    /// <summary>
    /// Spawns every enemy of the current level that is alive and flagged new, and clears the flag
    /// so later calls skip it. With additional_build true (the boss calling minions), an enemy
    /// whose Root is still active is skipped before those checks.
    /// </summary>
    private void BuildInstance(bool additional_build = false) {

        int spawned_count = 0;
        bool play_sfx = true;


        Player.gameObject.SetActive(true);
        Vector3 shift = Player.transform.forward * 30f;

        // Reseeds Unity's generator from rnd, so every Random.Range call in this build follows a
        // value drawn from rnd.
        int seed = rnd.GetRandomInt(0, 10000000);
        UnityEngine.Random.InitState(seed);

        // The player's own rotation is kept only while the player has zero prestiges and the level
        // progress is at most 4. Otherwise the group faces a random yaw.
        Quaternion quat = GameLogicEngine.Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0 && GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress <= 4 ? Player.transform.rotation : Quaternion.Euler(0f, UnityEngine.Random.Range(0f, 360f), 0f);

        // Ships warp in unless progress is 0 on a level other than 0. For example, level 3 at
        // progress 0 gives false, and the ships simply appear where they spawn.
        bool warp_param = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress != 0 ||
            (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress == 0 && GameLogicEngine.Engine.Instance.world.CurrentLevel == 0)
            ;

        for (int k = 0; k < GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies.Count; k++)
        {
            GameLogicEngine.Enemy e = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Enemies[k];
            if (!additional_build || e.Root == null || !e.Root.isActiveAndEnabled)
            {
                if (e.isAlive() && e.isNew)
                {

                    e.isNew = false;


                    GLEDescriptor gle_desc = new GLEDescriptor();
                    gle_desc.gle_object = e;
                    gle_desc.target = Player.transform;

                    float spawn_distance = UnityEngine.Random.Range(30f, 50f);

                    // Level 0 overrides the random 30 to 50 distance: progress 2 spawns at 5 units
                    // and progress 4 at exactly 30.
                    if (GameLogicEngine.Engine.Instance.world.CurrentLevel == 0)
                    {
                        if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress == 2)
                        {
                            spawn_distance = 5f;
                        }

                        if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress == 4)
                        {
                            spawn_distance = 30f;
                        }
                    }


                    // The 2D direction is laid flat on the XZ plane. For example, v = (0.6, 0.8) ×
                    // 40 gives (24, 0, 32), which is then added to a point 30 units ahead of the
                    // player.
                    Vector2 v = rnd.GetUniteCircle() * spawn_distance;
                    Vector3 v3 = Vector3.zero;
                    v3.x = v.x;
                    v3.z = v.y;
                    v3.y = 0;

                    Vector3 EnemySpawnerPoint = Player.GetPosition() + shift + v3;

                    #region temp2
                    List<MinionGroupTemplate.RoleItem> Roles = CurrentTemplate.GetAsList();

                    // spawned_count counts ships spawned in this call and cycles the roles. With three roles
                    // the ships get roles 0,1,2,0,1. Roles must not be empty or the modulo throws.
                    MinionGroupTemplate.RoleItem role = Roles[spawned_count % Roles.Count];

                    GameObject tank = FastPoolManager.GetPool(CurrentLevelGroup.GetMinionRolePrefab(role.Role)).FastInstantiate(EnemySpawnerPoint, quat, SceneRoot.Instance.Ships);

                    #endregion

                    // Root must be set before WarpIn, because WarpIn and the arrival callback work
                    // on this ship.
                    e.Root = tank.GetComponent<ShipRoot>();

                    if (warp_param)
                    {
                        Vector3 hide_out_point = EnemySpawnerPoint - tank.transform.forward * 500f;

                        Vector3 point = EnemySpawnerPoint;

                        // The group jump sound plays once per build, at the first warped ship's
                        // point. Only that ship's warp also plays its own SFX (spawned_count == 0).
                        if (play_sfx)
                        {
                            play_sfx = false;
                            AudioManager.Instance.PlayJumps(MinionsJumpSFX, point);
                        }

                        // Overwritten again by WarpIn with the same point. The jump starts 500
                        // units behind the spawn point along the ship's forward axis.
                        tank.transform.position = hide_out_point;

                        // Each warped ship raises EnemiesWarpInEnd and registers with
                        // ShipStatistics on its own arrival, so the event fires once per ship, not
                        // once per group.
                        WarpIn(hide_out_point, point, e.Root, quat, delegate () {
                            dispatcher.Invoke((int)EventTypes.EnemiesWarpInEnd);
                            ShipStatistics.AddShip(e);
                        }, spawned_count == 0);
                    }

                    EnemyDespawn edp = tank.GetComponent<EnemyDespawn>();
                    if (edp != null)
                    {
                        // The loot type comes from the role chosen above, so the loot follows the
                        // role cycle.
                        edp.LootType = role.LootType;
                    }

                    // Init is broadcast only after the ship is placed and warping, and it carries
                    // the player transform as the target.
                    tank.BroadcastMessage("Init", gle_desc, SendMessageOptions.DontRequireReceiver);

                    spawned_count++;
                }

            }
        }

        // Counts every build call, including boss-summoned ones.
        GroupCounter++;
        
    }

    /// <summary>
    /// Builds the level's boss 30 to 50 units from the player in a random flat direction with a
    /// random yaw. Unlike minions, the boss gets no forward shift, is initialised before its warp
    /// and always warps with sound. BossWarpInEnd is raised on arrival.
    /// </summary>
    void BuildBossInstance() {

        BossFight = true;

        Player.gameObject.SetActive(true);

        Quaternion quat = Quaternion.Euler(0f, UnityEngine.Random.Range(0f, 360f), 0f);

        GameLogicEngine.Enemy e = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Boss;

        GLEDescriptor gle_desc = new GLEDescriptor();
        gle_desc.gle_object = e;
        gle_desc.target = Player.transform;

        Vector2 v = rnd.GetUniteCircle() * UnityEngine.Random.Range(30f, 50f);
        Vector3 v3 = Vector3.zero;
        v3.x = v.x;
        v3.z = v.y;
        v3.y = 0;

        Vector3 EnemySpawnerPoint = Player.GetPosition() + v3;

        GameObject tank = FastPoolManager.GetPool(CurrentLevel.BossPrefab).FastInstantiate(EnemySpawnerPoint, quat, SceneRoot.Instance.Ships);
        e.Root = tank.GetComponent<ShipRoot>();
        tank.BroadcastMessage("Init", gle_desc, SendMessageOptions.DontRequireReceiver);

        Vector3 hide_out_point = EnemySpawnerPoint - tank.transform.forward * 500f;

        Vector3 point = EnemySpawnerPoint;

        WarpIn(hide_out_point, point, e.Root, quat, delegate () {
            dispatcher.Invoke((int)EventTypes.BossWarpInEnd);
        }, true);
    }

    /// <summary>
    /// Maps engine state events to scene work. Each state entry that begins a new transition first
    /// kills the pending "ESC" coroutines.
    /// </summary>
    void EngineEventHandler(int event_type) {
        switch (event_type)
        {

            case (int)Engine.EventTypes.BattleBegin_EnterState:

                Timing.KillCoroutines("ESC");

                // This reads as (progress 0 on a level other than 0 and not just loaded) or
                // (player died). For example, after a death the transition skips the warp-out,
                // because the third argument is !PlayerWasDie, but still warps in.
                if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress == 0 && GameLogicEngine.Engine.Instance.world.CurrentLevel != 0 && !GameWasLoaded || PlayerWasDie)
                {
                    Timing.RunCoroutine(FadedStateTransaction(BossFight ? 5f : 0, GameLogicEngine.Engine.JourneyStates.Battle, !PlayerWasDie, true, false), "ESC");
                    PlayerWasDie = false;
                }
                else
                {
                    // Every other case, including the first battle after a load, switches to
                    // Battle at once with no fade.
                    EnemiesArriveStateTransaction(GameLogicEngine.Engine.JourneyStates.Battle);
                }
                BossFight = false;
                GameWasLoaded = false;

                break;

            case (int)Engine.EventTypes.Death_EnterState:
                PlayerWasDie = true;
                Timing.KillCoroutines("ESC");


                DeathInfoPanel.Instance.Run();

                break;

            case (int)Engine.EventTypes.TravelToBoss_EnterState:
                Timing.KillCoroutines("ESC");
                EnemiesArriveStateTransaction(GameLogicEngine.Engine.JourneyStates.BossFight);
                break;

            case (int)Engine.EventTypes.Prestige_EnterState:

                // Prestige restarts the boss index at the last prefab before the cut scene runs.
                BossIndex = BossPrefab.Length - 1;

                Timing.KillCoroutines("ESC");
                Timing.RunCoroutine(RunPrestigeCutScene(), "ESC");
                
                break;

            case (int)Engine.EventTypes.EnemiesGroupBuilded:
                BuildInstance();
                break;

            case (int)Engine.EventTypes.Battle_EndState:
                break;

            case (int)Engine.EventTypes.BossFight_EnterState:

                BuildBossInstance();
                break;

            case (int)Engine.EventTypes.NewLevel:
                // BossIndex moves on only when the level just entered is a boss level.
                if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isBossLevel()) {
                    BossIndex++;
                }
                break;

            case (int)Engine.EventTypes.BossCallMinions:

                BuildInstance(true);

                break;

        }
    }

    /// <summary>
    /// Runs under MEC. When it is tagged "ESC", a state change kills it before it can call
    /// SetState.
    /// </summary>
    public IEnumerator<float> StateTimer(GameLogicEngine.Engine.JourneyStates NextState, float time) {
        yield return Timing.WaitForSeconds(time);
        GameLogicEngine.Engine.Instance.SetState(NextState);
    }

    /// <summary>
    /// Warps the player out, fades to black and swaps the current level for the raid cut scene. It
    /// then plays the prestige scene and fades back in. When the scene finishes, the raid level is
    /// disabled and a faded transition to Battle runs with no warp-out, a warp-in and the prestige
    /// reward.
    /// </summary>
    IEnumerator<float> RunPrestigeCutScene() {

        WarpOutCamera.enabled = true;

        dispatcher.Invoke((int)EventTypes.PlayerWarpOutStart);

        F3DWarpJump warp = WarpOut(Player, delegate() {
            dispatcher.Invoke((int)EventTypes.PlayerWarpOutEnd);
        }, true);

        if (warp) {
            yield return Timing.WaitUntilDone(Timing.RunCoroutine(warp.CheckArrive()));
        }

        //Fade out scene
        SceneFadePanel.Instance.FadeOut();
        // Waits until the fade is fully dark before changing levels, so the swap is never visible.
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(SceneFadePanel.Instance.CheckFadedOut()));

        WarpOutCamera.enabled = false;

        dispatcher.Invoke((int)EventTypes.NewLevelSceneStart);

        // Music stays muted from the level swap until the fade-in completes.
        Music.volume = 0f;

        if (CurrentLevel != null)
        {
            CurrentLevel.Disable();
        }
        RaidCutScene.Enable();


        PrestigeCutScene.Instance.RunScene(
             delegate () {


                 RaidCutScene.Disable();

                 Timing.RunCoroutine(FadedStateTransaction(0f, GameLogicEngine.Engine.JourneyStates.Battle, false, true, true), "ESC");

             }
        );


        SceneFadePanel.Instance.FadeIn();
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(SceneFadePanel.Instance.CheckFadedIn()));

        Music.volume = 1f;
    }

    /// <summary>
    /// Starts at 1 and goes up once per BuildInstance call.
    /// </summary>
    int GroupCounter = 1;

    /// <summary>
    /// Rebuilds the visible level for the engine's current level index. It disables the old level
    /// config, then looks up the group, level config and minion template for that index, enables
    /// the new level, shows its name and refreshes the progress panel. CurrentTemplate must come
    /// from here before BuildInstance runs.
    /// </summary>
    void LevelBackgroundChange() {

        dispatcher.Invoke((int)EventTypes.NewLevelSceneStart);

        if (CurrentLevel != null)
        {
            CurrentLevel.Disable();
        }

        LevelsGroupConfig prev = CurrentLevelGroup;
        int il = GameLogicEngine.Engine.Instance.world.CurrentLevel;

        CurrentLevelGroup = BackgroundsConfig.Instance.GetLevelGroupConfig(il);

        if (prev != CurrentLevelGroup)
        {

            
        }
        
        CurrentLevel = BackgroundsConfig.Instance.GetLevelConfig(il);

        CurrentTemplate = CurrentLevelGroup.GetLevelGroupTemplate(il);


        CurrentLevel.Enable();
        
        LevelNameIndicator.Instance.Init(CurrentLevel.Name);
        dispatcher.Invoke((int)EventTypes.UpdateProgressPanel);
    }

    IEnumerator<float> FadedStateTransaction(float delay, Engine.JourneyStates NextState, bool warp_out = true, bool warp_in = true, bool prestige = false)
    {
        //Задержка перед ратирование сцены если она есть
        //Сделано для того чтобы показать взрыв перед настаним боя
        
        var old_camera_brain_value = CameraBrain.m_IgnoreTimeScale;

        // While NullElementOverloadOn is set, the initial delay and the follow camera are both
        // skipped.
        if (!GameLogicEngine.Engine.Instance.Player.NullElementOverloadOn)
        {
            yield return Timing.WaitForSeconds(delay);
        }

        // The player's position before any warp, used as the warp-in target so the player comes
        // back to the same spot.
        Vector3 out_pos = Player.transform.position;

        if (warp_out)
        {
            //Включить следящую камеру
            if (!GameLogicEngine.Engine.Instance.Player.NullElementOverloadOn)
            {
                CameraBrain.m_IgnoreTimeScale = true;
                WarpOutCamera.enabled = true;
            }
            

            dispatcher.Invoke((int)EventTypes.PlayerWarpOutStart);

            F3DWarpJump warp = WarpOut(Player, delegate() {
                dispatcher.Invoke((int)EventTypes.PlayerWarpOutEnd);
            }, true);

            if (warp)
            {
                yield return Timing.WaitUntilDone(Timing.RunCoroutine(warp.CheckArrive()));
            }
        }
        //Fade out scene
        SceneFadePanel.Instance.FadeOut();
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(SceneFadePanel.Instance.CheckFadedOut()));

        CameraBrain.m_IgnoreTimeScale = old_camera_brain_value;

        WarpOutCamera.enabled = false;

        ShipStatistics.Save(GameLogicEngine.Engine.Instance.world.CurrentLevel - 1);

        // HP is refilled before the save below, so the saved state holds full HP.
        GameLogicEngine.Engine.Instance.Player.SetHP(GameLogicEngine.Engine.Instance.Player.CalcMaxHP());

        Resources.UnloadUnusedAssets();

        // A full garbage collection runs only once FastPool reports its creation is done.
        if (FastPool.CreatingDone()) {
            GC.Collect();
        }

        if (DeathInfoPanel.Instance.isActive())
        {
            DeathInfoPanel.Instance.Stop();
        }

        // The save is written before the background swap and the AfterLocalLoad event.
        SaveLoader.Instance.Save(true);

        LevelBackgroundChange();
        dispatcher.Invoke((int)EventTypes.AfterLocalLoad);

        
        if (warp_in)
        {
            dispatcher.Invoke((int)EventTypes.PlayerWarpInStart);

            // Moves the player 2000 units back along its forward axis, so the warp-in travels from
            // there to out_pos.
            Player.transform.position -= Player.transform.forward * 2000f;

            F3DWarpJump arrival = WarpIn(Player.transform.position, out_pos, Player, Player.transform.localRotation, delegate() {

                dispatcher.Invoke((int)EventTypes.PlayerWarpInEnd);
                if (prestige) {
                    CongratulationPanel.Instance.Prestige_Tokens();
                }
            }, true);

        }

        // The next state is set while the warp-in is still in flight. If the player holds boss
        // tickets and this is a boss level, the boss is summoned at once.
        GameLogicEngine.Engine.Instance.SetState(NextState);

        if (GameLogicEngine.Engine.Instance.BossTickets > 0 && GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isBossLevel()) {
            GameLogicEngine.Engine.Instance.CallTheBoss();
        }

        //Fade in scene
        SceneFadePanel.Instance.FadeIn();
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(SceneFadePanel.Instance.CheckFadedIn()));

    }

    void EnemiesArriveStateTransaction(GameLogicEngine.Engine.JourneyStates NextState)
    {
        GameLogicEngine.Engine.Instance.SetState(NextState);
    }

    void OnApplicationFocus(bool hasFocus)
    {

    }

    void OnApplicationPause(bool pauseStatus)
    {


    }

    void OnApplicationQuit()
    {


    }

    /// <summary>
    /// BeforeLocalWrite is raised first so listeners can update their state before anything is
    /// written. UI particles are then told to PreArrive, and the notification, engine and tutorial
    /// data are written into save.
    /// </summary>
    public void BuildSave(ref SaveDesc save, bool LevelSave) {
        dispatcher.Invoke((int)EventTypes.BeforeLocalWrite);

        NotificationPanel.Instance.Save(ref save);

        for (int k = 0; k < UIParticle.all_particles.Count; k++) {
            UIParticle.all_particles[k].PreArrive();
        }

        GameLogicEngine.Engine.Instance.SaveAll(ref save);

        tutorial_engine.Save(ref save);
    }

    /// <summary>
    /// Restores the engine first, then notifications, skills and tutorial, and then builds the
    /// level for the restored level index. Gems held back from pushes are credited here, a session
    /// is counted, and AfterLocalLoad is raised last.
    /// </summary>
    public void LoadSave(SaveDesc save)
    {

        GameLogicEngine.Engine.Instance.LoadAll(save);

        NotificationPanel.Instance.Load(save);

        SkillManager.Instance.Load(save);
        tutorial_engine.Load(save);


        LevelBackgroundChange();

        GameWasLoaded = true;

        if (PushGems > 0) {
            Engine.Instance.Player.AddHardCurrency(PushGems);
            PushGems = 0;
        }

        Engine.Instance.Player.AddStats(ActorStatistics.Items.Sessions, 1);

        StatEngine.Instance.AddSessions();

        dispatcher.Invoke((int)EventTypes.AfterLocalLoad);
    }

    /// <summary>
    /// Gems from pushes that arrived before GameInited was set. LoadSave credits them and resets
    /// this to zero.
    /// </summary>
    double PushGems = 0;

    /// <summary>
    /// For example, two pushes of 5 before start-up leave PushGems at 10, which is credited as 10
    /// during LoadSave.
    /// </summary>
    public void AddGemsFromPush(double value) {

        if (GameInited)
        {
            Engine.Instance.Player.AddHardCurrency(value);
        }
        else {
            // Before the game is set up, pushed values are stored until LoadSave credits them.
            this.PushGems += value;
        }
    }
}
