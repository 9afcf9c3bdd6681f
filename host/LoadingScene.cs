// Scene 0, the loading screen that loads the game, and scene 2, the projectile and effect test
// scene of the developer tools.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>Scene 0: the loading screen. LoadingControll loads scene 1 in its Start.</summary>
public static class LoadingScene
{
    public static void Build()
    {
        BeginScene();

        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);

        RectTransform canvas = Ui("LoadingCanvas", null, 540f, 960f, 1080f, 1920f);
        Add<Canvas>(canvas.gameObject);
        Add<GraphicRaycaster>(canvas.gameObject);

        Image back = Image("Background", canvas, 0f, 0f, 1080f, 1920f);
        back.color = Color.black;
        Text("Title", canvas, 0f, 200f, 900f, 120f, "Loading...");

        // The bar fills as the loading runs (the load here takes one frame).
        RectTransform barRoot = Ui("LoadingBar", canvas, 0f, -600f, 800f, 40f);
        EnergyBar bar = Add<EnergyBar>(barRoot.gameObject);
        EnergyBarDesc fill = new EnergyBarDesc();
        fill.Bar = Image("Fill", barRoot, 0f, 0f, 800f, 40f);
        bar.Bars = new EnergyBarDesc[] { fill };

        // Starts black and fades in; the game scene has its own fade panel.
        Image fadeImage = Image("SceneFadePanel", canvas, 0f, 0f, 1080f, 1920f);
        fadeImage.color = Color.black;
        SceneFadePanel fade = Add<SceneFadePanel>(fadeImage.gameObject);
        fade.FadeSpeed = 2f;
        fade.CurrentState = SceneFadePanel.States.FadingIn;

        GameObject loader = Obj("LoadingControll");
        LoadingControll control = Add<LoadingControll>(loader);
        control.panel = fade;
        control.bar = bar;
        control.MinPause = 0f;
        control.LoadOnStart = true;

        EndScene();
    }
}

/// <summary>
/// Scene 2, the developer test scene: projectiles spawned by TestProjectilesSpawner and drawn by
/// TestProjectileManager, and test_particles_optimization spawning one effect in the chosen way.
/// </summary>
public static class TestScene
{
    public static void Build()
    {
        BeginScene();

        GameObject prefabs = Obj("Prefabs");
        prefabs.SetActive(false);

        GameObject cam = Obj("Main Camera", null, new Vector3(0f, 0f, -60f));
        cam.tag = "MainCamera";
        Add<Camera>(cam);

        GameObject managerObject = Obj("TestProjectileManager");
        TestProjectileManager manager = Add<TestProjectileManager>(managerObject);
        manager.manager.StartCachedSize = 8;
        manager.manager.Lenght = 3f;
        manager.manager.Width = 1f;
        manager.manager.WorkCamera = cam.GetComponent<Camera>();

        GameObject shot = Obj("TestProjectile", prefabs.transform);
        TestProjectileManagerHandler handler = Add<TestProjectileManagerHandler>(shot);
        handler.Speed = 6f;

        GameObject spawner = Obj("TestProjectilesSpawner");
        TestProjectilesSpawner spawn = Add<TestProjectilesSpawner>(spawner);
        spawn.Prefab = shot.transform;
        spawn.Delay = 0.5f;

        // One effect: a particle system with a burst and a sound chooser, as the explosions have.
        GameObject effect = Prefabs.Effect("TestEffect", prefabs.transform, true);

        GameObject explosions = Obj("ExplosionsManager");
        ExplosionsManager manager2 = Add<ExplosionsManager>(explosions);
        ExplosionEffect entry = new ExplosionEffect();
        entry.Prefab = effect.transform;
        entry.type = ExplosionEffect.Types.Emitting;
        entry.DrawCallCost = 1;
        manager2.Effects = new ExplosionEffect[] { entry };

        GameObject donor = Prefabs.Effect("Donor", null, false);
        GameObject tester = Obj("test_particles_optimization");
        test_particles_optimization test = Add<test_particles_optimization>(tester);
        test.Prefab = effect.transform;
        test.PrefabForEFM = effect.transform;
        test.Donor = donor.GetComponent<ParticleSystem>();
        test.Radius = 30f;
        test.Delay = 1f;
        test.state = test_particles_optimization.State.Jump;

        EndScene();
    }
}
