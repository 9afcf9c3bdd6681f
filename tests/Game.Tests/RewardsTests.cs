// Level-up prizes, skills, officers, escort ships, the notification bar and achievements, played
// through the HUD, the fleet panel and the reward pop-up.
using System;
using GameLogicEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the reward systems through the screens a player uses. XP particles raise the level, each
/// level-up queues a notification on the bar, and tapping its slot and then the pop-up's icon hands
/// out the prize. Tap, LevelUp and TakeNotification act on the one running game, so each test first
/// calls StartGame, and the order of level-ups decides which prize comes next. Other tests buy
/// officer levels with medals, level escort ships from blueprints and put them in the fleet, and
/// check what Save and Restart keep, unclaimed notifications included.
/// </summary>
public class RewardsTests : GameTest
{
    /// <summary>
    /// Taps the object, answering the tutorial's prompts first, as a player would, until the tap
    /// has done what it should (a prompt coming up during a tap takes it).
    /// </summary>
    static void Tap(string target, Func<bool> done, Action beforeTap = null)
    {
        // Up to ten tries, with done checked before each, so a tap that has already worked is
        // never repeated. Prompts are answered before every click because one that is open during
        // a click would take it.
        for (int i = 0; i < 10 && !done(); i++)
        {
            AnswerPrompts();
            if (beforeTap != null)
            {
                // Runs after the prompts and just before the click, so whatever it records is the
                // state right before the tap that may succeed.
                beforeTap();
            }
            GameHost.Command("click " + target);
        }
        // Ten tries without the expected change fail the test with the tapped path.
        Assert.True(done(), "tapping " + target + " did nothing");
    }

    /// <summary>Sends XP particles that lift the player one level, as kills do, and waits for the level-up.</summary>
    static void LevelUp()
    {
        int level = Player.GetPlayerLevel();
        // Sends the XP still missing to the next level plus 3, so the total lands 3 past the
        // threshold: with 100 needed and 40 held it sends 63.
        UIParticleManager.Instance.CreateCurrencyUIparticles(Player.GetNextLevelXP() - Player.XP.Get() + 3, 0f, 1, 0f,
            GameHost.Find("GemsCounter").transform, UIParticleManager.CurrencyType.XP);
        // Waits up to 10 s of play for exactly one level more, so a jump of two levels also fails.
        Assert.True(PlayUntil(() => Player.GetPlayerLevel() == level + 1, 10f));
    }

    /// <summary>Taps the notification slot of the queue, then the reward pop-up's icon; returns the gems the icon paid.</summary>
    static double TakeNotification(Notification.Priority priority)
    {
        NotificationQueue queue = NotificationPanel.Instance.GetQueue(priority);
        Assert.NotNull(queue.itsPlace);
        Tap(GameHost.PathOf(queue.itsPlace.transform), () => CongratulationPanel.Instance.isActive());
        double gems = 0;
        // The gem count is read again before each try at the icon, so the difference returned
        // covers only the tap that closed the pop-up: 100 before and 110 after gives 10.
        Tap("GameUICanvas/CongratulationPanel/IconButton", () => !CongratulationPanel.Instance.isActive(), () => gems = Player.GetHardCurrency());
        return Player.GetHardCurrency() - gems;
    }

    static Button SkillManagerButton(int i)
    {
        return SkillManager.Instance.Buttons[i].button;
    }

    [Fact]
    public void LevelUpsPayEveryKindOfPrizeFromTheNotificationBar()
    {
        StartGame();
        // The third skill button stays off until the first level-up prize is taken.
        Assert.False(SkillManagerButton(2).interactable);

        LevelUp();
        TakeNotification(Notification.Priority.LevelUp);
        Assert.True(SkillManagerButton(2).interactable);

        LevelUp();
        // The second prize is paid in gems, 10 of them.
        Assert.Equal(10, TakeNotification(Notification.Priority.LevelUp));

        LevelUp();
        TakeNotification(Notification.Priority.LevelUp);
        // The third prize raises the first officer to level 2.
        Assert.Equal(2, Player.Officers[0].Level);

        LevelUp();
        TakeNotification(Notification.Priority.LevelUp);
        // The fourth prize raises the first ability to level 2.
        Assert.Equal(2, GameConfig.Instance.GetAbilityDesc(0).GetLevel());

        LevelUp();
        TakeNotification(Notification.Priority.LevelUp);
        // The fifth ends at 6 officer medals; RunUntil gives them up to 10 s to arrive after the
        // pop-up has closed.
        Assert.True(RunUntil(() => Player.OfficerMedals.Get() == 6, 10f));

        // Five level-ups from level 1 reach level 6, and every notification taken has left its
        // queue.
        Assert.Equal("6 level", Text("PlayerLevelText"));
        Assert.Equal(0, NotificationPanel.Instance.GetQueueLenth(Notification.Priority.LevelUp));
    }

    [Fact]
    public void SkillsGoIntoTheirSlotsFireAndCoolDownWhileEmptySlotsStayClosed()
    {
        StartGame();
        PlayToLevel(1);
        // The level changes reset the slots; the empty third one stays closed.
        Assert.Equal(AbilitySlot.AbilityStates.Closed, Player.Abilities[2].CurrentState);
        Assert.False(Shown("SkillButton2"));

        // The boss's XP brings the first level-up prize, the drones; their lesson puts them into
        // the third slot.
        Assert.True(PlayUntil(() => Player.GetPlayerLevel() == 2, 20f));
        TakeNotification(Notification.Priority.LevelUp);
        // Polled for up to 10 s until the third slot holds an ability and its button is shown.
        Assert.True(PlayUntil(() => Player.Abilities[2].WorkAbility != null && Shown("SkillButton2"), 10f));
        Assert.Equal("Ability_2_Drones", Player.Abilities[2].WorkAbility.ID);

        AbilitySlot slot = Player.Abilities[0];
        // The skill is fired only while it is ready, the journey is in battle and at least one
        // enemy is alive.
        Assert.True(PlayUntil(() => slot.isReady() && Engine.Instance.CurrentState == Engine.JourneyStates.Battle
            && Engine.Instance.world.GetCurrentLevel().Enemies.Exists(e => e.isAlive()), 20f));
        // An open inventory panel is closed before each try, so the tap goes to the skill button.
        Tap("SkillButton0", () => !slot.isReady(), () =>
        {
            if (Shown("InventoryPanel/CloseButton"))
            {
                GameHost.Command("click InventoryPanel/CloseButton");
            }
        });
        Assert.True(RunUntil(() => slot.CurrentState == AbilitySlot.AbilityStates.Cooldown, 10f));
        GameHost.Frame();
        double effect = Private<double>(slot, "Effect");
        // Effect must reach at least a third of the skill damage: with a GetSkillDamage(0) of 300
        // it must be 100 or more.
        Assert.True(effect >= Engine.Instance.GetSkillDamage(0) / 3);
        Assert.False(GameHost.Find("SkillButton0").GetComponent<Button>().interactable);
        Assert.True(GameHost.Find("SkillButton0/CooldownText").GetComponent<TextMeshProUGUI>().enabled);

        // The end of the cooldown raises Ready.
        bool ready = false;
        slot.dispatcher.AddListener(e => ready |= e == (int)AbilitySlot.EventTypes.Ready);
        Assert.True(RunUntil(() => slot.isReady(), 20f));
        Assert.True(ready);
    }

    [Fact]
    public void OfficerUpgradesSpendMedalsAndStopAtTheTopLevel()
    {
        StartGame();
        Officer officer = Player.Officers[0];
        double damage = BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage);

        // The first medals start the officers lesson, which promotes the first officer.
        Player.OfficerMedals.Add(25);
        // 25 medals go in and 23 remain, so the lesson's promotion to level 2 costs 2; the wait
        // also requires the fleet panel to be closed again.
        Assert.True(PlayUntil(() => officer.Level == 2 && !Shown("FleetPanel"), 20f));
        Assert.Equal(23, Player.OfficerMedals.Get());

        Tap("FleetPanelButton", () => Shown("OfficerUpgradeButton"));
        for (int level = 3; level <= 5; level++)
        {
            Tap("OfficerUpgradeButton", () => officer.Level == level);
        }
        // The expected spend is 2 + 4 + 6 + 8 for levels 2 to 5, which leaves 5 of the 25, and
        // level 5 adds 10 to the damage bonus read before any promotion.
        Assert.Equal(25 - (2 + 4 + 6 + 8), Player.OfficerMedals.Get());
        Assert.Equal(damage + 10, BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage));
        Assert.EndsWith(": 5 level", Text("OfficerInfo"));

        // At the top level the upgrade is refused and the medals stay.
        bool tapped = false;
        // Nothing in the game changes at the top level, so a listener on the button itself tells
        // Tap that the click landed.
        GameHost.Find("OfficerUpgradeButton").GetComponent<Button>().onClick.AddListener(() => tapped = true);
        Tap("OfficerUpgradeButton", () => tapped);
        Assert.Equal(5, officer.Level);
        Assert.Equal(5, Player.OfficerMedals.Get());
    }

    [Fact]
    public void EscortShipLevelsAndFleetStateShowOnItsButton()
    {
        StartGame();
        EscortShip dragon = Player.EscortShips[0];
        double damage = BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage);
        // 25 blueprints still leave the ship at level 1, while 30 bring it to level 2 and add 15
        // to the damage bonus.
        dragon.AddBlueprints(10);
        dragon.AddBlueprints(15);
        Assert.Equal(1, dragon.Level);
        dragon.AddBlueprints(5);
        Assert.Equal(2, dragon.Level);
        Assert.Equal(damage + 15, BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage));

        Tap("FleetPanelButton", () => Shown("FleetPanel"));
        Tap("EscortsTab", () => Shown("EscortShipButton_Dragon"));
        EscortShipButton button = GameHost.Find("EscortShipButton_Dragon").GetComponent<EscortShipButton>();
        // The number of gold stars equals the level, and the fleet indicator stays off until the
        // ship is taken.
        Assert.Equal(2, Array.FindAll(button.Stars, s => s.sprite == button.GoldStar).Length);
        Assert.False(button.FleetIndicator.activeSelf);

        // A tap takes the open ship into the fleet: it flies along at its anchor on the player's ship.
        Tap("EscortShipButton_Dragon", () => button.FleetIndicator.activeSelf);
        ShipRoot ship = Player.GetShipRoot();
        Assert.Equal(new[] { dragon.Ship }, ship.EscortShips);
        Vector3 start = ship.transform.position;
        // The condition never holds, so this always plays the full 5 s; in that time the ship must
        // move more than 20 units while the escort stays within 5 of its anchor.
        PlayUntil(() => false, 5f);
        Assert.True(Vector3.Distance(start, ship.transform.position) > 20f);
        Assert.True(Vector3.Distance(dragon.Ship.transform.position, dragon.Ship.Anchor.position) < 5f);
        // Tapping the closed Falcon counts as done once the Dragon button's ActiveIndicator goes
        // off; the Falcon stays closed and the fleet keeps its one ship.
        Tap("EscortShipButton_Falcon", () => !button.ActiveIndicator.enabled);
        Assert.Equal(EscortShip.States.Closed, Player.EscortShips[1].CurrentState);
        Assert.Single(ship.EscortShips);

        SaveLoader.Instance.Save();
        Restart();
        dragon = Player.EscortShips[0];
        Assert.Equal(EscortShip.States.InFleet, dragon.CurrentState);
        Assert.Equal(new[] { dragon.Ship }, Player.GetShipRoot().EscortShips);

        Tap("FleetPanelButton", () => Shown("FleetPanel"));
        Tap("EscortsTab", () => Shown("EscortShipButton_Dragon"));
        button = GameHost.Find("EscortShipButton_Dragon").GetComponent<EscortShipButton>();
        GameObject escort = dragon.Ship.gameObject;
        Tap("EscortShipButton_Dragon", () => !button.FleetIndicator.activeSelf);
        Assert.Empty(Player.GetShipRoot().EscortShips);
        Assert.False(escort.activeSelf);
    }

    [Fact]
    public void UntakenLevelUpPrizeWaitsInItsSlotAcrossARestart()
    {
        StartGame();
        LevelUp();
        Assert.Equal(1, NotificationPanel.Instance.GetQueueLenth(Notification.Priority.LevelUp));
        // The untaken notification is saved with the game, and its prize is applied only when it
        // is taken after the restart.
        SaveLoader.Instance.Save();

        Restart();
        Assert.Equal(1, NotificationPanel.Instance.GetQueueLenth(Notification.Priority.LevelUp));
        Assert.False(SkillManagerButton(2).interactable);
        TakeNotification(Notification.Priority.LevelUp);
        Assert.True(SkillManagerButton(2).interactable);
    }

    [Fact]
    public void AchievementTiersArePaidOnceAndUnclaimedOnesReturnAfterARestart()
    {
        StartGame();
        Player.Money.Add(150000);
        Assert.True(PlayUntil(() => NotificationPanel.Instance.GetQueueLenth(Notification.Priority.Achievement) == 2, 5f));

        Assert.Equal(2, TakeNotification(Notification.Priority.Achievement));
        Tap("AchievementsButton", () => Shown("AchievementsPanel"));
        Assert.Equal("2", Text("AchievementsPanel/Value"));
        Assert.Equal("42", Text("AchievementsPanel/Total"));

        Restart();
        // No Save precedes this Restart: the claimed tier does not come back, while the unclaimed
        // one does and pays 5.
        Assert.Equal(1, NotificationPanel.Instance.GetQueueLenth(Notification.Priority.Achievement));
        Assert.Equal(5, TakeNotification(Notification.Priority.Achievement));
        Assert.Equal(0, NotificationPanel.Instance.GetQueueLenth(Notification.Priority.Achievement));
    }
}
