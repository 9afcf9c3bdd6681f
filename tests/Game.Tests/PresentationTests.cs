// Presentation in the host's scenes (flight, camera, hit numbers, blasts, level scenery, graphics
// level) and the developer tools (test scene, debug panel, test-lab loop).
using System.Collections.Generic;
using System.Linq;
using GameLogicEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using Xunit;

public class PresentationTests : GameTest
{
    /// <summary>The enemies in battle, their ships on the field.</summary>
    static IEnumerable<ShipRoot> FightingEnemies()
    {
        // Only living enemies whose root is active in the scene and in the Battle state count;
        // enemies that are arriving or dying are left out.
        return Engine.Instance.world.GetCurrentLevel().Enemies
            .Where(e => e.isAlive() && e.Root != null && e.Root.gameObject.activeInHierarchy && e.Root.CurrentState == ShipRoot.ShipStates.Battle)
            .Select(e => e.Root);
    }

    [Fact]
    public void ShipFliesOnWithTheCameraAndEnemiesCircleItWithinTheirTurretsReach()
    {
        StartGame();
        PlayerActor player = Engine.Instance.Player;
        Transform ship = player.Root.transform, rig = GameHost.Find("CameraRig").transform;
        Dictionary<ShipRoot, float> arrived = new Dictionary<ShipRoot, float>();
        List<float> distances = new List<float>();
        float orbit = 0f, reach = 0f;
        // The loop steps the game one host frame at a time for 30 s of game time.
        for (float t = 0f; t < 30f; t += GameHost.Step)
        {
            GameHost.Frame();
            List<ShipRoot> fighting = FightingEnemies().ToList();
            // Enemies that stopped fighting are dropped, so one that comes back starts its 3 s
            // wait again.
            foreach (ShipRoot gone in arrived.Keys.Except(fighting).ToList())
            {
                arrived.Remove(gone);
            }
            foreach (ShipRoot enemy in fighting)
            {
                if (!arrived.ContainsKey(enemy))
                {
                    arrived[enemy] = Time.time;
                }
                else if (Time.time - arrived[enemy] > 3f)
                {
                    // Settled in its orbit round the moving ship, its turret reaches the player.
                    Assert.True(enemy.action_controllers.RoleCanAttack(player), enemy.name + " out of reach");
                    distances.Add(Vector3.Distance(enemy.transform.position, ship.position));
                    // Orbit and reach keep the values of the last enemy sampled; the checks after
                    // the loop compare against them.
                    orbit = enemy.MovingController.GetMovingSetup().OrbitRadiusMax;
                    reach = enemy.GetComponentInChildren<Forge3D.F3DFXController>().FireMaxDistance;
                }
            }
        }
        // Requiring more than 50 samples ensures that settled enemies were actually observed.
        Assert.True(distances.Count > 50);
        Assert.True(distances.Average() < orbit, "enemies keep " + distances.Average() + " away");
        // The ship must have travelled farther from the origin than a turret reaches, so the
        // enemies can only have kept up by following it.
        Assert.True(ship.position.magnitude > reach, "the ship stayed near its start");
        Assert.True(player.GetHpPercent() < 1f);
        Assert.True(Vector3.Distance(rig.position, ship.position) < 1f);
    }

    [Fact]
    public void CritVolleyShotsShowTheirNumbersInTheCritColour()
    {
        // A weapon firing two-shot volleys (each shot a copy of the attack) and a sure crit.
        StartFromSave(save =>
        {
            InventoryItemSaveDesc weapon = save.inventory.First(item => item.State == InventoryItem.States.Active && item.Type == InventoryItem.ItemTypes.Weapon);
            weapon.ItemDescID = "Weapon_Hammer";
            ItemBonusDesc sure = GameConfig.Instance.InventoryItemsConfig.Bonuses.First(b => b.Type == ItemBonus.BonusTarget.CriticalHitRate);
            // A 100 % crit-rate bonus on the weapon makes every hit a critical hit.
            weapon.Bonuses.Add(new ItemBonus(sure, 100).ToSaveDesc());
        });
        // The crit colour is read from an enemy prefab's damage applier, since the numbers are on
        // hits against enemies.
        Color crit = Prefabs.Get("Ship_Enemy_Fighter").GetComponent<DamageApplyer>().CritDamage;
        Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<DamageText>()
            .Any(text => text.GetComponent<TextMeshProUGUI>().color.Equals(crit)), 20f));
    }

    [Fact]
    public void MinionBlastsGoBackToTheirPool()
    {
        StartGame();
        Assert.True(RunUntil(() => Engine.Instance.world.GetCurrentLevel().Progress > 12, 90f));
        GameHost.Frame();
        Transform effects = ExplosionsManager.Instance.transform;
        // Small blasts are counted by clone name among the manager's children; if blasts went back
        // to their pool, only a few exist even after a dozen kills.
        int blasts = Enumerable.Range(0, effects.childCount).Count(i => effects.GetChild(i).name == "Explosion_Small(Clone)");
        Assert.InRange(blasts, 1, 3);
        Assert.InRange(ExplosionsManager.Instance.UsedDrawCalls, 0, 3);
    }

    [Fact]
    public void LevelChangeShowsTheNewLevelsNameAndRenewsTheStarfield()
    {
        StartGame();
        Engine engine = Engine.Instance;
        TextMeshProUGUI name = GameHost.Find("LevelNameIndicator").GetComponent<TextMeshProUGUI>();
        Image starfield = GameHost.Find("Background1").GetComponent<Image>();
        string first = BackgroundsConfig.Instance.GetLevelConfig(0).Name;
        Assert.Equal(first, name.text);
        // The displayed name must be resolved text, not the raw localisation key.
        Assert.DoesNotContain("LEVEL_NAME", first);
        Sprite firstSky = starfield.sprite;

        PlayToLevel(1);
        Assert.True(RunUntil(() => name.text != first, 10f));
        Assert.Equal(1, engine.world.CurrentLevel);
        Assert.Equal((string)BackgroundsConfig.Instance.GetLevelConfig(1).Name, name.text);
        Assert.NotSame(firstSky, starfield.sprite);
    }

    [Fact]
    public void FpsCounterSwitchedOnShowsTheFrameRate()
    {
        StartGame();
        // The test searches the canvas's direct children, active or not, because the counter
        // starts switched off.
        GameObject counter = Enumerable.Range(0, GameUi.Canvas.childCount).Select(i => GameUi.Canvas.GetChild(i).gameObject).First(go => go.name == "FPSCounter");
        Assert.False(counter.activeSelf);

        // A developer switches it on, as in the editor.
        counter.SetActive(true);
        // The wait is just over a second, so the counter finishes a full sample before its text is
        // read.
        GameHost.Run(1.1f);
        Assert.Equal("FPS: 30", Text("FPSCounter"));
    }

    [Fact]
    public void TestSceneSpawnsShotsAndDrawsEveryStreakFromSlotZero()
    {
        GameHost.Start(DataFolder, GameHost.TestSceneIndex);
        ProjectilesManager streaks = TestProjectileManager.Instance.manager;
        // Private reads the manager's private fields, because the test inspects its slots and its
        // shared line directly.
        List<ProjectileItem> slots = Private<List<ProjectileItem>>(streaks, "Items");
        VectorLine line = Private<VectorLine>(streaks, "Line");
        Transform donor = UnityEngine.Object.FindObjectOfType<test_particles_optimization>().Donor.transform;

        Assert.True(RunUntil(() => slots[0].isEnabled, 10f));
        GameHost.Frame();
        Assert.True(UnityEngine.Object.FindObjectsOfType<TestProjectileManagerHandler>().Length > 5);
        // All streaks are drawn from slot zero up to beyond the second point of the shared line.
        Assert.Equal(0, line.drawStart);
        Assert.True(line.drawEnd > 1);
        Assert.NotEqual(Vector3.zero, donor.position);
    }

    [Fact]
    public void StreaksAndTrailsScaleTheirWidthsByAUnitTenUnitsInFrontOfTheCamera()
    {
        StartGame();
        // The width modifiers start at zero; the test waits until a manager has computed its
        // value.
        Assert.True(RunUntil(() => ProjectilesManagersHolder.Instance.Managers.Any(m => Private<float>(m, "WidthModifier") > 0f), 10f));
        // The camera looks down on the ship from far off the origin.
        Transform camera = Camera.main.transform;
        Vector3 ahead = camera.position + camera.forward * 10f;
        // This measures in pixels one world unit to the right of a point 10 units ahead of the
        // camera. If that is 50 px, streak widths are expected to be 1000 and trail widths 500,
        // each within 0.5.
        float unit = (Camera.main.WorldToScreenPoint(ahead + camera.right) - Camera.main.WorldToScreenPoint(ahead)).magnitude;
        float streaks = ProjectilesManagersHolder.Instance.Managers.Max(m => Private<float>(m, "WidthModifier"));
        Assert.Equal(unit * 20f, streaks, unit * 0.01f);
        Assert.Equal(unit * 10f, Private<float>(TrailManager.Instance, "WidthModifier"), unit * 0.01f);
    }

    [Fact]
    public void DebugPanelPausesListsSceneObjectsAsTogglesAndShowsTheAdResult()
    {
        StartFromSave();
        Assert.Contains("DebugButton", GameHost.Command("click DebugButton"));
        GameHost.Command("click PauseButton");
        Assert.Equal(0f, Time.timeScale);
        DebugBackgroundToggle[] rows = UnityEngine.Object.FindObjectsOfType<DebugBackgroundToggle>();
        // The root row has no indent, and the Ships row one level down is indented by 30.
        Assert.Contains(rows, row => row.name.text == "__ROOT__" && row.offset.preferredWidth == 0f);
        DebugBackgroundToggle ships = rows.Single(row => row.name.text == "Ships");
        Assert.Equal(30f, ships.offset.preferredWidth);
        Vector2 point = GameHost.ScreenPoint(ships.toggle.gameObject);
        // The toggle's point is checked to be on screen, so the tap cannot miss it.
        Assert.InRange(point.x, 0f, Screen.width);
        Assert.InRange(point.y, 0f, Screen.height);

        // The first tap hides the ships, and the screen dump lists none of them; the second tap
        // brings them back.
        Assert.Contains("Toggle", GameHost.Tap(point, 0f));
        Assert.DoesNotContain("ship ", GameHost.Screen());
        GameHost.Tap(point, 0f);
        Assert.Contains("Ship_Player", GameHost.Screen());
        GameHost.Command("click PauseButton");
        Assert.Equal(1f, Time.timeScale);
        // Unpausing removes the debug rows.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DebugBackgroundToggle>());

        GameHost.Command("click AdsTestButton");
        Assert.Equal("Finished", GameHost.Find("AdsTestButton/Result").GetComponent<Text>().text);

        List<string> errors = new List<string>();
        // Errors and exceptions logged during 10 s of play after the panel is closed make the test
        // fail.
        Application.logMessageReceived += (message, trace, type) =>
        {
            if (type == LogType.Exception || type == LogType.Error)
            {
                errors.Add(message);
            }
        };
        GameHost.Run(10f);
        Assert.Empty(errors);
        Assert.True(RunUntil(() => FightingEnemies().Any(), 10f));
    }

    [Fact]
    public void TestLabScenarioDismissesTheTutorialAndTellsTheHarnessOnce()
    {
        List<string> results = new List<string>();
        Application.logMessageReceived += (message, trace, type) =>
        {
            if (message.StartsWith("Test Lab result"))
            {
                results.Add(message);
            }
        };
        WithSetting("GAME_TESTLAB_SCENARIO", "1", () =>
        {
            StartGame();
            // The scenario ends by requesting quit, within 200 s of game time.
            Assert.True(RunUntil(() => Application.isQuitRequested, 200f));
        });
        // The scenario must have run for at least 180 s of real time.
        Assert.True(Time.realtimeSinceStartup >= 180f);
        Assert.Equal("no prompt", GameHost.AnswerPrompt());
        // Thirty more frames show that the result line is not logged a second time.
        for (int i = 0; i < 30; i++)
        {
            GameHost.Frame();
        }
        Assert.Single(results);
    }
}
