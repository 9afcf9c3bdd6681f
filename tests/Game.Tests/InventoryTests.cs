// The inventory: tabs and lists, item rows, item details, consumables and the null-element overload.
using System.Collections.Generic;
using System.Linq;
using Forge3D;
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads a save and drives the running game through taps; the helpers at the end wait out
/// fades and take reward pop-ups first, so that a tap reaches its intended target.
/// </summary>
public class InventoryTests : GameTest
{
    [Fact]
    public void InventoryListsEachTypeOnItsTabWithNewLootAndBadges()
    {
        StartFromSave();
        Inventory inventory = Engine.Instance.Player.PlayerInventory;
        InventoryItemConfig[] weapons = GameConfig.Instance.InventoryItemsConfig.Weapons;
        OpenInventory();
        Tap("WeaponTab");
        Tap("InventoryPanel/CloseButton");
        // A second of game time lets the closing panel go away before the lookup, which must then
        // give null.
        GameHost.Run(1f);
        Assert.Null(GameHost.Find("InventoryPanel"));

        // Loot while the inventory is closed: the NEW badge on its button, and a row once open.
        InventoryItem first = Give(weapons[2]);
        // The inventory is closed at this point, so loot can only be flagged on the button that
        // opens it.
        UpgradeAvailobleIndicator badge = GameHost.Find("InventoryButton").GetComponent<UpgradeAvailobleIndicator>();
        Assert.True(badge.IndicatorBack.enabled);
        Assert.Same(badge.IconOpen, badge.IndicatorBack.sprite);
        OpenInventory();
        Assert.True(GameHost.Find("InventoryPanel").GetComponent<InventoryPanel>().isOpen());
        // Each tuple holds the tab to tap, the list it shows and the item type whose inventory
        // list that view must mirror.
        foreach (var tab in new[] { ("ShieldTab", "ShieldList", InventoryItem.ItemTypes.Armor),
                                    ("GeneratorTab", "GeneratorList", InventoryItem.ItemTypes.Ability),
                                    ("WeaponTab", "WeaponList", InventoryItem.ItemTypes.Weapon) })
        {
            Tap(tab.Item1);
            // The count check catches duplicate rows, which the set comparison below would not
            // notice.
            Assert.Equal(inventory.GetItemsList(tab.Item3).Count, Rows(tab.Item2).Length);
            Assert.True(new HashSet<InventoryItem>(inventory.GetItemsList(tab.Item3)).SetEquals(Rows(tab.Item2).Select(r => r.WorkItem)));
        }
        Tap("ConsumablesTab");
        // The consumables tab replaces the item lists, so the weapon list is gone while it is
        // shown.
        Assert.NotNull(GameHost.Find("HyperdriveItem"));
        Assert.Null(GameHost.Find("WeaponList"));

        // Loot while its list is open gets a row at once, and its tab the NEW badge.
        Tap("WeaponTab");
        InventoryItem second = Give(weapons[3]);
        Assert.Contains(Rows("WeaponList"), r => r.WorkItem == second);
        // The badge belongs to the weapon tab and not to the row, so it stays in place for the
        // upgrade check below.
        TabUpgradeIndicator weaponBadge = GameHost.Find("WeaponTab/Badge").GetComponent<TabUpgradeIndicator>();
        Assert.Equal(TabUpgradeIndicator.States.NewItem, weaponBadge.WorkState);

        // Both revealed, with gold for an upgrade of the equipped weapon: the UPGRADE badge.
        foreach (InventoryItem loot in new[] { first, second })
        {
            TapOn(Row("WeaponList", loot).OpenButton);
            Tap("ItemDetailPanel/CloseButton");
        }
        // Exactly the equipped weapon's upgrade price is added; the 0.1 s run lets the badge
        // refresh.
        Engine.Instance.Player.Money.Add(inventory.Weapon.UpgradePrice);
        GameHost.Run(0.1f);
        Assert.Equal(TabUpgradeIndicator.States.Upgrade, weaponBadge.WorkState);

        Tap("InventoryPanel/CloseButton");
        GameHost.Run(1f);
        Assert.Null(GameHost.Find("InventoryPanel"));
    }

    [Fact]
    public void ItemRowRevealsEquipsUpgradesTapAndHoldAndSells()
    {
        StartFromSave();
        PlayerActor player = Engine.Instance.Player;
        InventoryItem blade = player.PlayerInventory.Weapon;
        InventoryItem hammer = Give(GameConfig.Instance.InventoryItemsConfig.Weapons[2]);
        OpenInventory();
        Tap("WeaponTab");

        TapOn(Row("WeaponList", hammer).OpenButton);
        Assert.Equal(InventoryItem.States.Discovered, hammer.State);
        Assert.NotNull(GameHost.Find("ItemDetailPanel"));
        Tap("ItemDetailPanel/CloseButton");
        Assert.Null(GameHost.Find("ItemDetailPanel"));

        // Equip: the bonuses move to the registry, the ship's gun takes the new weapon.
        TapOn(Row("WeaponList", hammer).ActivateButton);
        Assert.Same(hammer, player.PlayerInventory.Weapon);
        // The weapon that was replaced goes back to Discovered rather than staying Active.
        Assert.Equal(InventoryItem.States.Discovered, blade.State);
        Assert.All(hammer.Bonuses, b => Assert.True(BonusRegistry.Instance.isExist(b)));
        // The player ship's gun controller must point at the very config object of the equipped
        // item, not at a copy.
        Assert.Same(hammer.Desc.value, GameHost.Find("Ship_Player(Clone)").transform.GetComponentInChildren<F3DFXController>().WeaponConfig);

        // Upgrade: a tap, then a hold of a second (repeats after 0.5 s and 0.4 s, then the release).
        player.Money.Add(1000);
        ulong level = hammer.Level;
        double price = hammer.UpgradePrice;
        // Spent leaves out gold earned from kills during the tap, and the precision of 3 decimals
        // absorbs rounding in the price.
        Assert.Equal(price, Spent(player.Money.Get, ActorStatistics.Items.MoneyCollect, () => TapOn(Row("WeaponList", hammer).UpdateButton)), 3);
        Assert.Equal(level + 1, hammer.Level);
        // A one-second hold gives three upgrades: one on press, one at 0.5 s and one at 0.9 s.
        // Added to the earlier tap, the level ends four above where it started.
        GameHost.Tap(GameHost.ScreenPoint(Row("WeaponList", hammer).UpdateButton.gameObject), 1f);
        Assert.Equal(level + 4, hammer.Level);

        // Quick sale of the old weapon.
        double gold = player.Money.Get();
        price = blade.UpgradePrice;
        // The row exposes no field for its sell button, so the button is found among the row's
        // children by name.
        TapOn(Row("WeaponList", blade).GetComponentsInChildren<Button>().First(b => b.name == "SellButton"));
        Assert.DoesNotContain(blade, player.PlayerInventory.GetItemsList(InventoryItem.ItemTypes.Weapon));
        Assert.DoesNotContain(Rows("WeaponList"), r => r.WorkItem == blade);
        // The check uses >= because kills can pay gold while the sale runs; the sale pays at least
        // the item's upgrade price.
        Assert.True(player.Money.Get() >= gold + price);

        // Saved: the sale schedules a save 0.1 s on.
        GameHost.Run(0.5f);
        // Restart reloads the game from what was saved, so the equipped item and its level must
        // come back from the save file.
        Restart();
        Assert.Equal("Weapon_Hammer", ((Object)Engine.Instance.Player.PlayerInventory.Weapon.Desc.value).name);
        Assert.Equal(level + 4, Engine.Instance.Player.PlayerInventory.Weapon.Level);
    }

    [Fact]
    public void ItemDetailsRerollBonusesForGemsSellAndEquip()
    {
        StartFromSave();
        PlayerActor player = Engine.Instance.Player;
        InventoryItem storm = Give(GameConfig.Instance.InventoryItemsConfig.Weapons[4]);
        InventoryItem blade = player.PlayerInventory.Weapon;
        OpenInventory();
        Tap("WeaponTab");
        TapOn(Row("WeaponList", storm).OpenButton);

        InventoryItemDetailPanel details = InventoryItemDetailPanel.Instance;
        Assert.Equal(storm.Desc.value.Name, details.ItemName.text);
        // The storm weapon is expected to show two of its three rarity stars and two active bonus
        // rows, with a reroll costing 20 gems.
        Assert.Equal(new[] { true, true, false }, details.RarityStars.Select(s => s.activeSelf));
        Assert.Equal(2, details.Bonus.Count(b => b.gameObject.activeSelf));
        Assert.Equal("20", details.ChangePrice.text);

        player.AddHardCurrency(20);
        // The bonuses are copied first, because the reroll may change the item's own list in
        // place.
        List<ItemBonus> before = new List<ItemBonus>(storm.Bonuses);
        Assert.Equal(20, Spent(player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("ChangeButton")));
        Assert.Equal(2, storm.Bonuses.Count);
        // No bonus from before the reroll may survive it; a single carried-over bonus fails the
        // test.
        Assert.DoesNotContain(storm.Bonuses, before.Contains);
        Assert.Equal(storm.Bonuses[0].desc.value.BonusDescription, details.Bonus[0].BonusInfoText.text);
        Assert.Equal("+" + storm.Bonuses[1].BonusSize + "%", details.Bonus[1].BonusSizeText.text);

        // Equip from the details closes them.
        Tap("ItemDetailPanel/ActivateButton");
        Assert.Same(storm, player.PlayerInventory.Weapon);
        Assert.Null(GameHost.Find("ItemDetailPanel"));

        // Selling the old weapon from its details closes them and pays its price in gold.
        TapOn(Row("WeaponList", blade).ItemIcon);
        double gold = player.Money.Get();
        double price = blade.UpgradePrice;
        Tap("ItemDetailPanel/SellButton");
        Assert.Null(GameHost.Find("ItemDetailPanel"));
        Assert.DoesNotContain(blade, player.PlayerInventory.GetItemsList(InventoryItem.ItemTypes.Weapon));
        // The gold for the sale arrives later, so the test polls for up to 10 s.
        Assert.True(RunUntil(() => player.Money.Get() >= gold + price, 10f));
    }

    [Fact]
    public void HyperdriveTicketBoughtWithGemsSkipsToTheNextBoss()
    {
        StartFromSave();
        Engine engine = Engine.Instance;
        OpenInventory();
        Tap("ConsumablesTab");
        engine.Player.AddHardCurrency(10);
        Assert.Equal(10, Spent(engine.Player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("HyperdriveItem/BuyButton")));
        Assert.Equal(1, engine.Player.HyperdriveTicket.Get());
        Assert.Equal("1", Text("HyperdriveItem/Counter"));

        // This finds the first level after the current one for which level + 1 is a multiple of 3.
        // From level 5, the search goes 6 (7 % 3 = 1), then 7 (8 % 3 = 2), then 8 (9 % 3 = 0), so
        // the boss level is 8.
        int boss = engine.world.CurrentLevel + 1;
        while ((boss + 1) % 3 != 0)
        {
            boss++;
        }
        Tap("HyperdriveItem/UseButton");
        Assert.Equal(0, engine.Player.HyperdriveTicket.Get());
        Assert.True(RunUntil(() => engine.world.CurrentLevel == boss && engine.CurrentState == Engine.JourneyStates.BossFight, 60f));
    }

    [Fact]
    public void NullElementBoughtWithGemsOverloadsTheShipForItsTime()
    {
        StartFromSave();
        PlayerActor player = Engine.Instance.Player;
        OpenInventory();
        Tap("ConsumablesTab");
        player.AddHardCurrency(15);
        Assert.Equal(15, Spent(player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("NullElementItem/BuyButton")));
        Assert.Equal(1, player.NullElements.Get());

        // A shield to outlast the overload's four minutes.
        player.Money.Add(100000);
        // With the gold added, twenty armor upgrades make the shield strong enough for the ship to
        // survive the whole overload.
        for (int i = 0; i < 20; i++)
        {
            player.UpgradeItem(player.PlayerInventory.Armor);
        }
        // These base values are taken before use, so the doubled values and the return to them can
        // be compared.
        double damage = player.CalcDamage(), hp = player.CalcMaxHP(), power = player.CalcAbilityPower();
        Tap("NullElementItem/UseButton");
        float start = Time.time;
        Assert.Equal(0, player.NullElements.Get());
        Assert.True(player.NullElementOverloadOn);
        Assert.Equal(2 * damage, player.CalcDamage(), 3);
        Assert.Equal(2 * hp, player.CalcMaxHP(), 3);
        Assert.Equal(2 * power, player.CalcAbilityPower(), 3);
        Assert.NotNull(GameHost.Find("OverloadBar"));
        // The time scale reaches 2 some frames after use, hence the poll.
        Assert.True(RunUntil(() => Time.timeScale == 2f, 5f));

        // 240 s of game time, at double speed.
        Assert.True(RunUntil(() => !player.NullElementOverloadOn, 200f));
        // Time.time runs on scaled game time, so the overload must last about 240 s of it; the 1 s
        // margin on each side allows for frame steps.
        Assert.InRange(Time.time - start, 239f, 241f);
        Assert.Equal(damage, player.CalcDamage(), 3);
        Assert.Null(GameHost.Find("OverloadBar"));
        Assert.True(RunUntil(() => Time.timeScale == 1f, 5f));
    }

    [Fact]
    public void EmergencyBatteryBoughtWithGemsAddsAShieldRepair()
    {
        StartFromSave();
        PlayerActor player = Engine.Instance.Player;
        double repairs = player.ShieldRepairs.Get();
        Tap("StoreButton");
        player.AddHardCurrency(10);
        Assert.Equal(10, Spent(player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("EmergencyBatteryItem/BuyButton")));
        Assert.Equal(repairs + 1, player.ShieldRepairs.Get());
        Assert.Equal((repairs + 1).ToString(), Text("EmergencyBatteryItem/Count"));
    }

    [Fact]
    public void UpgradeRerollAndPurchasesAreRefusedWithoutMoney()
    {
        StartFromSave();
        PlayerActor player = Engine.Instance.Player;
        InventoryItem storm = Give(GameConfig.Instance.InventoryItemsConfig.Weapons[4]);
        // All gems are spent, so every gem purchase below must be refused.
        player.SpendHardCurrency(player.GetHardCurrency(), "Inventory", "Test", 1);
        OpenInventory();
        Tap("WeaponTab");

        // A weapon far above what a kill pays, and no gold: the upgrade button takes no tap.
        InventoryItem weapon = player.PlayerInventory.Weapon;
        // A weapon at level 60 costs far more to upgrade than a kill pays, so income during the
        // tap can never make the upgrade affordable.
        weapon.LevelSetup(60);
        player.Money.Spend(player.Money.Get());
        // The frame lets the row update its button's interactable state before the tap.
        GameHost.Frame();
        double spent = Spent(player.Money.Get, ActorStatistics.Items.MoneyCollect,
            () => Assert.Contains("(not interactable)", TapOn(Row("WeaponList", weapon).UpdateButton)));
        Assert.Equal(0, spent);
        Assert.Equal(60UL, weapon.Level);
        Assert.False(player.UpgradeItem(weapon));

        TapOn(Row("WeaponList", storm).OpenButton);
        List<ItemBonus> bonuses = new List<ItemBonus>(storm.Bonuses);
        Assert.Equal(0, Spent(player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("ChangeButton")));
        // The bonus list must be element for element the same as before the refused reroll.
        Assert.Equal(bonuses, storm.Bonuses);
        Tap("ItemDetailPanel/CloseButton");

        Tap("ConsumablesTab");
        Assert.Equal(0, Spent(player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("HyperdriveItem/BuyButton")));
        Assert.Equal(0, Spent(player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("NullElementItem/BuyButton")));
        Assert.Equal(0, player.HyperdriveTicket.Get());
        Assert.Equal(0, player.NullElements.Get());
        // With no tickets held, the use button must be disabled.
        Assert.False(GameHost.Find("HyperdriveItem/UseButton").GetComponent<Button>().interactable);
        Tap("InventoryPanel/CloseButton");
        GameHost.Run(1f);
        Tap("StoreButton");
        double repairs = player.ShieldRepairs.Get();
        Assert.Equal(0, Spent(player.GetHardCurrency, ActorStatistics.Items.HardCurrencyEarned, () => Tap("EmergencyBatteryItem/BuyButton")));
        Assert.Equal(repairs, player.ShieldRepairs.Get());
    }

    /// <summary>Waits while a level change darkens the screen (the fade takes the taps).</summary>
    static void WaitForFade()
    {
        // The 20 s cap lets a test go on even if the fade never ends; the result is ignored.
        RunUntil(() => SceneFadePanel.Instance.CurrentState == SceneFadePanel.States.FadedIn, 20f);
    }

    /// <summary>What the action took from an account, apart from what came in meanwhile (kills, rewards).</summary>
    static double Spent(System.Func<double> balance, ActorStatistics.Items income, System.Action action)
    {
        ActorStatistics stats = Engine.Instance.Player.TotalStats;
        // Income is counted through the lifetime statistic, not the balance. Example: with a
        // balance of 100, 5 earned during the action and a final balance of 65, the method returns
        // 100 + 5 - 65 = 40.
        double before = balance(), came = stats.Get(income);
        action();
        return before + stats.Get(income) - came - balance();
    }

    /// <summary>An item as a boss drops it, put into the inventory as the boss box does.</summary>
    static InventoryItem Give(InventoryItemConfig config)
    {
        InventoryItem item = Engine.Instance.GenerateBossItem(config);
        Engine.Instance.Player.AddInventoryItem(item);
        // A short run lets the inventory UI and badges react to the new item.
        GameHost.Run(0.1f);
        return item;
    }

    static void OpenInventory()
    {
        if (!Shown("InventoryPanel"))
        {
            Tap("InventoryButton");
        }
        // The wait runs even when the panel was already shown, so that an opening animation has
        // time to settle.
        GameHost.Run(0.5f);
    }

    /// <summary>Taps the object, once what came up meanwhile is answered, and checks the tap landed on it.</summary>
    static string Tap(string target)
    {
        Clear();
        string said = GameHost.Command("click " + target);
        // On failure, the message includes the host's screen dump to show what took the tap
        // instead.
        Assert.True(said.StartsWith("tap at") && said.Contains(target), said + "\n" + GameHost.Screen());
        GameHost.Run(0.1f);
        return said;
    }

    static string TapOn(Component target)
    {
        Clear();
        string said = GameHost.Tap(GameHost.ScreenPoint(target.gameObject), 0f);
        Assert.True(said.Replace(" (not interactable)", "").EndsWith(GameHost.PathOf(target.transform)), said + "\n" + GameHost.Screen());
        GameHost.Run(0.1f);
        return said;
    }

    /// <summary>Answers what came up meanwhile, as a player would: waits out a fade, takes a reward that pops up.</summary>
    static void Clear()
    {
        WaitForFade();
        // The loop stops after four pop-ups, so a panel that keeps reappearing cannot stall the
        // test.
        for (int i = 0; i < 4 && Shown("CongratulationPanel/IconButton"); i++)
        {
            GameHost.Command("click CongratulationPanel/IconButton");
            GameHost.Run(0.5f);
        }
    }

    static InventoryItemController[] Rows(string list)
    {
        return GameHost.Find(list + "/Content").transform.GetComponentsInChildren<InventoryItemController>();
    }

    static InventoryItemController Row(string list, InventoryItem item)
    {
        // Single throws unless exactly one row shows the item, so it also catches duplicate rows.
        return Rows(list).Single(r => r.WorkItem == item);
    }
}
