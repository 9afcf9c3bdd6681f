// The tutorial lessons, reminders and hints, and the services around the game: local notifications,
// language, update check, back key and exit, sounds, graphics level and analytics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameLogicEngine;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts games new or from an edited save, runs the host clock, and checks which lesson objects
/// have gone inactive, what the interface shows and what was logged. A lesson counts as done when
/// its GameObject is inactive, which Done and the collecting loop both rely on. StartOnLevel builds
/// a save at a chosen world level with a matching count of levels run, and hands StartFromSave the
/// lesson types to leave open. The services are driven through settings given as environment
/// variables and observed through the log that Listen fills from Unity's log messages.
/// </summary>
public class TutorialAndServicesTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts with its own empty log.
    /// </summary>
    readonly List<string> log = new List<string>();

    void Listen()
    {
        // Only the message text is kept, and each call adds one more handler.
        Application.logMessageReceived += (text, trace, type) => log.Add(text);
    }

    static TutorialStepBase Step<T>() where T : TutorialStepBase
    {
        // First throws when no lesson of type T is in the list.
        return TutorialSteps().First(s => s is T);
    }

    /// <summary>A new game, started again as a player past the other lessons on that level.</summary>
    void StartOnLevel(int level, params Type[] notDone)
    {
        StartFromSave(s =>
        {
            // World level and levels run are both set to the level, so the save matches a player
            // who has played that far.
            s.WorldLevel = level;
            s.TotalStats.Add(ActorStatistics.Items.LevelsRun, level);
        }, notDone);
    }

    static bool Done<T>() where T : TutorialStepBase
    {
        return !Step<T>().gameObject.activeSelf;
    }

    // ------------------------------------------------------------------ tutorial

    [Fact]
    public void FirstLessonsRunAsTheirTriggersFireAndStayDoneAfterRestart()
    {
        StartGame();
        List<TutorialStepBase> steps = TutorialSteps();
        List<int> done = new List<int>();
        // Runs at most 80 one-second stretches, answering any prompt first, until seven lessons
        // are done. Newly inactive steps are appended, so the list records the order in which they
        // ended.
        for (int i = 0; i < 80 && done.Count < 7; i++)
        {
            GameHost.AnswerPrompt();
            GameHost.Run(1f);
            done.AddRange(steps.Where(s => !s.gameObject.activeSelf && !done.Contains(s.StepNum)).Select(s => s.StepNum));
        }
        // Steering (2, after its delay), the two skills (4, 5), the progress bar (6), the boss (7).
        Assert.Equal(new[] { 1, 3, 2, 4, 5, 6, 7 }, done);
        // The boss lesson leaves the player on world level 1 with the second skill slot open.
        Assert.Equal(1, Engine.Instance.world.CurrentLevel);
        Assert.True(Shown("ControlPanel/SkillButton0") && Shown("ControlPanel/SkillButton1") && Shown("LevelProgress/ProgressBar"));
        Assert.NotEqual(AbilitySlot.AbilityStates.Closed, Engine.Instance.Player.Abilities[1].CurrentState);

        // The level change is saved once the screen has faded out.
        Assert.True(RunUntil(() => PlayerPrefs.HasKey(SaveKey), 20f));
        Restart();
        // After Restart every lesson done before stays inactive and the controls stay shown.
        Assert.All(TutorialSteps().Where(s => done.Contains(s.StepNum)), s => Assert.False(s.gameObject.activeSelf));
        Assert.True(Shown("ControlPanel/SkillButton0") && Shown("ControlPanel/SkillButton1") && Shown("LevelProgress/ProgressBar"));
    }

    [Fact]
    public void LevelZeroLessonsMissingFromASaveOfALaterLevelEndAndGiveBackTheControls()
    {
        // A level 1 save in which only lessons 1 to 3 are done; one second of play must end
        // lessons 4, 5 and 6 and bring the controls back.
        StartFromSave(s =>
        {
            s.WorldLevel = 1;
            s.TutorialStepsDone = new List<int> { 1, 2, 3 };
        });
        GameHost.Run(1f);

        Assert.All(TutorialSteps().Where(s => s is TutorialStep4 || s is TutorialStep5 || s is TutorialStep6), s => Assert.False(s.gameObject.activeSelf));
        Assert.True(Shown("ControlPanel/SkillButton0") && Shown("ControlPanel/SkillButton1") && Shown("LevelProgress/ProgressBar"));
        Assert.NotEqual(AbilitySlot.AbilityStates.Closed, Engine.Instance.Player.Abilities[0].CurrentState);
    }

    [Fact]
    public void LevelTwoLessonsUpgradeTheShieldAndClearTheMinefieldAndTheReminderCallsTheBoss()
    {
        StartOnLevel(2, typeof(TutorialStepShield1), typeof(TutorialStepShield2), typeof(TutorialStepShield3),
            typeof(TutorialMines1), typeof(TutorialMines2), typeof(TutorialMines3), typeof(TutorialStepLevelComplete));
        Engine.Instance.Player.Money.Add(500);
        // The armor level read here must have risen by the time level 3 is reached.
        ulong armor = Engine.Instance.Player.PlayerInventory.Armor.Level;
        // The level fills up while the shield lesson's second prompt waits: the reminder waits too.
        Assert.True(PlayUntil(() => Shown("Shield1Info"), 20f));
        GameHost.AnswerPrompt();
        Engine.Instance.world.GetCurrentLevel().SetProgress(20);

        // Nobody but the call-the-boss reminder calls the boss here.
        PlayUntil(() => Engine.Instance.world.CurrentLevel == 3, 120f);
        Assert.Equal(3, Engine.Instance.world.CurrentLevel);
        Assert.True(Engine.Instance.Player.PlayerInventory.Armor.Level > armor);
        Assert.True(Done<TutorialStepShield3>() && Done<TutorialMines3>() && Done<TutorialStepLevelComplete>());
        // No spawned mine may remain active once the minefield lesson is over.
        Assert.DoesNotContain(Mine.SpawnedMines, m => m.isActiveAndEnabled);
    }

    [Fact]
    public void SalvagingAndTargetingLessonsMissedUntilLevelThreeStillShowAndEnd()
    {
        StartOnLevel(3, typeof(TutorialStepSalvaging), typeof(TutorialStepTargeting));
        PlayUntil(() => Done<TutorialStepSalvaging>() && Done<TutorialStepTargeting>(), 40f);
        Assert.True(Done<TutorialStepSalvaging>() && Done<TutorialStepTargeting>());
    }

    [Fact]
    public void SkillLessonPutsTheUnlockedSkillInItsSlotAndOpensTheStore()
    {
        StartOnLevel(1, typeof(TutorialStepSkill), typeof(TutorialStepSkill2));
        // The first level-up entry whose prize is an ability is activated directly, and its skill
        // must land in the third slot.
        LevelUpData prize = Assets.Get<PlayerLevelUpConfig>("LevelUps").Data.First(d => d.reward.type == LevelUpReward.PrizeType.Ability);
        SkillManager.Instance.ActivateSkill(prize.reward.prize);
        PlayUntil(() => Done<TutorialStepSkill2>(), 8f);
        Assert.Equal(prize.reward.prize, Engine.Instance.Player.Abilities[2].WorkAbility.value.ID);
        Assert.True(Shown("ControlPanel/SkillButton2") && GameHost.Find("StoreButton").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void InventoryItemLessonActivatesTheNewGenerator()
    {
        StartOnLevel(2, typeof(TutorialStepInventoryItem1), typeof(TutorialStepInventoryItem2));
        InventoryItem item = Engine.Instance.Player.PlayerInventory.AddItem(Assets.Get<InventoryItemConfig>("Generator_Germes"), 1);
        PlayUntil(() => Done<TutorialStepInventoryItem2>(), 12f);
        // Same checks that the very item added became the inventory's Ability.
        Assert.Same(item, Engine.Instance.Player.PlayerInventory.Ability);
    }

    [Fact]
    public void InventoryItemLessonWithNoUnopenedGeneratorEndsAndTheInventoryCloses()
    {
        StartOnLevel(2, typeof(TutorialStepInventoryItem1), typeof(TutorialStepInventoryItem2));
        // The only generator is already Discovered, yet the lesson must still end and the close
        // button must still close the inventory.
        Engine.Instance.Player.PlayerInventory.AddItem(Assets.Get<InventoryItemConfig>("Generator_Germes"), 1).SetState(InventoryItem.States.Discovered);
        PlayUntil(() => Done<TutorialStepInventoryItem2>(), 12f);
        Assert.True(Done<TutorialStepInventoryItem2>());
        GameHost.Command("click InventoryPanel/CloseButton");
        GameHost.Run(1f);
        Assert.False(Shown("InventoryPanel/CloseButton"));
    }

    [Fact]
    public void InventoryItemLessonComingPastLevelFiveGivesTheCloseButtonBack()
    {
        // From level 6 both lessons must end and the tutorial layer must go off before the close
        // button is tried.
        StartOnLevel(6, typeof(TutorialStepInventoryItem1), typeof(TutorialStepInventoryItem2));
        Engine.Instance.Player.PlayerInventory.AddItem(Assets.Get<InventoryItemConfig>("Generator_Germes"), 1);
        PlayUntil(() => Done<TutorialStepInventoryItem1>() && Done<TutorialStepInventoryItem2>() && !TutorialUILayer.UILayerIsOn, 20f);
        GameHost.Command("click InventoryPanel/CloseButton");
        GameHost.Run(1f);
        Assert.False(Shown("InventoryPanel/CloseButton"));
    }

    [Fact]
    public void RaidLessonsStartTheRaidOnLevelTwentyOneThenShowTheRaidStore()
    {
        StartOnLevel(21, typeof(TutorialStepRaid1), typeof(TutorialStepRaid2));
        PlayUntil(() => Done<TutorialStepRaid1>(), 15f);
        // The start of the raid is counted as the first prestige; 10 tokens are added before
        // waiting for the second lesson, which must leave the raid store page shown.
        Assert.True(RunUntil(() => Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 1, 20f));

        Engine.Instance.Player.Tokens.Add(10);
        PlayUntil(() => Done<TutorialStepRaid2>(), 15f);
        Assert.True(Done<TutorialStepRaid2>() && Shown("RaidPanel/StorePage"));
    }

    [Fact]
    public void InventoryHintRetiresFromLevelSixWithoutTakingTheInventoryButton()
    {
        StartOnLevel(6);
        Engine.Instance.Player.Money.Add(10);
        GameHost.Run(0.5f);
        Assert.True(Shown("ButtonPanel/InventoryButton"));
        // At level 6 the inventory button is shown but its finger hint is not.
        Assert.False(Shown("InventoryButton/FingerInventory"));
    }

    [Fact]
    public void UpgradeRemindersGoneWithTheirHolderShowNoPrompt()
    {
        StartOnLevel(2);
        // With the reminders' holder destroyed, armor three levels above the weapon and 1000 money
        // must bring up no tutorial layer.
        UnityEngine.Object.Destroy(GameHost.Find("TutorialReminders"));
        GameHost.Run(2f);
        Inventory inventory = Engine.Instance.Player.PlayerInventory;
        inventory.Armor.Level = inventory.Weapon.Level + 3;
        Engine.Instance.Player.Money.Add(1000);
        GameHost.Run(1f);
        Assert.False(TutorialUILayer.UILayerIsOn);
    }

    // ------------------------------------------------------------------ services

    [Fact]
    public void RemindersAreScheduledOnceMoreThanTwoLevelsWereRun()
    {
        // Listen comes before StartGame so that start-up messages are logged.
        Listen();
        StartGame();
        GameHost.Run(2f);
        // A new game schedules no reminders; adding 3 levels run crosses the more-than-two
        // threshold, and exactly two reminders are then scheduled.
        Assert.DoesNotContain(log, l => l.Contains(" scheduled in "));

        Engine.Instance.Player.AddStats(ActorStatistics.Items.LevelsRun, 3);
        GameHost.Run(1.5f);
        List<string> scheduled = log.Where(l => l.Contains(" scheduled in ")).ToList();
        Assert.Equal(2, scheduled.Count);
        // 86400 s is one day, so the first reminder repeats daily.
        Assert.Contains("then every 86400 s", scheduled[0]);
        Assert.Contains("Your fleet is waiting for orders", scheduled[1]);

        // Gems from a push are credited in a new game too.
        double gems = Engine.Instance.Player.GetHardCurrency();
        EngineSupportClass.Instance.AddGemsFromPush(5);
        // Push gems are credited at once: 20 before makes 25 after.
        Assert.Equal(gems + 5, Engine.Instance.Player.GetHardCurrency());
    }

    [Fact]
    public void TextsComeInTheLanguageTheSystemLanguageMapsTo()
    {
        // The system language comes from GAME_LANGUAGE; Ukrainian must select the ru language
        // code, and three visible texts must appear in that language.
        WithSetting("GAME_LANGUAGE", "Ukrainian", () =>
        {
            StartGame();
            GameHost.Run(1f);
            Assert.Equal("ru", I2.Loc.LocalizationManager.CurrentLanguageCode);
            Assert.Equal("1 уровень", Text("PlayerLevelText"));
            Assert.Equal("Выберите направление", Text("TutorialPanel/Message"));
            Assert.Equal("Туманность Альфа", Text("LevelNameIndicator"));
        });
    }

    [Fact]
    public void ANewerVersionOnTheServerOffersTheUpdateWhichSavesAndOpensTheStore()
    {
        string remote = Path.Combine(DataFolder, "remote.json");
        // The server file carries one version per processor family, 4 and 5. App version 5 brings
        // up no window, while 3, set directly for the restart, does.
        File.WriteAllText(remote, "{\"version_arm7\": 4, \"version_x86\": 5}");
        WithSetting("GAME_REMOTE_SETTINGS", remote, () => WithSetting("GAME_APP_VERSION", "5", () =>
        {
            Listen();
            StartGame();
            GameHost.Run(1f);
            Assert.False(Shown("AppUpdateWindow"));

            Environment.SetEnvironmentVariable("GAME_APP_VERSION", "3");
            RestartFromSave();
            Listen();
            GameHost.Run(1f);
            Assert.True(Shown("AppUpdateWindow"));
            // The save key is deleted so that the update button alone must write it back before
            // the store link is opened.
            PlayerPrefs.DeleteKey(SaveKey);
            GameHost.Command("click UpdateButton");
            GameHost.Run(1f);
            Assert.True(PlayerPrefs.HasKey(SaveKey));
            Assert.Contains("OpenURL: market://details", log);
        }));
    }

    /// <summary>The back key as a device sends it: held for a few frames.</summary>
    static void PressBack()
    {
        Input.SetKey(KeyCode.Escape, true);
        // Escape is held for four host steps and then released, and one more frame lets the
        // release be seen.
        GameHost.Run(4 * GameHost.Step);
        Input.SetKey(KeyCode.Escape, false);
        GameHost.Frame();
    }

    [Fact]
    public void BackKeyClosesTheTopPanelThenOpensTheExitDialogWhichSavesAndQuits()
    {
        StartOnLevel(1);
        GameHost.Run(1f);
        GameHost.Command("click InventoryButton");
        InventoryPanel inventory = UnityEngine.Object.FindObjectOfType<InventoryPanel>();
        Assert.True(inventory.isOpend);

        // The first back press closes the open inventory without bringing up the exit dialog.
        PressBack();
        Assert.False(inventory.isOpend);
        Assert.False(Shown("ExitPanel"));

        // The save key is deleted first, so its return shows that opening the exit dialog saves;
        // quitting waits for the exit button.
        PlayerPrefs.DeleteKey(SaveKey);
        PressBack();
        Assert.True(Shown("ExitPanel"));
        Assert.True(PlayerPrefs.HasKey(SaveKey));
        Assert.False(Application.isQuitRequested);

        GameHost.Command("click ExitButton");
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void InterfaceSoundsPlayOnTheMixerGroupOfTheirChannel()
    {
        StartGame();
        GameHost.Run(1f);
        // The first lesson's panel plays its sound on the congratulations channel.
        AudioSource panelSound = SceneRoot.Instance.AudioSources.GetComponentsInChildren<AudioSource>()
            .Single(a => a.clip == GUIAudioManager.Instance.TutorialPanel.Clip);
        Assert.Same(AudioManager.Instance.GuiCongratulationsGroup, panelSound.outputAudioMixerGroup);

        // The steering lesson's highlight plays its sound on the common channel.
        GameHost.AnswerPrompt();
        GameHost.Run(1.5f);
        GameHost.AnswerPrompt();
        GameHost.Run(0.5f);
        AudioSource[] playing = SceneRoot.Instance.AudioSources.GetComponentsInChildren<AudioSource>();
        Assert.Contains(playing, a => a.clip == GUIAudioManager.Instance.TutorialCircle.Clip && a.outputAudioMixerGroup == AudioManager.Instance.GuiCommonGroup);
        // The two groups must differ, or the channel checks above could not tell them apart.
        Assert.NotSame(AudioManager.Instance.GuiCommonGroup, AudioManager.Instance.GuiCongratulationsGroup);
    }

    [Fact]
    public void AGraphicsDeviceOnTheListGetsItsPresetAndOthersTheDefault()
    {
        StartGame();
        GraphicsLevelManager graphics = UnityEngine.Object.FindObjectOfType<GraphicsLevelManager>();
        // The default preset keeps belts, nebulas and the debris mesh on; the listed device name
        // turns them and the clouds off and sets debris spawning to be ignored.
        Assert.True(graphics.belts[0].activeSelf && graphics.nebulas[0].enabled && graphics.DebrisCombinedMesh.activeSelf);

        WithSetting("GAME_DEVICE_NAME", "Low End GPU", Restart);
        graphics = UnityEngine.Object.FindObjectOfType<GraphicsLevelManager>();
        Assert.False(graphics.belts[0].activeSelf || graphics.nebulas[0].enabled || graphics.DebrisCombinedMesh.activeSelf || graphics.EarthClouds.activeSelf);
        Assert.True(graphics.DebrisManager.DebrisSpawnIgnore);
    }

    [Fact]
    public void StatisticsReachEveryWriterTheGameRegisters()
    {
        Listen();
        StartGame();
        GameHost.Run(1f);
        // The first lesson must be reported as a custom event; the test payment must appear both
        // as a transaction and as a purchase event carrying the order id.
        Assert.Contains(log, l => l.StartsWith("Analytics.CustomEvent: Tutorial {Step=1,"));

        StatEngine.Instance.RealPayment("order-1", 1.99m, "test_starter_kit_1", "USD");
        Assert.Contains(log, l => l.StartsWith("Analytics.Transaction: test_starter_kit_1"));
        Assert.Contains(log, l => l.StartsWith("AppsFlyer.trackRichEvent: af_purchase {af_content_id=order-1"));
    }
}
