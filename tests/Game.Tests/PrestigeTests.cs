// Prestige from the raid summary, and the research bonuses bought with its tokens in the raid panel.
using System;
using System.Linq;
using GameLogicEngine;
using UnityEngine;
using Xunit;

public class PrestigeTests : GameTest
{
    /// <summary>Answers any tutorial prompt first, as a player would, then taps the object.</summary>
    static void Press(string target)
    {
        // Prompts are answered first, because a tutorial prompt would otherwise take the tap.
        AnswerPrompts();
        string said = GameHost.Click(target, 0f);
        Assert.True(said.Contains(target), said);
    }

    [Fact]
    public void PrestigeFromTheRaidSummaryStartsAgainAtLevelOneAndPaysTokensAndNullElements()
    {
        int damageBonus = 0;
        StartFromSave(save =>
        {
            // The baseline is read in the save callback, before the weapon bonus added below is
            // applied.
            damageBonus = BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage);
            save.WorldLevel = 21;
            save.PreTokens = 97;
            save.PreNullElements = 2;
            save.SessionStats.Add(ActorStatistics.Items.BossesKilled, 3);
            save.SessionStats.Add(ActorStatistics.Items.LevelsRun, 29);
            save.SessionStats.Add(ActorStatistics.Items.RareItemsFounded, 2);
            ItemBonusDesc damage = GameConfig.Instance.InventoryItemsConfig.Bonuses.First(b => b.Type == ItemBonus.BonusTarget.Damage);
            save.inventory.First(item => item.State == InventoryItem.States.Active && item.Type == InventoryItem.ItemTypes.Weapon)
                .Bonuses.Add(new ItemBonus(damage, 50).ToSaveDesc());
        });
        Engine engine = Engine.Instance;
        // The added 50 shows that the active weapon's bonus is registered after loading.
        Assert.Equal(damageBonus + 50, BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage));

        Press("RaidPanelButton");
        Press("RaidStartButton");
        // The four labels show, in order, the bosses, big bosses, items and data tokens the
        // prestige would pay.
        Assert.Equal(new[] { "3", "1", "2", "97" }, new[] { "Bosses", "BigBosses", "Items", "Data" }.Select(n => Text("RaidInfoPanel/" + n)));
        Press("PrestigeButton");

        Assert.Equal(Engine.JourneyStates.Prestige, engine.CurrentState);
        Assert.Equal(1, engine.world.CurrentLevel);
        Assert.Equal(1, engine.Player.TotalStats.Get(ActorStatistics.Items.Prestiges));
        // The old weapon's bonus went with it.
        Assert.Equal(damageBonus, BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage));

        // Cut-scene, then the warp-in at level 1 brings the tokens pop-up.
        Assert.True(RunUntil(() => Shown("CongratulationPanel"), 60f));
        Assert.Equal(1, engine.world.CurrentLevel);
        Assert.Equal(Engine.JourneyStates.Battle, engine.CurrentState);
        Assert.Equal("97", Text("CongratulationPanel/PrizeSize"));
        Press("CongratulationPanel/IconButton");
        // Paid as the token particles land, every one of them.
        RunUntil(() => engine.Player.Tokens.Get() >= 97, 10f);
        Assert.Equal(97, engine.Player.Tokens.Get());
        Assert.Equal(0, engine.Player.PreTokens.Get());

        // After the tokens, a second pop-up pays the null elements.
        Assert.Equal("2", Text("CongratulationPanel/PrizeSize"));
        Press("CongratulationPanel/IconButton");
        Assert.Equal(2, engine.Player.NullElements.Get());
        Assert.Equal(0, engine.Player.PreNullElements.Get());
    }

    [Fact]
    public void PrestigeIsRefusedAtLevelTwenty()
    {
        StartFromSave(save => save.WorldLevel = 20);
        Engine engine = Engine.Instance;

        Press("RaidPanelButton");
        Press("RaidStartButton");
        Press("PrestigeButton");

        // At level 20 the raid summary closes, and the level, the state and the prestige count
        // stay unchanged.
        Assert.Null(GameHost.Find("RaidInfoPanel"));
        Assert.Equal(20, engine.world.CurrentLevel);
        Assert.NotEqual(Engine.JourneyStates.Prestige, engine.CurrentState);
        Assert.Equal(0, engine.Player.TotalStats.Get(ActorStatistics.Items.Prestiges));
    }

    [Fact]
    public void ResearchBonusBoughtInTheRaidPanelRaisesDamageAndSurvivesARestart()
    {
        StartFromSave(save =>
        {
            save.WorldLevel = 5;
            save.Tokens = 2000;
        });
        Engine engine = Engine.Instance;
        double damage = engine.Player.CalcDamage();

        Press("RaidPanelButton");
        Press("RaidStoreTab");
        // Rows are found by price; FirstOrDefault gives null when no row has that price, and the
        // access that follows then fails.
        Func<double, StoreItemController> row = price => UnityEngine.Object.FindObjectOfType<RaidPanel>().Container
            .GetComponentsInChildren<StoreItemController>().FirstOrDefault(r => r.PreInitDesc.Price == price);
        // Too dear for 2000 tokens.
        Assert.False(row(3600).BuyButton.interactable);
        Assert.Equal("Damage", row(800).GoodsName.text);
        Assert.Contains("BuyButton", GameHost.Tap(GameHost.ScreenPoint(row(800).BuyButton.gameObject), 0f));

        // 2000 tokens minus the 800 price leaves 1200.
        Assert.Equal(1200, engine.Player.Tokens.Get());
        Assert.Equal(damage * 1.1, engine.Player.CalcDamage(), 6);
        Assert.Equal(1, engine.Player.TotalStats.Get(ActorStatistics.Items.TechnologiesBought));
        // Once bought, the research leaves the store, so the 800 slot now offers something else.
        Assert.NotEqual("Damage", row(800).GoodsName.text);

        Restart();
        engine = Engine.Instance;
        Assert.Equal(1200, engine.Player.Tokens.Get());
        Assert.Equal(damage * 1.1, engine.Player.CalcDamage(), 6);
        Assert.Equal(1, engine.Player.TotalStats.Get(ActorStatistics.Items.TechnologiesBought));
        // After the restart, the bought research (id 2) must no longer be for sale.
        Assert.DoesNotContain(engine.BonusLib.BonusesForSale, b => b.id == 2);
    }
}
