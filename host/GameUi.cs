// The UI of scene 1: the canvases "GameUICanvas" and "DynamicCanvas", the HUD, every panel and
// pop-up, the reward particles' arrive handlers and the tutorial with its steps.
using System.Collections.Generic;
using GameLogicEngine;
using ModelShark;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds the canvases. Later elements draw over earlier ones, so the HUD comes first, then the
/// panels and pop-ups, the tutorial layer and, on top, the fade panel. Panels whose Start hides
/// them (and keeps their instance) are built active; the others are built inactive.
/// </summary>
public static class GameUi
{
    /// <summary>
    /// The RectTransform of "GameUICanvas". Every HUD part, panel, pop-up and the tutorial layer is
    /// parented to it, so the order of its children decides what draws over what.
    /// </summary>
    public static RectTransform Canvas;
    /// <summary>
    /// Set in BuildTutorial and read by GameScene.BuildEngineSupport, which must therefore run
    /// after Build.
    /// </summary>
    public static TutorialEngine Tutorial;

    // HUD pieces the panels, tutorial and particles refer to
    static Canvas uiCanvas;
    /// <summary>
    /// Set only at the end of Build, in BuildDynamicCanvas. The line in Build that reads it comes
    /// after that call.
    /// </summary>
    static RectTransform dynamicCanvas;
    /// <summary>
    /// buttonPanel goes to the death screen and controlPanel to lesson four.
    /// </summary>
    static GameObject buttonPanel, controlPanel;
    static Button inventoryButton, skillManagerButton, raidPanelButton, storeButton, fleetPanelButton, achievementsButton;
    static GameObject inventoryButtonPlaceholder;
    static LevelProgress levelProgress;
    static GameObject levelProgressPanel, trainingLabel;
    /// <summary>
    /// Filled by BuildHud. Lessons four and five and the skill lesson take slots 0, 1 and 2 from
    /// it.
    /// </summary>
    static SkillButton[] skillButtons = new SkillButton[3];
    /// <summary>
    /// The images that cover skill buttons 1 and 2. They go to lesson five and the skill lesson.
    /// </summary>
    static GameObject skillButton1Placeholder, skillButton2Placeholder;
    static NotificationPanel notifications;
    /// <summary>
    /// Made in BuildHud and needed by BuildConsumables, which hands it to the null element row.
    /// BuildHud must therefore come before BuildInventory.
    /// </summary>
    static NullElementOverloadController overloadController;
    /// <summary>
    /// Every particle arrive handler the HUD adds. BuildDynamicCanvas copies it into
    /// UIParticleManager.
    /// </summary>
    static List<UIParticleArriveHandler> handlers = new List<UIParticleArriveHandler>();

    // panels
    static InventoryPanel inventory;
    /// <summary>
    /// These fields carry references from one builder to another: fleetSkillsTab from BuildFleet to
    /// BuildSkills, congratulations and shieldOffer from BuildPopups to BuildShop, and the details,
    /// tabs, lists and close buttons to BuildTutorial. The call order in Build keeps each writer
    /// ahead of its readers.
    /// </summary>
    static InventoryTabs weaponTab, shieldTab, generatorTab, consumablesTab;
    static InventoryItemList weaponList, shieldList, generatorList;
    static Button inventoryClose;
    static InventoryItemDetailPanel details;
    static SkillManager skillManager;
    static SkillManagerButton[] skillManagerButtons = new SkillManagerButton[7];
    static Button skillManagerClose;
    static GameObject fleetPanel;
    static Button skillsTab, officersTab, firstOfficer, officerUpgrade, fleetClose;
    static GameObject shopPanel;
    /// <summary>
    /// Created by BuildFleet with no list. BuildSkills gives it the skill manager panel.
    /// </summary>
    static InventoryTabs fleetSkillsTab;
    static CongratulationPanel congratulations;
    static ShieldRepairOffer shieldOffer;
    static RaidPanel raidPanel;
    static RaidInfoPanel raidInfo;
    static Button raidStartButton, raidStoreTab;
    /// <summary>
    /// The tutorial layer and main panel. Page reads tutorialPanel, so no page can be made before
    /// BuildTutorial sets it.
    /// </summary>
    static TutorialUILayer layer;
    static TutorialPanelMain tutorialPanel;

    public static void Build()
    {
        // Cleared first so that a second build does not hand UIParticleManager the handlers of the
        // first one as well.
        handlers.Clear();

        Canvas = Ui("GameUICanvas", null, 540f, 960f, 1080f, 1920f);
        uiCanvas = Add<Canvas>(Canvas.gameObject);
        // The GraphicRaycaster is what lets this canvas's buttons take taps. It is also stored in
        // GameScene.Root, which GameScene.Build creates before calling here.
        GraphicRaycaster raycaster = Add<GraphicRaycaster>(Canvas.gameObject);
        GameScene.Root.CanvasRaycaster = raycaster;
        // Its Canvases list is filled at the end of Build, once the dynamic canvas exists.
        CanvasUpdateDisabler canvases = Add<CanvasUpdateDisabler>(Canvas.gameObject);

        // The order matters. The HUD makes the buttons the panels open from and the overload
        // controller BuildInventory needs. BuildFleet comes before BuildSkills for the skills tab,
        // and BuildPopups before BuildShop for its two pop-ups. BuildTutorial comes after all of
        // them, because its steps point into every panel. Each later builder's objects also draw
        // over the earlier ones.
        BuildHud();
        BuildInventory();
        BuildDetails();
        BuildFleet();
        BuildSkills();
        BuildRaid();
        BuildAchievements();
        BuildPopups();
        BuildShop();
        BuildDebug();
        BuildTutorial();

        // On top of everything: the fade between levels, black until the ship arrives.
        Image fadeImage = Image("SceneFadePanel", Canvas, 0f, 0f, 1080f, 1920f);
        // The fade starts black and in the FadedOut state, with a FadeSpeed of 2.
        fadeImage.color = Color.black;
        SceneFadePanel fade = Add<SceneFadePanel>(fadeImage.gameObject);
        fade.FadeSpeed = 2f;
        fade.CurrentState = SceneFadePanel.States.FadedOut;

        BuildDynamicCanvas();
        // GetComponent fetches the Canvas that BuildDynamicCanvas added, which is why this line
        // has to follow that call.
        canvases.Canvases = new Canvas[] { uiCanvas, dynamicCanvas.GetComponent<Canvas>() };
    }

    // ------------------------------------------------------------------ HUD

    static void BuildHud()
    {
        // The HUD parent is the canvas's first child, so every panel built later covers it.
        RectTransform hud = Ui("HUD", Canvas);

        // The gold and gems counters sit at x −360 and 360 on row y 890, the pre-tokens and tokens
        // counters at the same x on row 820, and the medals counter in the middle of row 820. Each
        // call returns the arrive handler that particles of its kind fly to, and that handler goes
        // into the list.
        handlers.Add(Counter("GoldCounter", hud, -360f, 890f, GoldCounter.CounterType.Gold, UIParticleArriveHandler.Types.Money));
        handlers.Add(Counter("GemsCounter", hud, 360f, 890f, GoldCounter.CounterType.Gems, UIParticleArriveHandler.Types.Gems));
        handlers.Add(Counter("PreTokensCounter", hud, -360f, 820f, GoldCounter.CounterType.PreTokens, UIParticleArriveHandler.Types.PreTokens));
        handlers.Add(Counter("TokensCounter", hud, 360f, 820f, GoldCounter.CounterType.Tokens, UIParticleArriveHandler.Types.Tokens));
        handlers.Add(Counter("MedalsCounter", hud, 0f, 820f, GoldCounter.CounterType.OfficerMedals, UIParticleArriveHandler.Types.Medal));
        // The Idle type makes Counter return no handler, and this call keeps nothing anyway, so
        // the pre-null-element counter is never a particle target.
        Counter("PreNullElementsCounter", hud, -360f, 750f, GoldCounter.CounterType.PreNullElements, UIParticleArriveHandler.Types.Idle);

        TextMeshProUGUI level = Text("PlayerLevelText", hud, 0f, 890f, 300f, 70f);
        PlayerLevelText levelText = Add<PlayerLevelText>(level.gameObject);
        // A language change refreshes the level caption.
        OnLanguageChange(level.gameObject, levelText.UpdateText);
        // The level caption is also where XP particles arrive.
        handlers.Add(Arrive(level.gameObject, UIParticleArriveHandler.Types.XP));

        // The level strip: two levels back, this one, two ahead; shown from level 1.
        RectTransform strip = Ui("LevelProgressPanel", hud, 0f, 700f, 700f, 90f);
        // The strip's object is kept for lesson nine.
        levelProgressPanel = strip.gameObject;
        LevelProgressPanel stripPanel = Add<LevelProgressPanel>(strip.gameObject);
        stripPanel.Indicators = new LevelIndicator[5];
        // Five cells with LevelOffset i − 2, from −2 to 2, placed 130 apart. For example, i = 0
        // gives offset −2, x −260 and the name "LevelIndicator-2", while i = 2 is the current
        // level at x 0.
        for (int i = 0; i < 5; i++)
        {
            RectTransform cell = Ui("LevelIndicator" + (i - 2), strip, (i - 2) * 130f, 0f, 110f, 80f);
            LevelIndicator indicator = Add<LevelIndicator>(cell.gameObject);
            indicator.LevelOffset = i - 2;
            indicator.LevelNum = Text("LevelNum", cell, 0f, 0f, 110f, 80f);
            indicator.BossIcon = Image("BossIcon", cell, 0f, 0f, 70f, 70f);
            indicator.BigBossIcon = Image("BigBossIcon", cell, 0f, 0f, 80f, 80f);
            indicator.BigBossLight = Image("BigBossLight", cell, 0f, 0f, 100f, 100f);
            stripPanel.Indicators[i] = indicator;
        }
        // Switched off at build time. Lesson nine gets it in its InfoPanels.
        levelProgressPanel.SetActive(false);
        // The "Training" label sits in the strip's place at y 700. Lessons six and nine are handed
        // it.
        trainingLabel = Text("TrainingLabel", hud, 0f, 700f, 600f, 60f, "Training").gameObject;

        TextMeshProUGUI levelName = Text("LevelNameIndicator", hud, 0f, 630f, 900f, 60f);
        LevelNameIndicator levelNameIndicator = Add<LevelNameIndicator>(levelName.gameObject);
        // LevelName points to the same text that the component sits on.
        levelNameIndicator.LevelName = levelName;
        // A language change shows the name again in the new language.
        OnLanguageChange(levelName.gameObject, levelNameIndicator.UpdateText);

        // Level progress: the bar to the boss, then the call-the-boss button, the boss's HP bar.
        RectTransform progress = Ui("LevelProgress", hud, 0f, 550f, 800f, 80f);
        levelProgress = Add<LevelProgress>(progress.gameObject);
        // The progress bar and the boss HP bar lie at the centre of the same 800-wide row. The
        // boss bar and the call-the-boss button start switched off, so only the progress bar shows
        // at first.
        levelProgress.level_progress_bar = Bar("ProgressBar", progress, 0f, 0f, 700f, 40f);
        levelProgress.level_progress_text = Text("ProgressText", levelProgress.level_progress_bar.transform, 0f, 0f, 200f, 40f);
        levelProgress.boss_hp_bar = Bar("BossHpBar", progress, 0f, 0f, 700f, 40f);
        Add<BossHpBar>(levelProgress.boss_hp_bar.gameObject);
        levelProgress.boss_hp_bar.gameObject.SetActive(false);
        levelProgress.CallTheBossButton = Button("CallTheBossButton", progress, 0f, 0f, 420f, 100f, "Call the boss");
        OnClick(levelProgress.CallTheBossButton, levelProgress.CallTheBoss);
        // The complexity text is a child of the call-the-boss button, 70 below it, so it shows and
        // hides with the button.
        TextMeshProUGUI complexity = Text("BossComplexity", levelProgress.CallTheBossButton.transform, 0f, -70f, 400f, 40f);
        levelProgress.Complexity = Add<BossComplexity>(complexity.gameObject);
        FingerBoss fingerBoss = Add<FingerBoss>(levelProgress.CallTheBossButton.gameObject);
        // FingerBoss's finger hangs 100 below the same button.
        fingerBoss.finger = Finger(levelProgress.CallTheBossButton.transform, 0f, -100f);
        levelProgress.CallTheBossButton.gameObject.SetActive(false);
        // A zero-size holder for the particle system played when progress completes.
        RectTransform doneEffect = Ui("LevelProgressDoneEffect", progress, 0f, 0f, 0f, 0f);
        levelProgress.LevelProgressDoneEffect = Add<ParticleSystem>(doneEffect.gameObject);

        // The null-element overload timer bar, shown while an overload runs.
        RectTransform overload = Ui("NullElementOverload", hud, 0f, 480f, 700f, 30f);
        overloadController = Add<NullElementOverloadController>(overload.gameObject);
        overloadController.OverloadBar = Bar("OverloadBar", overload, 0f, 0f, 700f, 30f);
        overloadController.OverloadBar.gameObject.SetActive(false);

        // The notification bar: four slots that queue rewards by priority.
        RectTransform bar = Ui("NotificationPanel", hud, 460f, 300f, 120f, 520f);
        notifications = Add<NotificationPanel>(bar.gameObject);
        notifications.Places = new NotificationPlacement[4];
        // Slot i sits at y 195 − 130·i, which gives 195, 65, −65 and −195. The four 110-high slots
        // therefore stay within the bar's height of 520 (±260).
        for (int i = 0; i < 4; i++)
        {
            Button slot = Button("Slot" + i, bar, 0f, 195f - i * 130f, 110f, 110f);
            NotificationPlacement place = Add<NotificationPlacement>(slot.gameObject);
            place.Rays = Ui("Rays", slot.transform, 0f, 0f, 0f, 0f).gameObject;
            place.Rays.SetActive(false);
            // Each slot starts empty: image off, not interactable, Rays hidden. Its click is still
            // wired to NotificationPlacement.OnClick.
            slot.GetComponent<Image>().enabled = false;
            slot.interactable = false;
            OnClick(slot, place.OnClick);
            notifications.Places[i] = place;
        }
        GameObject bossBox = Ui("BossBoxArrive", bar, 0f, 0f, 110f, 110f).gameObject;
        notifications.BossArrivHandler = Arrive(bossBox, UIParticleArriveHandler.Types.BossBox);
        // Arrive anchors a handler to its own rect; here the anchor is replaced with the whole
        // bar.
        notifications.BossArrivHandler.ArriveAnchor = bar;
        handlers.Add(notifications.BossArrivHandler);
        handlers.Add(Arrive(Ui("AdsChestArrive", bar, 0f, 0f, 110f, 110f).gameObject, UIParticleArriveHandler.Types.AdsChest));
        // Apply runs once all four slots are in Places.
        Assets.Apply(notifications);

        // The battle controls: three skill buttons, two of them behind placeholders until taught.
        RectTransform controls = Ui("ControlPanel", hud, 0f, -640f, 1000f, 170f);
        controlPanel = controls.gameObject;
        SkillPanel skillPanel = Add<SkillPanel>(controlPanel);
        // The panel's Buttons and the field skillButtons hold the same three SkillButton
        // components.
        skillPanel.Buttons = new SkillButton[3];
        for (int i = 0; i < 3; i++)
        {
            // Buttons at x −220, 0 and 220, each with SlotID equal to its index.
            Button button = Button("SkillButton" + i, controls, (i - 1) * 220f, 0f, 160f, 160f);
            SkillButton skill = Add<SkillButton>(button.gameObject);
            skill.SlotID = i;
            skill.button = button;
            skill.AbilityIcon = Image("AbilityIcon", button.transform, 0f, 0f, 120f, 120f);
            skill.CooldownImage = Image("CooldownImage", button.transform, 0f, 0f, 160f, 160f);
            skill.CooldownText = Text("CooldownText", button.transform, 0f, 0f, 160f, 60f);
            OnClick(button, skill.OnClick);
            skillButtons[i] = skill;
            skillPanel.Buttons[i] = skill;
        }
        // The two placeholders sit at x 0 and 220, exactly over buttons 1 and 2. Being made later,
        // they draw on top of them.
        skillButton1Placeholder = Image("SkillButton1Placeholder", controls, 0f, 0f, 160f, 160f).gameObject;
        skillButton2Placeholder = Image("SkillButton2Placeholder", controls, 220f, 0f, 160f, 160f).gameObject;

        // The bottom row of buttons that open the panels (hidden while the death screen shows).
        RectTransform buttons = Ui("ButtonPanel", hud, 0f, -850f, 1080f, 160f);
        buttonPanel = buttons.gameObject;
        // The row runs from x −420 to 430, about 170 apart. The modules, raid, store and awards
        // buttons start non-interactable; inventory and fleet keep Unity's default of
        // interactable.
        inventoryButton = Button("InventoryButton", buttons, -420f, 0f, 160f, 140f, "Inventory");
        handlers.Add(Arrive(inventoryButton.gameObject, UIParticleArriveHandler.Types.InventoryItem));
        // The hint sits on its own holder, which it switches off for good from level 6.
        RectTransform fingerHolder = Ui("FingerInventory", inventoryButton.transform, 0f, 0f, 0f, 0f);
        FingerInventory fingerInventory = Add<FingerInventory>(fingerHolder.gameObject);
        fingerInventory.finger = Finger(fingerHolder, 0f, 110f);
        // Same spot and size as the inventory button and made after it, so it draws over the
        // button. Lesson eleven gets it.
        inventoryButtonPlaceholder = Image("InventoryButtonPlaceholder", buttons, -420f, 0f, 160f, 140f).gameObject;
        skillManagerButton = Button("SkillManagerButton", buttons, -250f, 0f, 160f, 140f, "Modules");
        skillManagerButton.interactable = false;
        // Skill particles fly to the modules button.
        handlers.Add(Arrive(skillManagerButton.gameObject, UIParticleArriveHandler.Types.Skill));
        fleetPanelButton = Button("FleetPanelButton", buttons, -80f, 0f, 160f, 140f, "Fleet");
        raidPanelButton = Button("RaidPanelButton", buttons, 90f, 0f, 160f, 140f, "Raid");
        raidPanelButton.interactable = false;
        storeButton = Button("StoreButton", buttons, 260f, 0f, 160f, 140f, "Store");
        storeButton.interactable = false;
        achievementsButton = Button("AchievementsButton", buttons, 430f, 0f, 160f, 140f, "Awards");
        achievementsButton.interactable = false;
        Add<AchievementsButton>(achievementsButton.gameObject);

        // Salvage markers over the wrecks (tappable, so on this canvas).
        RectTransform markers = Ui("WreckMarkers", Canvas);
        // The markers get their own parent on the game canvas, after the HUD.
        WrackInfoMarkerController markerController = Add<WrackInfoMarkerController>(markers.gameObject);
        markerController.MarkerPrefab = Prefabs.WrackMarker.transform;
        // One icon entry per wreck type, in this order. The sprite name is built from the enum
        // name, so Health gives "Icon_Wreck_Health".
        Wreck.Types[] types = { Wreck.Types.Health, Wreck.Types.Gems, Wreck.Types.Story, Wreck.Types.Money, Wreck.Types.Tokens, Wreck.Types.Chest };
        markerController.Descs = new WrackTypeIconDesc[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            markerController.Descs[i] = new WrackTypeIconDesc();
            markerController.Descs[i].Type = types[i];
            markerController.Descs[i].Icon = NamedSprite("Icon_Wreck_" + types[i]);
        }
    }

    /// <summary>
    /// A 300 × 70 text with a GoldCounter of the given type. It returns an arrive handler on the
    /// same object, or null when the arrive type is Idle.
    /// </summary>
    static UIParticleArriveHandler Counter(string name, Transform parent, float x, float y, GoldCounter.CounterType type, UIParticleArriveHandler.Types arrive)
    {
        TextMeshProUGUI text = Text(name, parent, x, y, 300f, 70f);
        Add<GoldCounter>(text.gameObject).Type = type;
        return arrive == UIParticleArriveHandler.Types.Idle ? null : Arrive(text.gameObject, arrive);
    }

    /// <summary>The arrive handler of reward particles on a HUD element; particles name it by the element's name.</summary>
    static UIParticleArriveHandler Arrive(GameObject go, UIParticleArriveHandler.Types type)
    {
        // The handler sits on the element itself.
        UIParticleArriveHandler handler = Add<UIParticleArriveHandler>(go);
        handler.Type = type;
        // The cast needs the object to have a RectTransform; an object with a plain Transform
        // would throw an InvalidCastException. All callers pass UI objects.
        handler.ArriveAnchor = (RectTransform)go.transform;
        handler.ArriveSFX = new AudioSampleDescriptor();
        return handler;
    }

    /// <summary>
    /// One fill image covering the whole bar, with downgrade and upgrade speeds both 2. The
    /// achievement rows read it back as Bars[0].Bar.
    /// </summary>
    static EnergyBar Bar(string name, Transform parent, float x, float y, float w, float h)
    {
        RectTransform rt = Ui(name, parent, x, y, w, h);
        EnergyBar bar = Add<EnergyBar>(rt.gameObject);
        EnergyBarDesc fill = new EnergyBarDesc();
        fill.Bar = Image("Fill", rt, 0f, 0f, w, h);
        fill.DowngradeSpeed = 2f;
        fill.UpgradeSpeed = 2f;
        bar.Bars = new EnergyBarDesc[] { fill };
        return bar;
    }

    /// <summary>
    /// The returned holder has zero size and holds a 60 × 60 hand that carries the FingerMover.
    /// Callers keep the holder, so switching it off hides the hand too.
    /// </summary>
    static GameObject Finger(Transform parent, float x, float y)
    {
        RectTransform finger = Ui("Finger", parent, x, y, 0f, 0f);
        RectTransform hand = Ui("Hand", finger, 0f, 0f, 60f, 60f);
        FingerMover mover = Add<FingerMover>(hand.gameObject);
        mover.speed = 6f;
        mover.amplitude = 15f;
        return finger.gameObject;
    }

    /// <summary>
    /// A new Sprite with only its name set.
    /// </summary>
    static Sprite NamedSprite(string name)
    {
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }

    /// <summary>A panel with its dimmed background (which takes the taps that miss its buttons).</summary>
    static RectTransform Panel(string name, Transform parent, float w = 1080f, float h = 1920f)
    {
        // The default size is the whole 1080 × 1920 canvas. The back image is black at 0.8 alpha.
        RectTransform panel = Ui(name, parent, 0f, 0f, w, h);
        Image back = Add<Image>(panel.gameObject);
        back.color = new Color(0f, 0f, 0f, 0.8f);
        return panel;
    }

    /// <summary>A panel's close button, wired to the method, plus the back key doing the same.</summary>
    static Button CloseButton(RectTransform panel, UnityAction close)
    {
        // Places the button 70 below the panel's top edge. For a panel 1920 high, y = 960 − 70 =
        // 890.
        return CloseButton(panel, close, panel.sizeDelta.y / 2f - 70f);
    }

    /// <summary>
    /// The button sits at x 440, so with its width of 120 it spans 380 to 500, inside the 540
    /// half-width of a full panel. The panel gets an EscapeHandler whose Callback holds the same
    /// action as a persistent listener, so the back key closes the panel the same way the button
    /// does.
    /// </summary>
    static Button CloseButton(RectTransform panel, UnityAction close, float y)
    {
        Button button = Button("CloseButton", panel, 440f, y, 120f, 100f, "X");
        OnClick(button, close);
        EscapeHandler back = Add<EscapeHandler>(panel.gameObject);
        back.Callback = new UnityEvent();
        UnityEditor.Events.UnityEventTools.AddPersistentListener(back.Callback, close);
        return button;
    }

    /// <summary>
    /// This overload wires no panel method. The button and the back key both switch the panel's
    /// object off directly.
    /// </summary>
    static Button CloseButton(RectTransform panel)
    {
        Button button = Button("CloseButton", panel, 440f, panel.sizeDelta.y / 2f - 70f, 120f, 100f, "X");
        OnClick(button, panel.gameObject, false);
        EscapeHandler back = Add<EscapeHandler>(panel.gameObject);
        back.Callback = new UnityEvent();
        Shows(back.Callback, panel.gameObject, false);
        return button;
    }

    // ------------------------------------------------------------------ inventory

    static void BuildInventory()
    {
        // Slides up from below the screen; Update hides it once it is down.
        RectTransform panel = Panel("InventoryPanel", Canvas, 1080f, 1500f);
        inventory = Add<InventoryPanel>(panel.gameObject);
        inventory.AnimationTime = 0.2f;
        RectTransform tabs = Ui("Tabs", panel, 0f, 680f, 1080f, 140f);
        inventory.Tabs = tabs;
        // The panel starts at y −1640, that is its own 1500 height plus the 140 of its tab strip
        // below the centre. The close button is placed at y 820 inside it; being 100 high, it
        // spans 770 to 870, above the tab strip's top edge at 750 (680 + 70).
        panel.localPosition = new Vector3(0f, -(1500f + 140f), 0f);
        // The HUD's inventory button opens it through InventoryPanel.Open.
        OnClick(inventoryButton, inventory.Open);
        // Above the tab strip.
        inventoryClose = CloseButton(panel, inventory.Close, 820f);

        // The three item lists and the consumables list share the same rect below the tabs. Each
        // tab is given one of them as its ItemList.
        weaponList = ItemList("WeaponList", panel, InventoryItem.ItemTypes.Weapon);
        shieldList = ItemList("ShieldList", panel, InventoryItem.ItemTypes.Armor);
        generatorList = ItemList("GeneratorList", panel, InventoryItem.ItemTypes.Ability);
        RectTransform consumables = Ui("ConsumablesList", panel, 0f, -80f, 1040f, 1200f);
        BuildConsumables(consumables);

        // Four tabs 260 apart at x −390, −130, 130 and 390. The weapon tab starts selected.
        weaponTab = Tab("WeaponTab", tabs, -390f, weaponList.gameObject, InventoryTabs.TabState.Selected);
        shieldTab = Tab("ShieldTab", tabs, -130f, shieldList.gameObject, InventoryTabs.TabState.Unselected);
        generatorTab = Tab("GeneratorTab", tabs, 130f, generatorList.gameObject, InventoryTabs.TabState.Unselected);
        consumablesTab = Tab("ConsumablesTab", tabs, 390f, consumables.gameObject, InventoryTabs.TabState.Unselected);
        InventoryTabs[] all = { weaponTab, shieldTab, generatorTab, consumablesTab };
        inventory.TabsDescs = new InventoryPanelTabsDesc[4];
        for (int i = 0; i < 4; i++)
        {
            // Each tab lists the other three. The panel's tab entries reuse each tab's icon and
            // header text.
            all[i].OtherTabs = OthersThan(all, i);
            inventory.TabsDescs[i] = new InventoryPanelTabsDesc();
            inventory.TabsDescs[i].TabIcon = all[i].IconRef;
            inventory.TabsDescs[i].TabHeader = all[i].HeaderText;
        }

        // The badge on the inventory button: new items or affordable upgrades in an item tab (the
        // consumables are no inventory items).
        UpgradeAvailobleIndicator badge = Add<UpgradeAvailobleIndicator>(inventoryButton.gameObject);
        // The button's badge sits at its top right, 60 across and 50 up. It switches between the
        // "new" and "upgrade" sprites.
        badge.IndicatorBack = Image("Badge", inventoryButton.transform, 60f, 50f, 40f, 40f);
        badge.IconOpen = NamedSprite("Badge_New");
        badge.IconUpgrade = NamedSprite("Badge_Upgrade");
        InventoryItem.ItemTypes[] kinds = { InventoryItem.ItemTypes.Weapon, InventoryItem.ItemTypes.Armor, InventoryItem.ItemTypes.Ability };
        badge.TabsIndicators = new TabUpgradeIndicator[3];
        // Only the first three tabs, matched by index with kinds: weapon, armor, ability.
        for (int i = 0; i < 3; i++)
        {
            // The tab badge sits at the tab's top right, 100 across and 40 up.
            Image tabImage = Image("Badge", all[i].transform, 100f, 40f, 36f, 36f);
            // Hidden at first, as its first state (None) shows it hidden.
            tabImage.enabled = false;
            TabUpgradeIndicator tabBadge = Add<TabUpgradeIndicator>(tabImage.gameObject);
            tabBadge.WorkTab = all[i];
            tabBadge.WorkType = kinds[i];
            tabBadge.NewItemSprite = NamedSprite("TabBadge_New");
            tabBadge.UpgradeSprite = NamedSprite("TabBadge_Upgrade");
            badge.TabsIndicators[i] = tabBadge;
        }
    }

    /// <summary>
    /// A list rect below the tabs with a "Content" child. Rows come from the InventoryRow prefab
    /// and are stacked vertically 10 apart.
    /// </summary>
    static InventoryItemList ItemList(string name, RectTransform panel, InventoryItem.ItemTypes type)
    {
        RectTransform list = Ui(name, panel, 0f, -80f, 1040f, 1200f);
        InventoryItemList items = Add<InventoryItemList>(list.gameObject);
        items.ListType = type;
        items.ContentRoot = Ui("Content", list);
        items.InventoryItemPrefab = Prefabs.InventoryRow.transform;
        VerticalLayout(items.ContentRoot, 10f);
        return items;
    }

    /// <summary>
    /// Descs is indexed by the numeric TabState, so entries 0, 1 and 2 belong to the states with
    /// those values. Each sprite is named from the tab's name plus that state's name. Only the
    /// Inactive state is non-interactable. A click calls the tab's SetActive.
    /// </summary>
    static InventoryTabs Tab(string name, RectTransform tabs, float x, GameObject list, InventoryTabs.TabState state)
    {
        Button button = Button(name, tabs, x, 0f, 250f, 130f);
        InventoryTabs tab = Add<InventoryTabs>(button.gameObject);
        tab.CurrentState = state;
        tab.IconRef = Image("Icon", button.transform, 0f, 15f, 80f, 80f);
        tab.HeaderText = Text("Header", button.transform, 0f, -45f, 240f, 40f);
        tab.ItemList = list;
        tab.Descs = new InventoryTabsStateDesc[3];
        for (int i = 0; i < 3; i++)
        {
            tab.Descs[i] = new InventoryTabsStateDesc();
            tab.Descs[i].BackSprite = NamedSprite(name + "_" + (InventoryTabs.TabState)i);
            tab.Descs[i].Interactable = (InventoryTabs.TabState)i != InventoryTabs.TabState.Inactive;
        }
        OnClick(button, tab.SetActive);
        return tab;
    }

    /// <summary>
    /// Returns a new array without the entry at index. For example, index 1 of [a, b, c, d] gives
    /// [a, c, d]. The input array is left unchanged.
    /// </summary>
    static InventoryTabs[] OthersThan(InventoryTabs[] all, int index)
    {
        List<InventoryTabs> others = new List<InventoryTabs>(all);
        others.RemoveAt(index);
        return others.ToArray();
    }

    /// <summary>
    /// Two rows of the same layout at y 450 and 250, each with a name, a counter, a use button and
    /// a buy button carrying its price text. Both rows are filled by Assets.Apply once wired. The
    /// null element row also gets the overload controller from BuildHud.
    /// </summary>
    static void BuildConsumables(RectTransform list)
    {
        RectTransform ticket = Ui("HyperdriveItem", list, 0f, 450f, 1000f, 180f);
        HyperdriveItem hyperdrive = Add<HyperdriveItem>(ticket.gameObject);
        Text("Name", ticket, -250f, 40f, 450f, 50f, "Hyperdrive ticket");
        hyperdrive.counter = Text("Counter", ticket, -250f, -30f, 200f, 50f);
        hyperdrive.button = Button("UseButton", ticket, 200f, 0f, 200f, 120f, "Use");
        OnClick(hyperdrive.button, hyperdrive.Activate);
        Button buyTicket = Button("BuyButton", ticket, 410f, 0f, 160f, 120f, "Buy");
        hyperdrive.BuyButton = buyTicket.gameObject;
        hyperdrive.PriceVal = Text("Price", buyTicket.transform, 0f, -40f, 150f, 40f);
        OnClick(buyTicket, hyperdrive.OnBuy);
        // The hyperdrive row keeps a reference to the inventory panel it lives in.
        hyperdrive.panel = inventory;
        Assets.Apply(hyperdrive);

        RectTransform element = Ui("NullElementItem", list, 0f, 250f, 1000f, 180f);
        NullElementItem nullElement = Add<NullElementItem>(element.gameObject);
        Text("Name", element, -250f, 40f, 450f, 50f, "Null element");
        nullElement.counter = Text("Counter", element, -250f, -30f, 200f, 50f);
        nullElement.button = Button("UseButton", element, 200f, 0f, 200f, 120f, "Use");
        OnClick(nullElement.button, nullElement.Activate);
        Button buyElement = Button("BuyButton", element, 410f, 0f, 160f, 120f, "Buy");
        nullElement.BuyButton = buyElement.gameObject;
        nullElement.PriceVal = Text("Price", buyElement.transform, 0f, -40f, 150f, 40f);
        OnClick(buyElement, nullElement.OnBuy);
        nullElement.OverloadController = overloadController;
        Assets.Apply(nullElement);
    }

    static void BuildDetails()
    {
        RectTransform panel = Panel("ItemDetailPanel", Canvas);
        details = Add<InventoryItemDetailPanel>(panel.gameObject);
        // PanelBase sits on the same object, and both the close button and the back key call its
        // Close.
        PanelBase window = Add<PanelBase>(panel.gameObject);
        details.Panel = window;
        details.PanelHeader = Text("PanelHeader", panel, 0f, 800f, 900f, 80f);
        details.ItemName = Text("ItemName", panel, 0f, 700f, 900f, 70f);
        details.RarityStars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Rarity stars at x −60, 0 and 60.
            details.RarityStars[i] = Image("RarityStar" + (i + 1), panel, (i - 1) * 60f, 630f, 50f, 50f).gameObject;
        }
        details.LegendaryText = Text("LegendaryText", panel, 0f, 570f, 600f, 50f, "Ultramodern").gameObject;
        details.ItemIcon = Image("ItemIcon", panel, -300f, 400f, 220f, 220f);
        // The LayoutElement asks for 220 × 220, with LayoutElementAspectHelper on the same object.
        LayoutElement iconSize = Add<LayoutElement>(details.ItemIcon.gameObject);
        iconSize.preferredWidth = 220f;
        iconSize.preferredHeight = 220f;
        Add<LayoutElementAspectHelper>(details.ItemIcon.gameObject);
        // The normal and active borders are 240 square and lie over the 220-square icon at the
        // same spot.
        details.BorderNormal = Image("BorderNormal", panel, -300f, 400f, 240f, 240f);
        details.BorderActive = Image("BorderActive", panel, -300f, 400f, 240f, 240f);
        details.Level = Text("Level", panel, 100f, 460f, 400f, 60f);
        details.StrenghtTypeIcon = Image("StrenghtTypeIcon", panel, 0f, 380f, 60f, 60f);
        details.StrengthValue = Text("StrengthValue", panel, 200f, 380f, 300f, 60f);
        details.StrenghtTypeText = Text("StrenghtTypeText", panel, 100f, 310f, 500f, 50f);
        details.Bonus = new BonusInfoRow[5];
        for (int i = 0; i < 5; i++)
        {
            // Bonus rows at y 150, 60, −30, −120 and −210. The "No bonuses" message sits at 150,
            // in the first row's place.
            RectTransform row = Ui("Bonus" + i, panel, 0f, 150f - i * 90f, 900f, 80f);
            BonusInfoRow bonus = Add<BonusInfoRow>(row.gameObject);
            bonus.BonusTypeIcon = Image("BonusTypeIcon", row, -400f, 0f, 60f, 60f);
            bonus.BonusSizeText = Text("BonusSizeText", row, -250f, 0f, 200f, 60f);
            bonus.BonusInfoText = Text("BonusInfoText", row, 150f, 0f, 580f, 60f);
            details.Bonus[i] = bonus;
        }
        details.NoBonusMessage = Text("NoBonusMessage", panel, 0f, 150f, 800f, 60f, "No bonuses").gameObject;
        details.CommonBonusTextColor = Color.white;
        // Unique bonuses are drawn in (1, 0.9, 0.2), common ones in white.
        details.UniqueBonusTextColor = new Color(1f, 0.9f, 0.2f, 1f);
        // The sell, change and equip buttons sit at x −330, 0 and 330 along y −600. Each has a
        // price or status text.
        details.SellButton = Button("SellButton", panel, -330f, -600f, 300f, 140f, "Sell");
        details.SellPrice = Text("SellPrice", details.SellButton.transform, 0f, -50f, 280f, 40f);
        OnClick(details.SellButton, details.Sell);
        details.ChangeButton = Button("ChangeButton", panel, 0f, -600f, 300f, 140f, "Change bonuses");
        details.ChangePrice = Text("ChangePrice", details.ChangeButton.transform, 0f, -50f, 280f, 40f);
        OnClick(details.ChangeButton, details.ChangeBonuses);
        details.ActivateButton = Button("ActivateButton", panel, 330f, -600f, 300f, 140f);
        // Both equip texts sit on the same spot inside the button.
        details.ActiveButtonTextActivate = Text("Activate", details.ActivateButton.transform, 0f, 0f, 280f, 60f, "Equip");
        details.ActiveButtonTextAllreadyActivated = Text("Activated", details.ActivateButton.transform, 0f, 0f, 280f, 60f, "Equipped");
        OnClick(details.ActivateButton, details.Activate);
        CloseButton(panel, window.Close);
        // Apply runs last, after every field has been set.
        Assets.Apply(details);
    }

    // ------------------------------------------------------------------ skills and fleet

    static void BuildSkills()
    {
        RectTransform panel = Panel("SkillManager", Canvas);
        // A full-screen panel holding seven module buttons.
        skillManager = Add<SkillManager>(panel.gameObject);
        skillManager.Buttons = new SkillManagerButton[7];
        for (int i = 0; i < 7; i++)
        {
            // Three buttons to a row, 320 apart: x = (i % 3 − 1)·320 and y = 500 − (i / 3)·400.
            // Buttons 0–2 are at y 500, 3–5 at y 100, and button 6 alone at x −320, y −300.
            Button button = Button("SkillManagerButton_" + i, panel, (i % 3 - 1) * 320f, 500f - (i / 3) * 400f, 280f, 340f);
            SkillManagerButton skill = Add<SkillManagerButton>(button.gameObject);
            skill.button = button;
            skill.AbilityIcon = Image("AbilityIcon", button.transform, 0f, 50f, 160f, 160f);
            skill.AbilityName = Text("AbilityName", button.transform, 0f, -70f, 270f, 50f);
            skill.Border = Image("Border", button.transform, 0f, 0f, 290f, 350f);
            skill.Stars = new GameObject[5];
            for (int s = 0; s < 5; s++)
            {
                // Five stars from x −100 to 100, 50 apart.
                skill.Stars[s] = Image("Star" + (s + 1), button.transform, (s - 2) * 50f, -140f, 40f, 40f).gameObject;
            }
            OnClick(button, skill.OnClick);
            // Apply uses each button's own name. The loop below reads Ability, so it has to run
            // after every Apply.
            Assets.Apply(skill, "SkillManagerButton_" + i);
            skillManagerButtons[i] = skill;
            skillManager.Buttons[i] = skill;
        }
        // The abilities the first lessons put into slots 0 and 1 are unlocked from the start.
        for (int i = 0; i < 7; i++)
        {
            AbilityDesc ability = skillManagerButtons[i].Ability;
            // A button with no ability is never interactable.
            skillManagerButtons[i].button.interactable = ability != null && (ability.ID == 0 || ability.ID == 1);
        }
        // Both the close button and the back key hide the panel directly.
        skillManagerClose = CloseButton(panel);
        // The HUD's modules button opens the panel. fleetSkillsTab, used on the next line, was
        // made by BuildFleet, which Build calls before this method.
        OnClick(skillManagerButton, panel.gameObject, true);
        // The fleet panel's skills tab shows this panel over it.
        fleetSkillsTab.ItemList = panel.gameObject;
    }

    /// <summary>The button of the ability the first "Ability" level-up prize unlocks.</summary>
    static Button FirstPrizeSkillButton()
    {
        // If the "LevelUps" config is missing, or no Ability prize matches a button's ability ID,
        // the third button is returned.
        PlayerLevelUpConfig levelUps = Assets.Get<PlayerLevelUpConfig>("LevelUps");
        if (levelUps != null)
        {
            // Goes through the level-ups in order and returns at the first Ability prize whose ID
            // belongs to one of the seven buttons. An Ability prize with no matching button is
            // skipped and the search continues.
            foreach (LevelUpData data in levelUps.Data)
            {
                if (data.reward.type == LevelUpReward.PrizeType.Ability)
                {
                    foreach (SkillManagerButton button in skillManagerButtons)
                    {
                        if (button.Ability != null && button.Ability.ID == data.reward.prize)
                        {
                            return button.button;
                        }
                    }
                }
            }
        }
        return skillManagerButtons[2].button;
    }

    static void BuildFleet()
    {
        RectTransform panel = Panel("FleetPanel", Canvas);
        fleetPanel = panel.gameObject;
        // The tab strip sits at y 780, above the pages.
        RectTransform tabs = Ui("Tabs", panel, 0f, 780f, 1080f, 140f);

        RectTransform officers = Ui("OfficersPage", panel, 0f, -100f, 1040f, 1400f);
        OfficersPanel officersPanel = Add<OfficersPanel>(officers.gameObject);
        // One button per officer of the data, three to a row; the lesson points at the first.
        for (int i = 0; i < GameScene.Config.Officers.Length; i++)
        {
            // Index 0 is named "FirstOfficer" and later ones "Officer1", "Officer2", and so on.
            // For example, i = 4 lands at x 0, y 400, the middle of the second row. Each button
            // passes its own index to Select.
            Button officer = Button(i == 0 ? "FirstOfficer" : "Officer" + i, officers, (i % 3 - 1) * 340f, 560f - i / 3 * 160f, 320f, 140f, "Officer " + (i + 1));
            OnClick(officer, officersPanel.Select, i);
            if (i == 0)
            {
                // Set only when there is at least one officer.
                firstOfficer = officer;
            }
        }
        // Officer info, the upgrade button and the medals caption sit below the officer grid.
        officersPanel.OfficerInfo = Text("OfficerInfo", officers, 0f, 260f, 800f, 60f);
        officerUpgrade = Button("OfficerUpgradeButton", officers, 0f, 150f, 400f, 140f, "Upgrade");
        OnClick(officerUpgrade, officersPanel.Upgrade);
        Text("OfficerMedals", officers, 0f, 20f, 600f, 60f, "Medals");

        RectTransform escorts = Ui("EscortsPage", panel, 0f, -100f, 1040f, 1400f);
        // The escorts page has two escort buttons at x −250 and 250.
        Add<EscortShipInformation>(escorts.gameObject);
        EscortButton("EscortShipButton_Dragon", escorts, -250f);
        EscortButton("EscortShipButton_Falcon", escorts, 250f);

        // The skills tab gets no list here; BuildSkills points it at the skill manager panel.
        InventoryTabs skills = Tab("SkillsTab", tabs, -350f, null, InventoryTabs.TabState.Unselected);
        fleetSkillsTab = skills;
        // The officers tab starts selected.
        InventoryTabs officersTabs = Tab("OfficersTab", tabs, 0f, officers.gameObject, InventoryTabs.TabState.Selected);
        InventoryTabs escortsTabs = Tab("EscortsTab", tabs, 350f, escorts.gameObject, InventoryTabs.TabState.Unselected);
        InventoryTabs[] all = { skills, officersTabs, escortsTabs };
        for (int i = 0; i < 3; i++)
        {
            all[i].OtherTabs = OthersThan(all, i);
        }
        // The Button components that Tab created, kept for the officers lesson.
        skillsTab = skills.GetComponent<Button>();
        officersTab = officersTabs.GetComponent<Button>();
        fleetClose = CloseButton(panel);
        OnClick(fleetPanelButton, fleetPanel, true);
        // Built inactive. The HUD's fleet button opens it.
        fleetPanel.SetActive(false);
    }

    /// <summary>
    /// A 400 × 500 button with icon, border, active and fleet indicators and five stars from x −120
    /// to 120. Assets.Apply fills it under the button's name.
    /// </summary>
    static void EscortButton(string name, RectTransform page, float x)
    {
        Button button = Button(name, page, x, 300f, 400f, 500f);
        EscortShipButton escort = Add<EscortShipButton>(button.gameObject);
        escort.ShipIcon = Image("ShipIcon", button.transform, 0f, 60f, 300f, 300f);
        escort.Border = Image("Border", button.transform, 0f, 0f, 410f, 510f);
        escort.ActiveIndicator = Image("ActiveIndicator", button.transform, 0f, 220f, 60f, 60f);
        escort.Stars = new Image[5];
        for (int s = 0; s < 5; s++)
        {
            escort.Stars[s] = Image("Star" + (s + 1), button.transform, (s - 2) * 60f, -180f, 50f, 50f);
        }
        escort.FleetIndicator = Image("FleetIndicator", button.transform, 150f, 220f, 60f, 60f).gameObject;
        OnClick(button, escort.OnClick);
        Assets.Apply(escort, name);
    }

    // ------------------------------------------------------------------ shop and raid

    static void BuildShop()
    {
        RectTransform panel = Panel("ShopPanel", Canvas);
        shopPanel = panel.gameObject;
        // StoreVisits sits on the shop object itself.
        Add<StoreVisits>(shopPanel);
        Text("Title", panel, 0f, 850f, 800f, 80f, "Store");
        string[] slots = { "StoreSlot_Ads", "StoreSlot_AdsGems", "StoreSlot_Gems", "StoreSlot_Research", "StoreSlot_Upgrade", "StoreSlot_Purchase", "StoreSlot_Tokens" };
        for (int i = 0; i < slots.Length; i++)
        {
            // Seven rows from Prefabs.BuildStoreRow at y 650 − 180·i, from 650 down to −430. Each
            // row gets a CorporationSlotController wired to the row's buy button and filled by
            // Apply under the slot's name.
            StoreItemController row = Prefabs.BuildStoreRow(slots[i], panel, 0f, 650f - i * 180f);
            CorporationSlotController slot = Add<CorporationSlotController>(row.gameObject);
            OnClick(row.BuyButton, slot.OnBuy);
            Assets.Apply(slot, slots[i]);
        }

        // The shield repair row sits below the seven rows at y −650.
        RectTransform battery = Ui("EmergencyBatteryItem", panel, 0f, -650f, 900f, 160f);
        EmergencyBatteryItem repairs = Add<EmergencyBatteryItem>(battery.gameObject);
        Text("Name", battery, -200f, 30f, 450f, 50f, "Shield repair");
        repairs.count = Text("Count", battery, -200f, -30f, 200f, 50f);
        Button buy = Button("BuyButton", battery, 320f, 0f, 240f, 120f, "Buy");
        repairs.price_text = Text("Price", buy.transform, 0f, -40f, 220f, 40f);
        OnClick(buy, repairs.OnBuy);
        Assets.Apply(repairs);

        CloseButton(panel);
        // The HUD's store button opens the shop.
        OnClick(storeButton, shopPanel, true);
        // Over the pop-ups: a purchase's thanks closes it, a repair offer without gems opens it.
        congratulations.ShopPanel = shopPanel;
        // congratulations and shieldOffer were made in BuildPopups, which Build calls before this
        // method.
        shieldOffer.Shop = shopPanel;
        // Built inactive.
        shopPanel.SetActive(false);
    }

    static void BuildRaid()
    {
        RectTransform panel = Panel("RaidPanel", Canvas);
        raidPanel = Add<RaidPanel>(panel.gameObject);
        RectTransform tabs = Ui("Tabs", panel, 0f, 780f, 1080f, 140f);

        // The raid page and the store page share one rect; each of the two tabs is given one of
        // them.
        RectTransform raidPage = Ui("RaidPage", panel, 0f, -100f, 1040f, 1400f);
        Text("CurrentRaid", raidPage, 0f, 300f, 900f, 80f, "Return to base");
        raidStartButton = Button("RaidStartButton", raidPage, 0f, 0f, 500f, 160f, "Return");

        RectTransform storePage = Ui("StorePage", panel, 0f, -100f, 1040f, 1400f);
        RectTransform content = Ui("Content", storePage);
        VerticalLayout(content, 10f);
        // Store rows go into Content, stacked 10 apart, and come from the StoreRow prefab's
        // controller.
        raidPanel.Container = content;
        raidPanel.RowPrefab = Prefabs.StoreRow.GetComponent<StoreItemController>();

        InventoryTabs raidTab = Tab("RaidTab", tabs, -200f, raidPage.gameObject, InventoryTabs.TabState.Selected);
        InventoryTabs storeTab = Tab("RaidStoreTab", tabs, 200f, storePage.gameObject, InventoryTabs.TabState.Unselected);
        // Two tabs, each the other's only other tab.
        raidTab.OtherTabs = new InventoryTabs[] { storeTab };
        storeTab.OtherTabs = new InventoryTabs[] { raidTab };
        raidStoreTab = storeTab.GetComponent<Button>();
        // Closing goes through RaidPanel.Close, for both the button and the back key.
        CloseButton(panel, raidPanel.Close);
        OnClick(raidPanelButton, raidPanel.gameObject, true);
        // Built inactive. The HUD's raid button opens it.
        raidPanel.gameObject.SetActive(false);

        // The summary before a prestige; its Start hides it.
        RectTransform info = Panel("RaidInfoPanel", Canvas);
        // The six stat rows run from y 500 down to 0, 100 apart.
        raidInfo = Add<RaidInfoPanel>(info.gameObject);
        raidInfo.Bosses = Stat("Bosses", info, 500f);
        raidInfo.BigBosses = Stat("BigBosses", info, 400f);
        raidInfo.Items = Stat("Items", info, 300f);
        raidInfo.Data = Stat("Data", info, 200f);
        raidInfo.Containers = Stat("Containers", info, 100f);
        raidInfo.NullElements = Stat("NullElements", info, 0f);
        raidInfo.PrestigeButton = Button("PrestigeButton", info, 0f, -400f, 500f, 160f, "Start");
        OnClick(raidInfo.PrestigeButton, raidInfo.Prestige);
        CloseButton(info);
        // The raid page's return button opens this summary.
        OnClick(raidStartButton, info.gameObject, true);
    }

    /// <summary>
    /// Adds a label carrying the stat's name at x −200 and returns the value text at x 250 on the
    /// same line.
    /// </summary>
    static TextMeshProUGUI Stat(string name, RectTransform panel, float y)
    {
        Text(name + "Label", panel, -200f, y, 500f, 70f, name);
        return Text(name, panel, 250f, y, 300f, 70f);
    }

    static void BuildAchievements()
    {
        RectTransform panel = Panel("AchievementsPanel", Canvas);
        AchievementPanelGuba summary = Add<AchievementPanelGuba>(panel.gameObject);
        summary.Value = Text("Value", panel, -100f, 850f, 200f, 70f);
        summary.Total = Text("Total", panel, 100f, 850f, 200f, 70f);
        // Fourteen kinds, one row each.
        ActorStatistics.Items[] kinds =
        {
            ActorStatistics.Items.ChestOpend, ActorStatistics.Items.Frags, ActorStatistics.Items.BossesKilled,
            ActorStatistics.Items.InventoryItemsOpend, ActorStatistics.Items.InventoryItemsUpgraded, ActorStatistics.Items.LevelsRun,
            ActorStatistics.Items.MoneyCollect, ActorStatistics.Items.Prestiges, ActorStatistics.Items.TotalDamage,
            ActorStatistics.Items.TokensGained, ActorStatistics.Items.OfficerMedals, ActorStatistics.Items.RareItemsFounded,
            ActorStatistics.Items.TechnologiesBought, ActorStatistics.Items.WracksGained
        };
        for (int i = 0; i < kinds.Length; i++)
        {
            // Rows are 115 apart from y 740, so the fourteenth (i = 13) lands at y −755. Each is
            // named from its kind, for example "Achievement_Frags".
            RectTransform rowRect = Ui("Achievement_" + kinds[i], panel, 0f, 740f - i * 115f, 1000f, 105f);
            AchevementRow row = Add<AchevementRow>(rowRect.gameObject);
            row.Type = kinds[i];
            row.Stars = new Image[3];
            for (int s = 0; s < 3; s++)
            {
                // Stars at x −450, −410 and −370.
                row.Stars[s] = Image("Star" + (s + 1), rowRect, -450f + s * 40f, 20f, 36f, 36f);
            }
            row.Name = Text("Name", rowRect, -100f, 25f, 500f, 45f);
            row.Description1 = Text("Description1", rowRect, -100f, -20f, 500f, 40f);
            row.Description2 = Text("Description2", rowRect, 250f, -20f, 250f, 40f);
            row.Bar = Bar("Bar", rowRect, 250f, 25f, 250f, 20f);
            // BarImage is the fill image that Bar made.
            row.BarImage = row.Bar.Bars[0].Bar;
            row.RewardArea = Ui("RewardArea", rowRect, 430f, 0f, 120f, 100f).gameObject;
            row.Reward = Text("Reward", row.RewardArea.transform, 0f, 0f, 120f, 60f);
        }
        CloseButton(panel);
        OnClick(achievementsButton, panel.gameObject, true);
        // Built inactive. The awards button opens it.
        panel.gameObject.SetActive(false);
    }

    // ------------------------------------------------------------------ pop-ups

    static void BuildPopups()
    {
        // Reward pop-up: the icon is the button that takes the reward.
        RectTransform congrats = Panel("CongratulationPanel", Canvas);
        CongratulationPanel panel = Add<CongratulationPanel>(congrats.gameObject);
        congratulations = panel;
        // A Button on the panel object itself, so a tap anywhere on the dimmed back calls
        // OnPanelClick. The icon button inside takes its own taps.
        Button back = Add<Button>(congrats.gameObject);
        OnClick(back, panel.OnPanelClick);
        panel.Title = Text("Title", congrats, 0f, 600f, 900f, 90f);
        panel.Description1 = Text("Description1", congrats, 0f, 500f, 900f, 60f);
        panel.Description2 = Text("Description2", congrats, 0f, 420f, 900f, 60f);
        panel.RewardCounterText = Text("RewardCounterText", congrats, 0f, 340f, 900f, 50f);
        Button icon = Button("IconButton", congrats, 0f, 0f, 400f, 400f);
        // The panel keeps the icon button's Image, not the Button.
        panel.IconButton = icon.GetComponent<Image>();
        OnClick(icon, panel.OnIconClick);
        panel.PrizeSize = Text("PrizeSize", congrats, 0f, -280f, 600f, 80f);
        panel.SkillName = Text("SkillName", congrats, 0f, -380f, 900f, 60f);
        panel.SkillDescription = Text("SkillDescription", congrats, 0f, -460f, 900f, 60f);
        // The same particle keys that UIParticleManager later uses for skills and inventory items.
        panel.SkillUiParticelPrefab = Prefabs.Particles["UIParticle_Skill"].transform;
        panel.InventoryItemParticlePrefab = Prefabs.Particles["UIParticle_InventoryItem"].transform;

        // The offer of a shield repair when the shield is down in a boss fight.
        RectTransform offerRect = Panel("ShieldRepairOffer", Canvas);
        ShieldRepairOffer offer = Add<ShieldRepairOffer>(offerRect.gameObject);
        shieldOffer = offer;
        offer.Panel = offerRect.gameObject;
        Text("Title", offerRect, 0f, 400f, 900f, 80f, "Shield down!");
        // The free and paid buttons share one position, (0, 100). Decline sits below at −150.
        Button free = Button("FreeButton", offerRect, 0f, 100f, 500f, 140f, "Repair");
        offer.FreeButton = free.gameObject;
        offer.HowMuchOwn = Text("HowMuchOwn", free.transform, 0f, -50f, 300f, 40f);
        OnClick(free, offer.OnFreeUse);
        Button paid = Button("PaidButton", offerRect, 0f, 100f, 500f, 140f, "Repair for gems");
        offer.PaidButton = paid.gameObject;
        offer.HowMuchCost = Text("HowMuchCost", paid.transform, 0f, -50f, 300f, 40f);
        OnClick(paid, offer.OnPaidUse);
        Button decline = Button("DeclineButton", offerRect, 0f, -150f, 500f, 140f, "Decline");
        OnClick(decline, offer.OnDecline);

        // The death screen: its animation ends with OnAnimationEnd, which restarts the battle.
        RectTransform death = Ui("DeathInfoPanel", Canvas, 0f, 0f, 1080f, 1920f);
        // Unlike the dimmed panels, a full-screen image tinted dark red at 0.5 alpha.
        Add<Image>(death.gameObject).color = new Color(0.3f, 0f, 0f, 0.5f);
        Add<CanvasRenderer>(death.gameObject);
        DeathInfoPanel deathPanel = Add<DeathInfoPanel>(death.gameObject);
        // The animation is 3 long, the same as MaxTime.
        Animation(death.gameObject, 3f, "OnAnimationEnd");
        Text("Title", death, 0f, 300f, 900f, 90f, "Ship destroyed");
        deathPanel.Timer = Text("Timer", death, 0f, 150f, 300f, 90f);
        deathPanel.alpha = 1f;
        deathPanel.MaxTime = 3f;
        deathPanel.TimeToBlow = 1f;
        // It gets the HUD button row, along with the death model and death camera from GameScene.
        deathPanel.ButtonPanel = buttonPanel;
        deathPanel.PlayerDeathModel = GameScene.PlayerDeathModel;
        deathPanel.DeathCamera = GameScene.DeathCamera;
        TextMeshProUGUI upgrade = Text("DontForgetUpgrade", death, 0f, -200f, 900f, 60f, "Don't forget to upgrade!");
        // The upgrade reminder flashes at speed 3.
        Add<DontForgetToUpgradeAfterDeath>(upgrade.gameObject).FlashSpeed = 3f;

        // The return screen with the offline earnings.
        RectTransform welcomeRect = Panel("WelcomeScreen", Canvas);
        WelcomeScreen welcome = Add<WelcomeScreen>(welcomeRect.gameObject);
        Text("Title", welcomeRect, 0f, 600f, 900f, 90f, "Welcome back, commander");
        welcome.Systems = Text("Systems", welcomeRect, 0f, 400f, 600f, 70f);
        welcome.Enemies = Text("Enemies", welcomeRect, 0f, 300f, 600f, 70f);
        welcome.Money = Text("Money", welcomeRect, 0f, 200f, 600f, 70f);
        // Doubled amounts use the same colour as unique bonuses in the detail panel.
        welcome.DoubledColor = new Color(1f, 0.9f, 0.2f, 1f);
        welcome.TakeCommandButton = Button("TakeCommandButton", welcomeRect, -250f, -300f, 400f, 160f, "Take command");
        welcome.TakeCommandButtonImage = welcome.TakeCommandButton.GetComponent<Image>();
        // The take-command button's image and rect are kept as well.
        welcome.Button = (RectTransform)welcome.TakeCommandButton.transform;
        OnClick(welcome.TakeCommandButton, welcome.OnClick);
        welcome.DoubleRewardButton = Button("DoubleRewardButton", welcomeRect, 250f, -300f, 400f, 160f, "Double (ad)");
        welcome.DoubleRewardButtonImage = welcome.DoubleRewardButton.GetComponent<Image>();
        welcome.DoubleRewardButtonTooltip = Add<TooltipTrigger>(welcome.DoubleRewardButton.gameObject);
        OnClick(welcome.DoubleRewardButton, welcome.DoubleButtonPressed);
        // A 900 × 600 panel inside the welcome screen. "No" hides only this window, and it is
        // built inactive.
        RectTransform confirm = Panel("ConfirmationWindow", welcomeRect, 900f, 600f);
        welcome.ConfirmationWindow = confirm.gameObject;
        Text("Question", confirm, 0f, 150f, 800f, 80f, "Watch a video to double the reward?");
        OnClick(Button("YesButton", confirm, -200f, -150f, 300f, 140f, "Yes"), welcome.WatchVideoForDouble);
        OnClick(Button("NoButton", confirm, 200f, -150f, 300f, 140f, "No"), confirm.gameObject, false);
        confirm.gameObject.SetActive(false);

        // The ad chest offer.
        RectTransform chestRect = Panel("AdsChestPanel", Canvas);
        AdsChestPanel chest = Add<AdsChestPanel>(chestRect.gameObject);
        chest.Icon = Image("Icon", chestRect, 0f, 200f, 300f, 300f);
        chest.BonusSize = Text("BonusSize", chestRect, 0f, 0f, 600f, 70f);
        chest.BonusDesc = Text("BonusDesc", chestRect, 0f, -80f, 900f, 60f);
        OnClick(Button("WatchButton", chestRect, 0f, -300f, 500f, 160f, "Watch"), chest.OnWatch);
        // Built by hand at (440, 880) rather than through CloseButton, so the chest panel gets no
        // back-key handler. Its transform is handed to the panel.
        Button chestClose = Button("CloseButton", chestRect, 440f, 880f, 120f, 100f, "X");
        OnClick(chestClose, chestRect.gameObject, false);
        chest.CloseButton = chestClose.transform;
        Assets.Apply(chest);

        // The exit dialog the back key opens.
        RectTransform exitRect = Panel("ExitPanel", Canvas);
        ExitPanel exit = Add<ExitPanel>(exitRect.gameObject);
        Text("Title", exitRect, 0f, 200f, 900f, 80f, "Leave the game?");
        OnClick(Button("ExitButton", exitRect, -200f, -100f, 300f, 140f, "Yes"), exit.OnExit);
        OnClick(Button("CancelButton", exitRect, 200f, -100f, 300f, 140f, "No"), exitRect.gameObject, false);
        // While the dialog is shown, the back key hides it. ApplicationController's escape event
        // is what shows it.
        EscapeHandler exitBack = Add<EscapeHandler>(exitRect.gameObject);
        exitBack.Callback = new UnityEvent();
        Shows(exitBack.Callback, exitRect.gameObject, false);

        GameObject application = Obj("ApplicationController");
        ApplicationController controller = Add<ApplicationController>(application);
        controller.OnEscapeEvent = new UnityEvent();
        Shows(controller.OnEscapeEvent, exitRect.gameObject, true);

        // The update window the update check opens for an older build.
        RectTransform updateRect = Panel("AppUpdateWindow", Canvas);
        // "Later" hides the window. CheckUpdates is given the window and then filled by Apply.
        AppUpdateWindow update = Add<AppUpdateWindow>(updateRect.gameObject);
        update.UpdateURL = "market://details";
        Text("Title", updateRect, 0f, 200f, 900f, 80f, "A new version is available");
        OnClick(Button("UpdateButton", updateRect, -200f, -100f, 300f, 140f, "Update"), update.DoUpdate);
        OnClick(Button("LaterButton", updateRect, 200f, -100f, 300f, 140f, "Later"), updateRect.gameObject, false);
        GameObject checkObject = Obj("CheckUpdates");
        CheckUpdates check = Add<CheckUpdates>(checkObject);
        check.window = update;
        Assets.Apply(check);

        // The prestige cut-scene shows the lab on its own canvas while the game UI is off.
        RectTransform cutCanvas = Ui("CutSceneCanvas", null, 540f, 960f, 1080f, 1920f);
        // A separate canvas, so the lab image can show while uiCanvas, the game UI, is off.
        Add<Canvas>(cutCanvas.gameObject);
        GameObject cutScene = Obj("PrestigeCutScene");
        PrestigeCutScene scene = Add<PrestigeCutScene>(cutScene);
        // The dock transforms GameScene built in BuildWorld.
        scene.ShipStart = GameScene.PrestigeShipStart;
        scene.ShipEnd = GameScene.PrestigeShipEnd;
        scene.Ship = GameScene.PrestigeShip;
        scene.GameUI = uiCanvas;
        scene.TimeToDock = 3f;
        scene.SceneCamera = GameScene.PrestigeCamera;
        scene.LabImage = (RectTransform)Image("LabImage", cutCanvas, 0f, 0f, 1080f, 1920f).transform;
        // RightAnchor sits inside the lab image at x 1000; RightPos sits on the canvas at x 540.
        scene.RightAnchor = Ui("RightAnchor", scene.LabImage, 1000f, 0f, 0f, 0f);
        scene.RightPos = Ui("RightPos", cutCanvas, 540f, 0f, 0f, 0f);
        scene.LabSceneTime = 3f;
        // The lab image is built inactive. Docking and the lab scene each take 3.
        scene.LabImage.gameObject.SetActive(false);
    }

    // ------------------------------------------------------------------ developer tools

    static void BuildDebug()
    {
        // FPS text near the bottom-left corner of the game canvas.
        TextMeshProUGUI fps = Text("FPSCounter", Canvas, -420f, -930f, 200f, 50f);
        Add<FPSCounter>(fps.gameObject);

        // The developer panel, opened by a small button in the top left corner.
        RectTransform panel = Ui("DebugPanel", Canvas, -200f, 400f, 640f, 400f);
        Add<Image>(panel.gameObject).color = new Color(0f, 0f, 0f, 0.5f);
        BackDebugPanel debug = Add<BackDebugPanel>(panel.gameObject);
        debug.Content = Ui("Content", panel, 0f, -60f, 600f, 300f);
        debug.TogglePrefab = Prefabs.DebugToggle.transform;
        // Toggles from the DebugToggle prefab are stacked 2 apart in Content.
        VerticalLayout(debug.Content, 2f);
        OnClick(Button("PauseButton", panel, -80f, 170f, 130f, 60f, "Pause"), debug.SwitchStop);
        Button adsTest = Button("AdsTestButton", panel, 80f, 170f, 130f, 60f, "Ad test");
        ADS_TEST ads = Add<ADS_TEST>(adsTest.gameObject);
        // The ad test writes into a UnityEngine.UI.Text, not a TextMeshPro text.
        ads.text = Add<Text>(Ui("Result", adsTest.transform, 0f, -50f, 200f, 40f).gameObject);
        OnClick(adsTest, ads.OnClick);
        // Sign-out of the cloud save, enabled while signed in.
        Button signOut = Button("SignOutButton", panel, 0f, -190f, 260f, 50f, "Sign out");
        Add<checker>(signOut.gameObject);
        // Assets.Get runs once here, so the button calls SignOutManual on the instance found at
        // build time.
        OnClick(signOut, Assets.Get<GameInfrastructure>("GameInfrastructure").SignOutManual);
        Button hide = Button("CloseButton", panel, 120f, 230f, 60f, 50f, "X");
        OnClick(hide, panel.gameObject, false);
        // A 40 × 40 button at (−520, 740), the only control that shows the panel again.
        Button show = Button("DebugButton", Canvas, -520f, 740f, 40f, 40f);
        OnClick(show, panel.gameObject, true);
        // Built hidden.
        panel.gameObject.SetActive(false);
    }

    // ------------------------------------------------------------------ tutorial

    static void BuildTutorial()
    {
        // Reusable lesson pages: each shows the officer's face and types its message.
        RectTransform layerRect = Ui("TutorialLayer", Canvas, 0f, 0f, 1080f, 1920f);
        // The lesson layer covers the whole canvas with black at 0.3 alpha.
        Add<Image>(layerRect.gameObject).color = new Color(0f, 0f, 0f, 0.3f);
        layer = Add<TutorialUILayer>(layerRect.gameObject);
        TutorialCirclesController circles = Add<TutorialCirclesController>(layerRect.gameObject);
        circles.Circles = new RectTransform[] { Ui("Circle1", layerRect, 0f, 0f, 200f, 200f), Ui("Circle2", layerRect, 0f, 0f, 200f, 200f) };
        circles.Mask = Ui("Mask", layerRect, 0f, 0f, 200f, 200f);
        circles.Speed = 2f;
        circles.DelaySize = 0.5f;
        // Both circles and the mask start hidden.
        foreach (RectTransform circle in circles.Circles)
        {
            circle.gameObject.SetActive(false);
        }
        circles.Mask.gameObject.SetActive(false);

        // The main panel sits at y −300, 1000 × 400, with the face and title on the left and the
        // message and "Tap to continue" on the right.
        RectTransform main = Ui("TutorialPanel", Canvas, 0f, -300f, 1000f, 400f);
        Add<Image>(main.gameObject);
        tutorialPanel = Add<TutorialPanelMain>(main.gameObject);
        tutorialPanel.Face = Image("Face", main, -380f, 50f, 200f, 200f);
        tutorialPanel.Position = Text("Position", main, -380f, -120f, 220f, 50f);
        tutorialPanel.Message = Text("Message", main, 120f, 30f, 720f, 280f);
        tutorialPanel.TapToContinue = Text("TapToContinue", main, 120f, -160f, 720f, 50f, "Tap to continue");
        tutorialPanel.TypeDelay = 0.02f;
        tutorialPanel.FinalDelay = 0.3f;
        tutorialPanel.HintDelay = 0.5f;
        tutorialPanel.UILayer = layer;
        // Built inactive.
        main.gameObject.SetActive(false);

        RectTransform pages = Ui("TutorialPages", Canvas);
        RectTransform helpers = Ui("TutorialHelpers", Canvas);
        RectTransform directionHelper = Ui("DirectionHelper", helpers, 0f, 250f, 300f, 300f);
        RectTransform targetHelper = Ui("TargetHelper", helpers, 0f, 0f, 160f, 160f);
        // The first Page call. tutorialPanel is set by now, which Page relies on.
        GameObject upgradeFirst = Page("UpgradeFirstHint", pages, "GUI/DontForgetUpgrade");
        // LevelProgress gets the upgrade hint page and the inventory button.
        levelProgress.TutorialObject = upgradeFirst;
        levelProgress.InventoryButton = inventoryButton;

        // Steps are made as children of this object, in the order below.
        GameObject engine = Obj("TutorialEngine", Canvas);
        Tutorial = Add<TutorialEngine>(engine);
        // StepNum counts up with each ++step, so steps are numbered in the order they are built.
        // TutorialStep1 is 1, TutorialStepTargeting 14 and TutorialStepLevelComplete 30. Inserting
        // a step renumbers every step after it.
        int step = 0;

        Step<TutorialStep1>(engine, ++step);

        TutorialStep2 s2 = Step<TutorialStep2>(engine, ++step);
        s2.delay = 1f;
        s2.InfoPanel = Page("Step2Info", pages, "Tutorial/TutorialMessage1");
        s2.Helper = directionHelper;

        Step<TutorialStep3>(engine, ++step).InfoPanel = Page("Step3Info", pages, "Tutorial/TutorialMessageDirection");

        TutorialStep4 s4 = Step<TutorialStep4>(engine, ++step);
        s4.ControlPanel = controlPanel;
        s4.SkillButton = (RectTransform)skillButtons[0].transform;
        s4.RoutinePanel = Page("Step4Routine", pages, "Tutorial/TutorialMessage2");
        s4.AbilitySummaryPanel = Page("Step4Summary", pages, "Tutorial/TutorialMessage3");
        s4.AbilityWavePanel = Page("Step4Wave", pages, "Tutorial/TutorialMessage4");
        Assets.Apply(s4);

        TutorialStep5 s5 = Step<TutorialStep5>(engine, ++step);
        s5.SkillButton = (RectTransform)skillButtons[1].transform;
        s5.SkillButtonPlaceholder = skillButton1Placeholder;
        s5.TorpedoInfo = Page("Step5Torpedo", pages, "Tutorial/TutorialMessage5");
        Assets.Apply(s5);

        TutorialStep6 s6 = Step<TutorialStep6>(engine, ++step);
        s6.ProgressBar = levelProgress.level_progress_bar.gameObject;
        s6.TutorialLevelIndicator = trainingLabel;
        s6.TutorialPanel = Page("Step6Progress", pages, "Tutorial/TutorialMessage6");
        s6.delay = 1f;

        TutorialStep7 s7 = Step<TutorialStep7>(engine, ++step);
        s7.ToBattleButton = (RectTransform)levelProgress.CallTheBossButton.transform;
        s7.TutorialPanel = Page("Step7Boss", pages, "Tutorial/TutorialMessage7");
        s7.ProgressInfoController = levelProgress;
        s7.delay = 1f;
        // LevelProgress keeps a reference back to lesson seven.
        levelProgress.TutorStep = s7;

        TutorialStep8 s8 = Step<TutorialStep8>(engine, ++step);
        s8.TutorialPanel = Page("Step8Level1", pages, "Tutorial/TutorialMessage8");
        s8.delay = 2f;

        TutorialStep9 s9 = Step<TutorialStep9>(engine, ++step);
        s9.InfoPanels = new GameObject[] { levelProgressPanel };
        s9.TutorialLevelindicator = trainingLabel;

        Step<TutorialStep10>(engine, ++step).TutorialPanel = Page("Step10Loaded", pages, "Tutorial/TutorialMessage9");

        TutorialStep11 s11 = Step<TutorialStep11>(engine, ++step);
        s11.TutorialPanel = Page("Step11Upgrade", pages, "Tutorial/TutorialUpgradeEquipment");
        s11.InventoryButton = (RectTransform)inventoryButton.transform;
        s11.Inventory = inventory;
        s11.ButtonPlaceholder = inventoryButtonPlaceholder;

        // Both steps are created before either is wired, so s12 can point forward to s13 and s13
        // back to s12. The item, shield, skill and mines groups below follow the same pattern.
        TutorialStep12 s12 = Step<TutorialStep12>(engine, ++step);
        TutorialStep13 s13 = Step<TutorialStep13>(engine, ++step);
        s12.Inventory = inventory;
        s12.WeaponList = weaponList;
        s12.CloseButton = (RectTransform)inventoryClose.transform;
        s12.WeaponTabButton = weaponTab;
        s12.WeaponUpgradeInfo = Page("Step12Weapon", pages, "Tutorial/TutorialMessage10");
        s12.PrevStep = s11;
        s12.NextStep = s13;
        s13.Step12 = s12.gameObject;
        s13.TutorialPanel = Page("Step13Done", pages, "Tutorial/TutorialMessage11");

        TutorialStepTargeting targeting = Step<TutorialStepTargeting>(engine, ++step);
        targeting.delay = 2f;
        targeting.InfoPanel = Page("TargetingInfo", pages, "Tutorial/TutorialTargeting");
        targeting.Helper = targetHelper;
        targeting.MainCanvas = uiCanvas;
        targeting.MainCamera = GameScene.MainCamera;

        TutorialStepSalvaging salvaging = Step<TutorialStepSalvaging>(engine, ++step);
        salvaging.InfoPanel = Page("SalvagingInfo", pages, "Tutorial/TutorialSalvaging");
        salvaging.LookingType = Wreck.Types.Money;
        salvaging.delay = 1f;

        TutorialStepInventoryItem1 item1 = Step<TutorialStepInventoryItem1>(engine, ++step);
        TutorialStepInventoryItem2 item2 = Step<TutorialStepInventoryItem2>(engine, ++step);
        item1.InventoryItemButton = inventoryButton;
        item1.Inventory = inventory;
        item1.GeneratorTabButton = generatorTab;
        item1.CloseButton = inventoryClose;
        item1.InfoPanel = Page("Item1Info", pages, "Tutorial/TutorialMessage12");
        item1.NextStep = item2;
        item2.Inventory = inventory;
        item2.GeneratorTabButton = generatorTab.GetComponent<Button>();
        item2.GeneratorList = generatorList;
        item2.CloseButton = (RectTransform)inventoryClose.transform;
        // The equip button of the detail panel built in BuildDetails.
        item2.ActivateButton = details.ActivateButton;
        item2.InventorySummary = Page("Item2Summary", pages, "Tutorial/TutorialMessage13");
        item2.InventoryActivationDesc = Page("Item2Desc", pages, "Tutorial/TutorialMessage13");
        item2.InventoryActivationSet = Page("Item2Set", pages, "Tutorial/TutorialMessage13");

        TutorialStepShield1 shield1 = Step<TutorialStepShield1>(engine, ++step);
        TutorialStepShield2 shield2 = Step<TutorialStepShield2>(engine, ++step);
        TutorialStepShield3 shield3 = Step<TutorialStepShield3>(engine, ++step);
        shield1.ShieldTabButton = shieldTab;
        shield1.Inventory = inventory;
        shield1.InventoryItemButton = inventoryButton;
        shield1.CloseButton = (RectTransform)inventoryClose.transform;
        shield1.NextStep = shield2;
        shield1.delay = 1f;
        shield1.ShieldUpgrade = Page("Shield1Info", pages, "Tutorial/TutorialUpgradeEquipment");
        shield2.Inventory = inventory;
        shield2.ShieldList = shieldList;
        shield2.CloseButton = (RectTransform)inventoryClose.transform;
        shield2.PrevTutorStep = shield1.gameObject;
        shield2.NextStep = shield3;
        shield3.TutorialStep = shield2;
        shield3.Inventory = inventory;
        shield3.TutorialPanel = Page("Shield3Info", pages, "Tutorial/TutorialMessage11");

        TutorialStepSkill skill = Step<TutorialStepSkill>(engine, ++step);
        TutorialStepSkill2 skill2 = Step<TutorialStepSkill2>(engine, ++step);
        // The trigger is the module button that FirstPrizeSkillButton picks from the buttons
        // BuildSkills made.
        skill.TriggerButton = FirstPrizeSkillButton();
        skill.TriggerButtonRT = (RectTransform)skill.TriggerButton.transform;
        skill.SkillManagerButton = skillManagerButton;
        skill.SkillManagerButtonRT = (RectTransform)skillManagerButton.transform;
        skill.Manager = skillManager;
        skill.CloseButton = (RectTransform)skillManagerClose.transform;
        skill.skill_button = skillButtons[2];
        // Skill button 2 and the placeholder image that covers it.
        skill.SkillButton3Placeholder = skillButton2Placeholder;
        skill.NextStep = skill2;
        skill2.TutorialStep = skill;
        skill2.TutorialPanel = Page("Skill2Info", pages, "Tutorial/TutorialMessage12");
        skill2.TutorialPanelJumpDescription = Page("Skill2Jump", pages, "Tutorial/TutorialMessage13");
        skill2.StoreButton = storeButton;

        TutorialStepOfficers1 officers = Step<TutorialStepOfficers1>(engine, ++step);
        officers.FleetPanelButton = fleetPanelButton;
        officers.FleetPanel = fleetPanel;
        officers.SkillsTab = skillsTab;
        officers.OfficersTab = officersTab;
        officers.FirstOfficer = firstOfficer;
        officers.OfficerUpgradeButton = officerUpgrade;
        // The officers lesson gets the buttons and tabs that BuildFleet stored.
        officers.CloseButton = fleetClose;

        TutorialStepRaid1 raid1 = Step<TutorialStepRaid1>(engine, ++step);
        raid1.TutorialPanelRaid1 = Page("Raid1Info", pages, "Tutorial/TutorialMessage13");
        raid1.Raid_Panel = raidPanel;
        raid1.RaidPanelButton = raidPanelButton;
        raid1.RaidStartButton = raidStartButton;
        // The Start button of the raid summary panel.
        raid1.RaidInfoStartButton = raidInfo.PrestigeButton;

        TutorialStepRaid2 raid2 = Step<TutorialStepRaid2>(engine, ++step);
        raid2.TutorialPanelRaid2 = Page("Raid2Info", pages, "Tutorial/TutorialMessage13");
        raid2.Raid_Panel = raidPanel;
        raid2.RaidPanelButton = raidPanelButton;
        raid2.RaidStoreTab = raidStoreTab;

        Step<TutorialStepOffline>(engine, ++step).TutorialPanelOffline = Page("OfflineInfo", pages, "Tutorial/TutorialMessage9");

        TutorialMines1 mines1 = Step<TutorialMines1>(engine, ++step);
        TutorialMines2 mines2 = Step<TutorialMines2>(engine, ++step);
        TutorialMines3 mines3 = Step<TutorialMines3>(engine, ++step);
        mines1.InfoPanel = Page("Mines1Info", pages, "Tutorial/TutorialMinesIntro");
        mines2.InfoPanel = Page("Mines2Info", pages, "Tutorial/TutorialMinesHacked");
        mines2.minefiled = GameScene.Mines;
        // A layer index n becomes the bitmask 1 << n; index 8, for instance, gives 256.
        mines2.start_layer = 1 << Prefabs.MinesHiddenLayer;
        mines2.new_layer = 1 << Prefabs.MinesLayer;
        mines3.PrevStep = mines2;
        mines3.InfoPanel = Page("Mines3Info", pages, "Tutorial/TutorialBossFightReminder");
        mines3.minefield = GameScene.Mines;
        mines3.delay = 1f;

        TutorialStepLevelComplete complete = Step<TutorialStepLevelComplete>(engine, ++step);
        // The last step, numbered 30, with LevelRun 3 and TrackAsFinish on.
        complete.LevelRun = 3;
        complete.TrackAsFinish = true;

        // One-off hints outside the step chain.
        GameObject reminders = Obj("TutorialReminders", Canvas);
        // These hints are components on one object and get no StepNum.
        TutorialCallTheBossReminder bossReminder = Add<TutorialCallTheBossReminder>(reminders);
        // The boss reminder uses LevelsRun 2, MinLevelProgress 20 and a strength modifier of 1.
        bossReminder.LevelsRun = 2;
        bossReminder.call_the_boss_button = levelProgress.CallTheBossButton;
        bossReminder.UILayer = layer;
        bossReminder.InfoPanel = Page("BossReminderInfo", pages, "Tutorial/TutorialCallTheBossReminder");
        bossReminder.MinLevelProgress = 20;
        bossReminder.BossStrenghtModifier = 1f;
        TutorialEqupmentUpgradeReminder equipment = Add<TutorialEqupmentUpgradeReminder>(reminders);
        // The equipment and weapon reminders share MaxLevel 10, the inventory button and the
        // lesson layer.
        equipment.MaxLevel = 10;
        equipment.InventoryOpenButton = inventoryButton;
        equipment.UILayer = layer;
        equipment.InfoPanel = Page("EquipmentReminderInfo", pages, "Tutorial/TutorialUpgradeEquipment");
        TutorialWeaponUpgradeReminder weapon = Add<TutorialWeaponUpgradeReminder>(reminders);
        weapon.MaxLevel = 10;
        weapon.InventoryOpenButton = inventoryButton;
        weapon.WeaponTab = weaponTab;
        weapon.UILayer = layer;
        weapon.InfoPanel = Page("WeaponReminderInfo", pages, "Tutorial/TutorialUpgradeWeaponReminder");

        GameObject testLab = Obj("TestLabController");
        // TestLabController gets the lesson layer.
        Add<TestLabController>(testLab).tutor_hover = layer;
    }

    static T Step<T>(GameObject engine, int number) where T : TutorialStepBase
    {
        // The child is named after the step type, for example "TutorialStep4", and sits under the
        // engine object.
        T step = Add<T>(Obj(typeof(T).Name, engine.transform));
        step.StepNum = number;
        return step;
    }

    /// <summary>A lesson page: while shown it puts the officer and the message on the tutorial panel.</summary>
    static GameObject Page(string name, RectTransform pages, string term)
    {
        // A zero-size child of TutorialPages.
        RectTransform page = Ui(name, pages, 0f, 0f, 0f, 0f);
        TutorPanelSetup setup = Add<TutorPanelSetup>(page.gameObject);
        // Reads tutorialPanel, so this must be called after BuildTutorial sets it.
        setup.TargetPanel = tutorialPanel;
        setup.Message = Term(term);
        // Every page is filled under the one key "TutorPanelSetup", whatever the page's name.
        Assets.Apply(setup, "TutorPanelSetup");
        // Built inactive.
        page.gameObject.SetActive(false);
        return page.gameObject;
    }

    /// <summary>The EventTrigger that calls the method whenever the language changes.</summary>
    static void OnLanguageChange(GameObject go, UnityAction call)
    {
        // Each call adds a new trigger to the object, all listening to the same
        // "LocalizationChangeEvent" asset.
        EventTrigger trigger = Add<EventTrigger>(go);
        trigger.Event = Assets.Get<EventObject>("LocalizationChangeEvent");
        trigger.Trigger = new UnityEvent();
        // Added as a persistent listener, so the call is kept with the event's serialized data.
        UnityEditor.Events.UnityEventTools.AddPersistentListener(trigger.Trigger, call);
    }

    // ------------------------------------------------------------------ dynamic canvas

    /// <summary>
    /// The canvas of things that follow the play field (HP bars, the target marker) and of the
    /// reward particles; it takes no taps.
    /// </summary>
    static void BuildDynamicCanvas()
    {
        dynamicCanvas = Ui("DynamicCanvas", null, 540f, 960f, 1080f, 1920f);
        // Only a Canvas and no GraphicRaycaster, which is why nothing on it takes taps.
        Add<Canvas>(dynamicCanvas.gameObject);

        RectTransform bars = Ui("HPBars", dynamicCanvas);
        HPBarsController hpBars = Add<HPBarsController>(bars.gameObject);
        hpBars.HPBarPrefab = Prefabs.HPBar.transform;
        // The player's bar is built by hand like Bar (one fill, both speeds 2). It also carries
        // the data getter and the follow component, offset 40 below, and starts hidden.
        RectTransform playerBar = Ui("PlayerHP", bars, 0f, 0f, 100f, 12f);
        EnergyBar playerEnergy = Add<EnergyBar>(playerBar.gameObject);
        EnergyBarDesc fill = new EnergyBarDesc();
        fill.Bar = Image("Fill", playerBar, 0f, 0f, 100f, 12f);
        fill.DowngradeSpeed = 2f;
        fill.UpgradeSpeed = 2f;
        playerEnergy.Bars = new EnergyBarDesc[] { fill };
        hpBars.PlayerDataGetter = Add<HPBarDataGetter>(playerBar.gameObject);
        hpBars.PlayerHP = Add<EnergyBarFollowObject>(playerBar.gameObject);
        hpBars.PlayerHP.offset = new Vector3(0f, -40f, 0f);
        playerBar.gameObject.SetActive(false);

        RectTransform marker = Ui("MainTargetMarker", dynamicCanvas, 0f, 0f, 80f, 80f);
        MainTargetMarker targetMarker = Add<MainTargetMarker>(marker.gameObject);
        // The marker is sized 80 for minions and 160 for bosses.
        targetMarker.MinionSize = 80f;
        targetMarker.BossSize = 160f;
        targetMarker.MainCanvas = uiCanvas;
        targetMarker.MainCamera = GameScene.MainCamera;
        Image("Frame", marker, 0f, 0f, 80f, 80f);

        RectTransform particles = Ui("UIParticleManager", dynamicCanvas, 0f, 0f, 0f, 0f);
        UIParticleManager manager = Add<UIParticleManager>(particles.gameObject);
        // ToArray copies the list at this point. BuildHud is the only place that adds to it, so
        // every handler is already in.
        manager.ArriveHandlers = handlers.ToArray();
        // Each particle prefab is looked up in Prefabs.Particles by name.
        manager.MoneyUIParticle = Prefabs.Particles["UIParticle_Money"].transform;
        manager.XPUIParticle = Prefabs.Particles["UIParticle_XP"].transform;
        manager.GemsUIParticle = Prefabs.Particles["UIParticle_Gems"].transform;
        manager.TokensUIParticle = Prefabs.Particles["UIParticle_Tokens"].transform;
        manager.PreTokensUIParticle = Prefabs.Particles["UIParticle_PreTokens"].transform;
        manager.MedalUIParticle = Prefabs.Particles["UIParticle_Medal"].transform;
        manager.BossBoxUIParticle = Prefabs.Particles["UIParticle_BossBox"].transform;
        manager.InventoryItemUIParticle = Prefabs.Particles["UIParticle_InventoryItem"].transform;
        manager.AdsChestUIParticle = Prefabs.Particles["UIParticle_AdsChest"].transform;
        manager.SkillUIParticle = Prefabs.Particles["UIParticle_Skill"].transform;
    }
}
