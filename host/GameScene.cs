// Scene 1, the game: the config objects, the world (background, cameras, wrecks), the services the
// scripts find by type, the UI (GameUi) and, last, EngineSupportClass, whose Start runs the game.
using System.Collections.Generic;
using Cinemachine;
using EZCameraShake;
using GameLogicEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds scene 1 as the editor would have saved it. The order objects are made in is the order
/// of their Awake, OnEnable and Start: the config first (scripts reach Engine.Instance, made from
/// GameConfig, as they wake), then the world and services, the UI with WelcomeScreen and the
/// tutorial, and EngineSupportClass last.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Set right after the prefabs and before the world is built. GameUi.BuildFleet reads
    /// Config.Officers from it to decide how many officer buttons to make, so GameUi.Build can only
    /// run after this Build has reached that point.
    /// </summary>
    public static GameConfig Config;
    /// <summary>
    /// Set in BuildWorld. BuildServices reads it for the trail manager, the projectiles holder and
    /// every Streaks instance. GameUi reads it for the targeting lesson and the target marker. If
    /// BuildWorld ran after those steps, each of them would receive null.
    /// </summary>
    public static Camera MainCamera;
    /// <summary>
    /// Holds the six parent transforms made in Build. GameUi.Build later stores the game canvas's
    /// GraphicRaycaster in it as CanvasRaycaster, so the root has to exist before the UI is built.
    /// </summary>
    public static SceneRoot Root;
    /// <summary>
    /// Created in BuildWorld together with its wrecks and debris. BuildServices hands it on to the
    /// GraphicsLevelManager.
    /// </summary>
    public static BakedDebrisManager DebrisManager;
    /// <summary>
    /// Private. BuildServices writes it and BuildEngineSupport reads it, which is one reason
    /// BuildEngineSupport comes last.
    /// </summary>
    static GraphicsLevelManager graphicsManager;
    /// <summary>
    /// The minefield of BuildWorld. The mines lessons in GameUi.BuildTutorial receive it:
    /// TutorialMines2 as minefiled and TutorialMines3 as minefield.
    /// </summary>
    public static MineField Mines;
    /// <summary>
    /// Built switched off in BuildWorld. It reaches the death screen through GameUi.BuildPopups.
    /// </summary>
    public static GameObject PlayerDeathModel;
    /// <summary>
    /// Priorities are set in BuildWorld: the battle camera gets 10, WarpOutCamera 20 but disabled,
    /// and these others 0. GameUi reads DeathCamera and PrestigeCamera, and BuildEngineSupport
    /// reads WarpOutCamera.
    /// </summary>
    public static CinemachineVirtualCamera WarpOutCamera, DeathCamera, BossAgonyCam, PrestigeCamera;
    /// <summary>
    /// The brain on the main camera, handed to EngineSupportClass as CameraBrain.
    /// </summary>
    public static CinemachineBrain Brain;
    /// <summary>
    /// The director on "ArriveCameraDirector". It is used only as EngineSupportClass's
    /// ArriveCameraDirector.
    /// </summary>
    public static PlayableDirector ArriveDirector;
    /// <summary>
    /// Filled in BuildWorld from the dock objects and passed to PrestigeCutScene in
    /// GameUi.BuildPopups.
    /// </summary>
    public static Transform PrestigeShipStart, PrestigeShipEnd, PrestigeShip;

    /// <summary>
    /// Every static field of this class and of GameUi is overwritten on each call. The steps depend
    /// on one another: BuildWorld sets the cameras, mines and wrecks that BuildServices and GameUi
    /// read, and GameUi sets the tutorial engine that BuildEngineSupport reads. Moving a call
    /// earlier than the step it reads from leaves that reference null.
    /// </summary>
    public static void Build()
    {
        BeginScene();
        // Emptied before anything registers. The only objects present when Assets.Load runs are
        // then the ones this build passed to Assets.Register in BuildWorld: the eight background
        // objects and BossAgonyCam.
        Assets.Clear();

        GameObject prefabs = Obj("Prefabs");
        // Switched off before Prefabs.Build fills it. In Unity, objects under an inactive parent
        // get no Awake or OnEnable, so the prefab copies made under it stay dormant.
        prefabs.SetActive(false);
        Prefabs.Build(prefabs);

        GameObject config = Obj("GameConfig");
        // GameConfig and BackgroundsConfig share one object. Both get their data only from the
        // Assets.Apply calls further down, after Assets.Load.
        GameConfig gameConfig = Config = Add<GameConfig>(config);
        BackgroundsConfig backgrounds = Add<BackgroundsConfig>(config);

        GameObject rootObject = Obj("__ROOT__");
        // The six children give spawned shots, ships, audio sources, effects, background objects
        // and explosions a fixed parent each, all under one root.
        Root = Add<SceneRoot>(rootObject);
        Root.Shots = Obj("Shots", rootObject.transform).transform;
        Root.Ships = Obj("Ships", rootObject.transform).transform;
        Root.AudioSources = Obj("AudioSources", rootObject.transform).transform;
        Root.Effects = Obj("Effects", rootObject.transform).transform;
        Root.Background = Obj("Background", rootObject.transform).transform;
        Root.Explosions = Obj("Explosions", rootObject.transform).transform;

        // Runs before Assets.Load, so the objects it registers are in place when the load happens.
        BuildWorld();

        // The order is Load, then Prefabs.AfterLoad, then Apply. The two configs are filled only
        // once the loaded assets and the prefab step that follows them are done.
        Assets.Load();
        Prefabs.AfterLoad();
        Assets.Apply(gameConfig);
        Assets.Apply(backgrounds);

        // Services, UI and engine support all call Assets.Get or Assets.Apply, so they must come
        // after the load above.
        BuildServices();
        GameUi.Build();
        BuildEngineSupport();

        EndScene();
    }

    // ------------------------------------------------------------------ world

    static void BuildWorld()
    {
        // The light sits 100 units above the origin. The flare is its child at local z 800, so
        // moving or turning the light carries the flare with it.
        GameObject light = Obj("WorldLight", null, new Vector3(0f, 100f, 0f));
        light.tag = "WorldLight";
        Add<Light>(light);
        GameObject sun = Obj("SunFlare", light.transform, new Vector3(0f, 0f, 800f));
        Add<SgtFlareMesh>(sun);
        FlareAnimator flare = Add<FlareAnimator>(sun);
        // The flare's wave runs at twice its noise speed: 1 against 0.5.
        flare.WaveSpeed = 1f;
        flare.NoiseSpeed = 0.5f;

        // The background objects the levels show (WorldLevelConfig names them; BackgroundsConfig
        // finds them by tag and hides them until a level enables its own).
        BackPlane("BackFar_Nebula_Blue", "BackFarPlane", true);
        // Three far objects go on the "BackPrerender" layer and five near ones stay on the default
        // layer. All eight get the same placement ranges from BackPlane.
        BackPlane("BackFar_Nebula_Red", "BackFarPlane", true);
        BackPlane("BackFar_Galaxy", "BackFarPlane", true);
        BackPlane("BackNear_Planet", "BackNearPlane", false);
        BackPlane("BackNear_Moon", "BackNearPlane", false);
        BackPlane("BackNear_Asteroids", "BackNearPlane", false);
        BackPlane("BackNear_Station", "BackNearPlane", false);
        BackPlane("BackNear_RaidGate", "BackNearPlane", false);

        GameObject sky = Obj("SkyBox");
        MeshRenderer skyRenderer = Add<MeshRenderer>(sky);
        // The renderer gets a new Material of its own, named "SkyBoxMaterial".
        skyRenderer.sharedMaterial = new Material();
        skyRenderer.sharedMaterial.name = "SkyBoxMaterial";
        SkyBoxController skyBox = Add<SkyBoxController>(sky);
        // SkyBoxController receives two 1 × 1 RGB24 textures with no mip chain, in sRGB (the last
        // argument, linear, is false).
        skyBox.textures = new Texture2D[]
        {
            new Texture2D(1, 1, TextureFormat.RGB24, false, false),
            new Texture2D(1, 1, TextureFormat.RGB24, false, false)
        };
        Add<FakeSkyBoxPivot>(sky);

        // The camera rig follows the player's ship; the main camera looks down on the flight plane,
        // and the control plane under it takes the taps that steer the ship.
        GameObject rig = Obj("CameraRig");
        // CameraBase moves the rig at Speed 20. The main camera and the control plane are the
        // rig's children, so both move with it.
        CameraBase follow = Add<CameraBase>(rig);
        follow.Speed = 20f;
        // The camera sits 200 up and 110 back from the rig. LookRotation(-offset) aims it along
        // (0, −200, 110), back at the rig's origin, so it looks down about 61 degrees below the
        // horizon (atan(200 / 110)).
        Vector3 offset = new Vector3(0f, 200f, -110f);
        GameObject cam = Obj("Main Camera", rig.transform, offset);
        cam.tag = "MainCamera";
        cam.transform.localRotation = Quaternion.LookRotation(-offset);
        MainCamera = Add<Camera>(cam);
        // The brain on the main camera switches between the virtual cameras below, taking the live
        // one with the highest priority.
        Brain = Add<CinemachineBrain>(cam);
        Add<CameraShaker>(cam);
        GameObject plane = Obj("ControlPlane", rig.transform);
        plane.layer = LayerMask.NameToLayer("ControlPlane");
        BoxCollider planeCollider = Add<BoxCollider>(plane);
        // A slab 4000 units on each side and 0.1 thick, lying in the rig's plane and moving with
        // it. Its own layer lets a raycast be limited to it with a layer mask.
        planeCollider.size = new Vector3(4000f, 0.1f, 4000f);

        GameObject starfield = Obj("StarfieldCamera", null, new Vector3(0f, 0f, -500f));
        Camera starCamera = Add<Camera>(starfield);
        // A disabled camera does not render by itself each frame. StarfieldPrerender holds this
        // camera and the two full-screen Background images on a 1080 × 1920 canvas.
        starCamera.enabled = false;
        StarfieldPrerender prerender = Add<StarfieldPrerender>(starfield);
        RectTransform backCanvas = Ui("BackgroundCanvas", null, 540f, 960f, 1080f, 1920f);
        Add<Canvas>(backCanvas.gameObject);
        prerender.Background1 = Image("Background1", backCanvas, 0f, 0f, 1080f, 1920f);
        prerender.Background2 = Image("Background2", backCanvas, 0f, 0f, 1080f, 1920f);

        // Trackers the virtual cameras follow.
        Transform playerTarget = Tracker("PlayerTargetPos", PositionTracker.PositionType.PlayerTargetPos);
        // Only the two player trackers are kept. They become the battle camera's base point and
        // look-at point below.
        Transform playerReal = Tracker("PlayerRealPos", PositionTracker.PositionType.PlayerRealPos);
        Tracker("EnemyTarget", PositionTracker.PositionType.EnemyTarget);
        Tracker("EnemyBoss", PositionTracker.PositionType.EnemyBoss);

        GameObject cameras = Obj("VirtualCameras");
        // The battle camera has priority 10. WarpOutCamera at 20 would win over it, which is why
        // WarpOutCamera is built disabled. The three cameras at 0 lose to the battle camera while
        // it is live.
        CinemachineVirtualCamera battle = VirtualCamera("BattleCamera", cameras.transform, 10);
        CameraPositionOrbit3rdPerson orbit = Add<CameraPositionOrbit3rdPerson>(battle.gameObject);
        orbit.BasePoint = playerReal;
        orbit.LookAtPoint = playerTarget;
        orbit.Camera = battle;
        // The orbit keeps a distance of 120 and a height of 200 around the player's real position
        // while looking at the player's target position.
        orbit.Distance = 120f;
        orbit.Height = 200f;
        WarpOutCamera = VirtualCamera("WarpOutCamera", cameras.transform, 20);
        WarpOutCamera.enabled = false;
        DeathCamera = VirtualCamera("DeathCamera", cameras.transform, 0);
        BossAgonyCam = VirtualCamera("BossAgonyCam", cameras.transform, 0);
        // Registered with Assets like the background objects, before Assets.Load runs.
        Assets.Register(BossAgonyCam.gameObject);
        PrestigeCamera = VirtualCamera("PrestigeCamera", cameras.transform, 0);

        GameObject director = Obj("ArriveCameraDirector");
        ArriveDirector = Add<PlayableDirector>(director);

        // The arrival fly-in (its Init has no caller; it starts switched off).
        GameObject arrive = Obj("ArriveCamera");
        ArriveCamera arriveCamera = Add<ArriveCamera>(arrive);
        // Base, arm and camera form the same chain as the rig, its main camera and that camera's
        // component, which are what TargetBase, TargetArm and TargetCamera point to.
        arriveCamera.itsBase = Obj("Base", arrive.transform).transform;
        arriveCamera.itsArm = Obj("Arm", arriveCamera.itsBase).transform;
        arriveCamera.itsCamera = Add<Camera>(Obj("Camera", arriveCamera.itsArm).gameObject);
        arriveCamera.itsObserver = Add<SgtObserver>(arriveCamera.itsCamera.gameObject);
        arriveCamera.TargetBase = rig.transform;
        arriveCamera.TargetArm = cam.transform;
        arriveCamera.TargetCamera = MainCamera;
        arriveCamera.AnimationTime = 3f;
        // The fly-in's canvas is a child of the ArriveCamera object, so it is switched on and off
        // with it.
        RectTransform arriveCanvas = Ui("ArriveCanvas", arrive.transform, 0f, 0f, 1080f, 1920f);
        arriveCamera.tmpCanvas = Add<Canvas>(arriveCanvas.gameObject);
        arriveCamera.DelayTime = 0.5f;

        // The prestige cut-scene's dock: the player's ship model flies from start to end.
        GameObject dock = Obj("PrestigeDock", null, new Vector3(0f, 0f, 5000f));
        // The dock sits 5000 units out along z, away from the origin the ships orbit. ShipStart
        // and the ship both start at local z −100 and ShipEnd is at 0, so the docking run covers
        // 100 units.
        PrestigeShipStart = Obj("ShipStart", dock.transform, new Vector3(0f, 0f, -100f)).transform;
        PrestigeShipEnd = Obj("ShipEnd", dock.transform, Vector3.zero).transform;
        PrestigeShip = Obj("DockingShip", dock.transform, new Vector3(0f, 0f, -100f)).transform;

        PlayerDeathModel = Obj("PlayerDeathModel");
        // The death model carries ExplosionOnDisable with the player explosion prefab. It is
        // switched off only after Explosions has been set.
        ExplosionOnDisable blast = Add<ExplosionOnDisable>(PlayerDeathModel);
        blast.Explosions = new Transform[] { Prefabs.ExplosionPlayer.transform };
        PlayerDeathModel.SetActive(false);

        // The level-2 boss minefield of the mines lesson, at the origin the ships orbit.
        GameObject mineField = Obj("MineField");
        Mines = Add<MineField>(mineField);
        Mines.MinePrefab = Prefabs.Mine.transform;
        // Twelve mines, placed between radius 30 and radius 90 around the field's position.
        Mines.Count = 12;
        Mines.MinRadius = 30f;
        Mines.MaxRadius = 90f;

        // Wrecks and debris are baked into the scene and switched on where ships die.
        GameObject debris = Obj("BakedDebris");
        DebrisManager = Add<BakedDebrisManager>(debris);
        // Twelve wrecks named Wreck0 to Wreck11, each with a BakerEnabler, a Rigidbody and a
        // SphereCollider of radius 2. The same parent then gets 24 debris pieces with radius 0.5.
        for (int i = 0; i < 12; i++)
        {
            GameObject wreckObject = Obj("Wreck" + i, debris.transform);
            Wreck wreck = Add<Wreck>(wreckObject);
            wreck.ExplosionsPrefab = Prefabs.ExplosionWreck.transform;
            wreck.TrackingForce = 2f;
            Add<BakerEnabler>(wreckObject);
            Add<Rigidbody>(wreckObject);
            Add<SphereCollider>(wreckObject).radius = 2f;
        }
        for (int i = 0; i < 24; i++)
        {
            GameObject piece = Obj("Debris" + i, debris.transform);
            // Layer 2 is Unity's built-in Ignore Raycast layer.
            piece.layer = 2;
            Add<Debris>(piece);
            Add<BakerEnabler>(piece);
            Add<Rigidbody>(piece);
            Add<SphereCollider>(piece).radius = 0.5f;
        }
    }

    /// <summary>
    /// Makes one background object with the given tag. Far objects also go on the "BackPrerender"
    /// layer. Its "Model" child gets a placement range of x −200..200, y −100..−50, z 400..600 and
    /// a y rotation up to 360, the same for every object. Each object is registered with Assets, so
    /// this must be called before Assets.Load.
    /// </summary>
    static void BackPlane(string name, string tag, bool far)
    {
        GameObject go = Obj(name);
        go.tag = tag;
        if (far)
        {
            go.layer = LayerMask.NameToLayer("BackPrerender");
        }
        BackgroundObjectPosition place = Add<BackgroundObjectPosition>(Obj("Model", go.transform));
        place.min_pos = new Vector3(-200f, -100f, 400f);
        place.max_pos = new Vector3(200f, -50f, 600f);
        place.max_rot = new Vector3(0f, 360f, 0f);
        Assets.Register(go);
    }

    /// <summary>
    /// An empty object with a PositionTracker of the given type. The transform is returned so
    /// callers can aim cameras at it.
    /// </summary>
    static Transform Tracker(string name, PositionTracker.PositionType type)
    {
        GameObject go = Obj(name);
        Add<PositionTracker>(go).Type = type;
        return go.transform;
    }

    /// <summary>
    /// Adds the virtual camera under parent. The brain on the main camera prefers the higher
    /// Priority among live cameras.
    /// </summary>
    static CinemachineVirtualCamera VirtualCamera(string name, Transform parent, int priority)
    {
        GameObject go = Obj(name, parent);
        CinemachineVirtualCamera vcam = Add<CinemachineVirtualCamera>(go);
        vcam.Priority = priority;
        return vcam;
    }

    // ------------------------------------------------------------------ services

    static void BuildServices()
    {
        GameObject events = Obj("EventSystem");
        // Unity UI needs an EventSystem in the scene before any of the buttons GameUi builds can
        // receive clicks.
        Add<EventSystem>(events);

        GameObject audio = Obj("Audio");
        AudioManager audioManager = Add<AudioManager>(audio);
        audioManager.AudioSourcePrefab = Prefabs.AudioSource.transform;
        audioManager.TimeToSnapshotTransit = 0.5f;
        // The GUIAudioManager is added and filled by Assets.Apply in one step, which relies on the
        // load in Build having happened.
        Assets.Apply(Add<GUIAudioManager>(audio));
        Add<SoundManager>(audio);

        GameObject services = Obj("Services");
        ads_manager ads = Add<ads_manager>(services);
        ads.PlacementID = "rewardedVideo";
        ads.gameId = "0";
        ads.enableTestMode = true;
        IAP_Manager iap = Add<IAP_Manager>(services);
        // Assets.Get runs after Assets.Load, so the starter kit is looked up among the loaded
        // assets. It is the only item in ItemsToSell.
        iap.ItemsToSell = new StoreItemDesc[] { Assets.Get<StoreItemDesc>("Store_StarterKit") };
        // The billing plug-in's settings list the products on sale: the store's real-money items.
        foreach (StoreItemDesc item in iap.ItemsToSell)
        {
            // Each item in the list is added once, so with one item the client gets one product.
            AndroidInAppPurchaseManager.Client.AddProduct(item.PurchaseID);
        }
        PauseTool pause = Add<PauseTool>(services);
        // Four hit pauses, from 0.02 for a main hit up to 0.05 for a critical hit or an explosion,
        // with 0.03 for a skill hit. PausesOn switches them all on.
        pause.MainHitDelay = 0.02f;
        pause.CriticalHitDelay = 0.05f;
        pause.ExplosionDelay = 0.05f;
        pause.SkillHitDelay = 0.03f;
        pause.PausesOn = true;
        Add<Statistics>(services);
        Add<UnityAnalitycsInit>(services);
        Add<AppsFlyerIniter>(services);
        Add<AppsFlyerEngine>(services);
        // MaxShipDistance recalculates with a delay of 1.
        Add<MaxShipDistance>(services).RecalcDelay = 1f;

        GameObject effects = Obj("Effects");
        ExplosionsManager explosions = Add<ExplosionsManager>(effects);
        // ToArray copies the list, so prefabs added to Prefabs.Explosions after this line never
        // reach the manager. The draw-call budget is 100.
        explosions.Effects = Prefabs.Explosions.ToArray();
        explosions.DrawCallsBudget = 100;
        TrailManager trails = Add<TrailManager>(effects);
        trails.WorkCamera = MainCamera;
        // The trail buffer holds 256 entries. WorkCamera is the MainCamera that BuildWorld has
        // already set.
        trails.BufferSize = 256;
        ProjectilesManagersHolder projectiles = Add<ProjectilesManagersHolder>(effects);
        projectiles.WorkCamera = MainCamera;
        // Two separate ProjectilesManager objects with identical settings, since each Streaks call
        // creates a new one.
        projectiles.Managers = new ProjectilesManager[] { Streaks(), Streaks() };
        CameraShakerEx shaker = Add<CameraShakerEx>(effects);
        // The magnitudes double from one level to the next: 0.5, 1, 2, 4. Roughness and fade times
        // are the same for all four.
        shaker.ForsageShakeParams = Shake(0.5f);
        shaker.SmallShakeParams = Shake(1f);
        shaker.MediumShakeParams = Shake(2f);
        shaker.LargeShakeParams = Shake(4f);

        GameObject graphics = Obj("GraphicsLevelManager");
        graphicsManager = Add<GraphicsLevelManager>(graphics);
        // The graphics manager gets one asteroid belt, one nebula starfield, and the
        // combined-debris and cloud objects, all as empty children of its own object. It also gets
        // the wreck manager from BuildWorld.
        graphicsManager.belts = new GameObject[] { Obj("AsteroidBelt", graphics.transform) };
        graphicsManager.nebulas = new SgtNebulaStarfield[] { Add<SgtNebulaStarfield>(Obj("Nebula", graphics.transform)) };
        graphicsManager.DebrisCombinedMesh = Obj("DebrisCombinedMesh", graphics.transform);
        graphicsManager.EarthClouds = Obj("EarthClouds", graphics.transform);
        graphicsManager.DebrisManager = DebrisManager;
        // Apply runs after the fields above are set, so any of those fields that Apply also fills
        // takes Apply's value.
        Assets.Apply(graphicsManager);

        GameObject save = Obj("SaveLoader");
        SaveLoader saveLoader = Add<SaveLoader>(save);
        // The SaveLoader is the last service. It is filled by Apply with nothing set by hand.
        Assets.Apply(saveLoader);
    }

    /// <summary>
    /// Builds one shake setting. Callers vary only the magnitude; roughness is 4, fade-in 0.1 and
    /// fade-out 0.5 for all.
    /// </summary>
    static ShakeParams Shake(float magnitude)
    {
        ShakeParams shake = new ShakeParams();
        shake.Magnitude = magnitude;
        shake.Roughness = 4f;
        shake.FadeIn = 0.1f;
        shake.FadeOut = 0.5f;
        return shake;
    }

    /// <summary>
    /// Reads MainCamera at call time. A call before BuildWorld would leave WorkCamera null.
    /// </summary>
    static ProjectilesManager Streaks()
    {
        ProjectilesManager streaks = new ProjectilesManager();
        streaks.StartCachedSize = 32;
        streaks.Lenght = 4f;
        streaks.Width = 1f;
        streaks.WorkCamera = MainCamera;
        return streaks;
    }

    // ------------------------------------------------------------------ engine support

    /// <summary>
    /// Made last, after WelcomeScreen and the tutorial: its Start spawns the player and runs the
    /// game's load at once, whose events those scripts must already hear.
    /// </summary>
    static void BuildEngineSupport()
    {
        // One object carries the support component, with its music source as a child.
        GameObject esc = Obj("EngineSupportClass");
        EngineSupportClass support = Add<EngineSupportClass>(esc);
        // Apply runs first, so the assignments below overwrite any of the same fields that Apply
        // fills.
        Assets.Apply(support);
        support.PlayerPrefab = Prefabs.PlayerShip.transform;
        // Enemies go in the order fighter, commander, repair, jumper, and bosses in the order
        // small, wave, torpedo. Prefabs.Get looks each up by name.
        support.EnemyPrefab = new Transform[]
        {
            Prefabs.Get("Ship_Enemy_Fighter"),
            Prefabs.Get("Ship_Enemy_Commander"),
            Prefabs.Get("Ship_Enemy_Repair"),
            Prefabs.Get("Ship_Enemy_Jumper")
        };
        support.BossPrefab = new Transform[]
        {
            Prefabs.Get("Boss_Small"),
            Prefabs.Get("Boss_Wave"),
            Prefabs.Get("Boss_Torpedo")
        };
        // GameUi.Tutorial exists only after GameUi.Build, so this line depends on this method
        // running after the UI.
        support.tutorial_engine = GameUi.Tutorial;
        support.graphics_manager = graphicsManager;
        support.ArriveCameraDirector = ArriveDirector;
        support.WarpOutCamera = WarpOutCamera;
        support.CameraBrain = Brain;
        // An empty sound descriptor.
        support.MinionsJumpSFX = new AudioSampleDescriptor();
        // The music: a placeholder track, looped, that the engine starts as the scene wakes.
        GameObject music = Obj("Music", esc.transform);
        support.Music = Add<AudioSource>(music);
        // The AudioSource on the "Music" child gets a new clip named "Music_Track" with a length
        // of 120, set to loop.
        support.Music.clip = new AudioClip();
        support.Music.clip.name = "Music_Track";
        support.Music.clip.length = 120f;
        support.Music.loop = true;
    }
}
