// The shop's slots, the ad chest and the in-app purchases, played from a save past the lessons.
using System;
using GameLogicEngine;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    const string StarterKit = "test_starter_kit_1";

    /// <summary>
    /// Starts from a save the game wrote, moved on as a player's would be: every lesson done (the
    /// store unlocked), 11 levels run, on level 9, 700 s played since the last ad chest, 100 gems
    /// and 5000 tokens; edit changes it further.
    /// </summary>
    void StartPastTheLessons(Action<SaveDesc> edit = null)
    {
        StartFromSave(save =>
        {
            save.TotalStats.Add(ActorStatistics.Items.LevelsRun, 11);
            save.WorldLevel = 9;
            save.TotalTimeInGame = 700f;
            save.HardCurrency = 100;
            save.Tokens = 5000;
            if (edit != null)
            {
                edit(save);
            }
        });
        // Past the fade-in and, when the time away earned something, the welcome-back screen.
        GameHost.Run(1f);
        if (Shown("WelcomeScreen/TakeCommandButton"))
        {
            GameHost.Command("click TakeCommandButton");
        }
    }

    /// <summary>Taps the notification slot that holds the ad chest, once one does.</summary>
    static void TakeTheChestNotification()
    {
        NotificationPlacement slot = null;
        Assert.True(RunUntil(() => (slot = Array.Find(NotificationPanel.Instance.Places,
            p => p.WorkQueue != null && p.WorkQueue.Priority == Notification.Priority.AdsChest)) != null, 20f));
        GameHost.Tap(GameHost.ScreenPoint(slot.gameObject), 0f);
        Assert.True(Shown("AdsChestPanel/WatchButton"));
    }

    [Fact]
    public void AdChestSpawnsFromAWreckAndPaysItsRewardAfterTheAd()
    {
        StartPastTheLessons();
        Wreck chest = null;
        Assert.True(RunUntil(() => (chest = Array.Find(UnityEngine.Object.FindObjectsOfType<Wreck>(), w => w.Type == Wreck.Types.Chest)) != null, 60f));
        Assert.True(Engine.Instance.ADS_INFO.ChestLocked);

        // The player taps the chest's marker (unless the ship has flown over the wreck already);
        // the wreck flies to the ship and its chest to the notification bar.
        WrackInfoMarker marker = WrackInfoMarker.Markers.Find(m => m.itsWrack == chest);
        GameHost.Run(0.2f);
        if (chest.Type == Wreck.Types.Chest)
        {
            Assert.EndsWith("WrackMarker(Clone)/UnknownIcon", GameHost.Tap(GameHost.ScreenPoint(marker.gameObject), 0f));
            Assert.True(chest.Tracked);
        }
        TakeTheChestNotification();

        AdsChestPanel panel = AdsChestPanel.Instance;
        AdsChestpanelDesc desc = null;
        switch (Engine.Instance.ADS_INFO.LastChest)
        {
            case ADSInfo.ChestType.MoneyAds: desc = panel.MoneyDesc; break;
            case ADSInfo.ChestType.XpAds: desc = panel.XPDesc; break;
            case ADSInfo.ChestType.GemsAds: desc = panel.GemsDesc; break;
            case ADSInfo.ChestType.MedalAds: desc = panel.MedalDesc; break;
        }
        double watched = Player.TotalStats.Get(ActorStatistics.Items.ADS_Watched);
        GameHost.Command("click AdsChestPanel/WatchButton");
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(watched + 1, Player.TotalStats.Get(ActorStatistics.Items.ADS_Watched));
        Assert.Same(desc.Icon, CongratulationPanel.Instance.IconButton.sprite);

        ActorStatistics.Items earned = desc.CurrencyType == UIParticleManager.CurrencyType.Money ? ActorStatistics.Items.MoneyCollect
            : desc.CurrencyType == UIParticleManager.CurrencyType.XP ? ActorStatistics.Items.XP
            : desc.CurrencyType == UIParticleManager.CurrencyType.Gems ? ActorStatistics.Items.HardCurrencyEarned
            : ActorStatistics.Items.OfficerMedals;
        double before = Player.TotalStats.Get(earned);
        GameHost.Command("click CongratulationPanel/IconButton");
        Assert.True(RunUntil(() => Player.TotalStats.Get(earned) > before, 10f));
        Assert.False(Engine.Instance.ADS_INFO.ChestLocked);
    }

    [Fact]
    public void GemsChestPaysItsGemsAndAClosedOfferPaysConsolationCoins()
    {
        StartPastTheLessons(save =>
        {
            save.ADS_INFO.LastChest = ADSInfo.ChestType.GemsAds;
            save.ADS_INFO.LastTime = save.TotalTimeInGame;
        });

        // A chest collected, as Wreck.Collect hands it on: closed without watching.
        UIParticleManager.Instance.CreateAdsChestParticle(Vector3.zero);
        TakeTheChestNotification();
        double coins = Player.TotalStats.Get(ActorStatistics.Items.MoneyCollect);
        double consolation = Math.Floor(Player.PlayerInventory.CalcUpgradeCost(1UL) / 3.0);
        GameHost.Command("click AdsChestPanel/CloseButton");
        Assert.True(RunUntil(() => Player.TotalStats.Get(ActorStatistics.Items.MoneyCollect) >= coins + consolation, 10f));
        Assert.False(Engine.Instance.ADS_INFO.LastTimeAccept);

        // The next one watched.
        UIParticleManager.Instance.CreateAdsChestParticle(Vector3.zero);
        TakeTheChestNotification();
        double gems = Player.GetHardCurrency();
        GameHost.Command("click AdsChestPanel/WatchButton");
        GameHost.Command("click CongratulationPanel/IconButton");
        GameHost.Run(3f);
        Assert.True(Player.GetHardCurrency() >= gems + AdsChestPanel.Instance.GemsValue);
    }

    [Fact]
    public void ShopSlotsSellForAnAdGemsAndTokensWithThanks()
    {
        StartPastTheLessons();
        // Slot, then gems, tokens and at least the coins after buying.
        string[] slots = { "StoreSlot_Ads", "StoreSlot_AdsGems", "StoreSlot_Gems", "StoreSlot_Tokens", "StoreSlot_Upgrade" };
        double[,] after = { { 100, 5000, 500 }, { 105, 5000, 0 }, { 95, 5000, 2000 }, { 95, 4000, 5000 },
            { 80, 4000, Player.PlayerInventory.CalcUpgradeCost(3UL) } };
        for (int i = 0; i < slots.Length; i++)
        {
            Assert.True(RunUntil(() => ads_manager.Instance.isReady, 3f));
            GameHost.Command("click StoreButton");
            double coins = Player.TotalStats.Get(ActorStatistics.Items.MoneyCollect);
            GameHost.Command("click " + slots[i] + "/BuyButton");
            Assert.Equal(after[i, 0], Player.GetHardCurrency());
            Assert.Equal(after[i, 1], Player.Tokens.Get());
            Assert.True(Player.TotalStats.Get(ActorStatistics.Items.MoneyCollect) >= coins + after[i, 2]);
            Assert.False(Shown("ShopPanel"));
            GameHost.Command("click CongratulationPanel/IconButton");
        }
    }

    [Fact]
    public void RealMoneyPurchaseIsRefusedUnlessTheBillingSaysPaid()
    {
        StartPastTheLessons();
        GameHost.Command("click StoreButton");
        Assert.Equal("0.99 USD", Text("StoreSlot_Purchase/BuyButton/Price"));
        Assert.DoesNotContain("not interactable", GameHost.Command("click StoreSlot_Purchase/BuyButton"));
        Assert.Equal(100, Player.GetHardCurrency());
        Assert.False(Player.isStarterKitConsumed());
        Assert.True(Shown("ShopPanel"));

        AndroidInAppPurchaseManager.Client.TestGrantPurchase(StarterKit);
        Assert.Equal(375, Player.GetHardCurrency());
        Assert.Equal(10000, Player.Tokens.Get());
        Assert.True(Player.isStarterKitConsumed());
        Assert.Equal(EscortShip.States.Opend, Player.EscortShips[0].CurrentState);
        Assert.False(Shown("ShopPanel"));
        Assert.True(Shown("CongratulationPanel/IconButton"));

        // Saved again and reconnected, the billing still lists the purchase: it is not granted twice.
        SaveLoader.Instance.Save();
        IAP_Manager.Instance.Init(true);
        Assert.Equal(375, Player.GetHardCurrency());
    }

    [Fact]
    public void PurchasePaidWhileTheGameWasClosedIsGrantedAtStart()
    {
        AndroidInAppPurchaseManager.Client.TestGrantPurchase(StarterKit);
        StartGame();
        Assert.True(Player.isStarterKitConsumed());
        Assert.Equal(275, Player.GetHardCurrency());
    }
}
