// The boss fight, its loot box, death and respawn, and the shield-repair offer.
using GameLogicEngine;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    /// <summary>
    /// Starts from a save of a new game moved to the given level and progress (reached that far,
    /// every lesson done, the given shield repairs).
    /// </summary>
    void RestartOn(int level, int progress, int shieldRepairs = 2)
    {
        StartFromSave(save =>
        {
            save.WorldLevel = level;
            save.WorldLevelProgress = progress;
            save.ShieldRepairs = shieldRepairs;
            save.TotalStats.Add(ActorStatistics.Items.MaxLevel, level);
        });
        Assert.Equal(level, Engine.Instance.world.CurrentLevel);
    }

    /// <summary>In battle with the level's fade-in over, so taps reach the UI.</summary>
    static bool ScreenClear()
    {
        return Engine.Instance.CurrentState == Engine.JourneyStates.Battle && SceneFadePanel.Instance.CurrentState == SceneFadePanel.States.FadedIn;
    }

    /// <summary>Waits for the call-the-boss button of a finished boss level and taps it.</summary>
    static Enemy CallTheBoss()
    {
        Assert.True(RunUntil(() => Shown("CallTheBossButton") && ScreenClear(), 15f));
        GameHost.Command("click CallTheBossButton");
        Assert.Equal(Engine.JourneyStates.BossFight, Engine.Instance.CurrentState);
        return Engine.Instance.world.GetCurrentLevel().Boss;
    }

    /// <summary>Drops the shield to its last point; the next hits take it to 0.</summary>
    static void WaitForRepairOffer()
    {
        Engine.Instance.Player.SetHP(1);
        Assert.True(RunUntil(() => Shown("ShieldRepairOffer"), 10f));
        Assert.Equal(0, Engine.Instance.Player.GetHP());
    }

    [Theory]
    [InlineData(8, "Boss_Wave(Clone)", "Ability_Wave(Clone)")]
    [InlineData(11, "Boss_Torpedo(Clone)", "BossAbility_Torpedo(Clone)")]
    public void CalledBossWarpsInAndItsAbilitySummonsMinions(int level, string ship, string abilityEffect)
    {
        RestartOn(level, 20);
        Enemy boss = CallTheBoss();
        Assert.True(RunUntil(() => boss.Root.GetState() == ShipRoot.ShipStates.Battle, 3f));
        Assert.Equal(ship, boss.Root.name);
        Assert.NotNull(GameHost.Find("BossHpBar"));
        Assert.Equal(0, Engine.Instance.world.GetCurrentLevel().CalcAliveMinions());

        // The player steers away from the boss. One cooldown after it appeared the boss has kept up,
        // closes in (the wave boss rushes, the torpedo boss aims and charges), fires its ability
        // near the player and calls a group of minions.
        Vector2 away = new Vector2(1080f, 1920f) - GameHost.ScreenPoint(boss.Root.gameObject);
        GameHost.Tap(away, 0f);
        Assert.True(RunUntil(() => Engine.Instance.world.GetCurrentLevel().CalcAliveMinions() > 0, 30f));
        Assert.True(RunUntil(() => Shown(abilityEffect), 1f));
        Assert.True(RunUntil(() => Engine.Instance.world.GetCurrentLevel().Enemies.Exists(e => e.isAlive() && e.Root.GetState() == ShipRoot.ShipStates.Battle), 3f));
        Assert.Equal(Engine.JourneyStates.BossFight, Engine.Instance.CurrentState);
        Assert.True(boss.isAlive());
    }

    [Fact]
    public void KilledBossPaysAndDropsABoxWhoseSecondTapPutsTheItemInTheInventory()
    {
        RestartOn(2, 20);
        PlayerActor player = Engine.Instance.Player;
        double preTokens = player.PreTokens.Get();
        CallTheBoss();
        Assert.True(RunUntil(() => Engine.Instance.world.CurrentLevel == 3, 60f));
        Assert.Equal(1, player.TotalStats.Get(ActorStatistics.Items.BossesKilled));
        Assert.True(player.PreTokens.Get() > preTokens);

        // The box flies to the notification slots and opens itself; the upgrade hint of the new
        // level, if it came up, is answered first (it opens the inventory, which is closed again).
        NotificationQueue boxes = NotificationPanel.Instance.GetQueue(Notification.Priority.BossItem);
        Assert.Single(boxes.queue);
        InventoryItem item = ((BossItemNotification)boxes.queue[0]).Item;
        Assert.True(RunUntil(() => Shown("CongratulationPanel/IconButton") && ScreenClear(), 10f));
        AnswerPrompts();
        GameHost.Command("click InventoryPanel/CloseButton");
        Assert.EndsWith("CongratulationPanel/IconButton", GameHost.Command("click CongratulationPanel/IconButton"));
        Assert.Equal(1, player.TotalStats.Get(ActorStatistics.Items.ChestOpend));
        Assert.DoesNotContain(item, player.PlayerInventory.GetItemsList(item.Type));

        GameHost.Command("click CongratulationPanel/IconButton");
        Assert.Null(GameHost.Find("CongratulationPanel"));
        Assert.Empty(boxes.queue);
        Assert.True(RunUntil(() => player.PlayerInventory.GetItemsList(item.Type).Contains(item), 5f));
        Assert.Equal(InventoryItem.States.Undiscovered, item.State);
    }

    [Fact]
    public void DeathOutsideABossFightRestartsTheSameLevelWithANewGroup()
    {
        RestartOn(4, 5);
        Engine engine = Engine.Instance;
        Assert.True(RunUntil(() => engine.CurrentState == Engine.JourneyStates.Battle, 10f));
        engine.Player.SetHP(1);
        Assert.True(RunUntil(() => engine.CurrentState == Engine.JourneyStates.Death, 10f));
        int progress = engine.world.GetCurrentLevel().Progress;
        Assert.NotNull(GameHost.Find("DeathInfoPanel"));

        // The death screen's clip ends with OnAnimationEnd, which starts the battle again.
        Assert.True(RunUntil(() => engine.CurrentState == Engine.JourneyStates.Battle, 15f));
        Assert.Null(GameHost.Find("DeathInfoPanel"));
        Assert.Equal(4, engine.world.CurrentLevel);
        Assert.Equal(progress, engine.world.GetCurrentLevel().Progress);
        Assert.Equal(engine.Player.CalcMaxHP(), engine.Player.GetHP());
        Assert.True(engine.world.GetCurrentLevel().CalcAliveMinions() > 0);
    }

    [Fact]
    public void RepairOfferRepairsFreeThenForGemsAndOpensTheShopWithoutThem()
    {
        RestartOn(8, 20, 1);
        PlayerActor player = Engine.Instance.Player;
        CallTheBoss();
        WaitForRepairOffer();
        Assert.Contains("ShieldRepairOffer/FreeButton/HowMuchOwn: 1", GameHost.Screen());
        Assert.Null(GameHost.Find("ShieldRepairOffer/PaidButton"));
        GameHost.Command("click ShieldRepairOffer/FreeButton");
        Assert.Equal(0, player.ShieldRepairs.Get());
        Assert.InRange(player.GetHP(), player.GetMaxHP() * 0.45, player.GetMaxHP() * 0.5);
        Assert.Equal(Engine.JourneyStates.BossFight, Engine.Instance.CurrentState);

        // No repairs left: the next one costs 10 gems; without them the shop opens instead.
        WaitForRepairOffer();
        Assert.Contains("ShieldRepairOffer/PaidButton/HowMuchCost: 10", GameHost.Screen());
        GameHost.Command("click ShieldRepairOffer/PaidButton");
        Assert.Equal(0, player.GetHP());
        Assert.NotNull(GameHost.Find("ShieldRepairOffer"));
        Assert.NotNull(GameHost.Find("ShopPanel"));
        GameHost.Command("key Escape");
        Assert.Null(GameHost.Find("ShopPanel"));
        player.AddHardCurrency(15);
        GameHost.Command("click ShieldRepairOffer/PaidButton");
        Assert.Equal(5, player.GetHardCurrency());
        Assert.True(player.GetHP() > 0);
        Assert.Null(GameHost.Find("ShieldRepairOffer"));

        // The price doubles with each repair bought on the level.
        WaitForRepairOffer();
        Assert.Contains("ShieldRepairOffer/PaidButton/HowMuchCost: 20", GameHost.Screen());
    }

    [Fact]
    public void DecliningTheRepairKillsThePlayerAndTheBossComesBackAsStrongAsBefore()
    {
        RestartOn(8, 20);
        Enemy boss = CallTheBoss();
        double maxHP = boss.MaxHP;
        double damage = boss.Damage;
        Assert.True(maxHP > Engine.Instance.world.GetCurrentLevel().GetData().BossHP);
        WaitForRepairOffer();
        GameHost.Command("click ShieldRepairOffer/DeclineButton");
        Assert.Equal(Engine.JourneyStates.Death, Engine.Instance.CurrentState);
        Assert.Equal(2, Engine.Instance.Player.ShieldRepairs.Get());

        Assert.True(RunUntil(() => Engine.Instance.CurrentState == Engine.JourneyStates.Battle, 20f));
        Assert.Equal(8, Engine.Instance.world.CurrentLevel);
        Assert.Same(boss, CallTheBoss());
        Assert.Equal(maxHP, boss.MaxHP);
        Assert.Equal(maxHP, boss.GetHP());
        Assert.Equal(damage, boss.Damage);
    }
}
