// Save, continue from the local save, and the welcome-back screen's offline earnings.
using GameLogicEngine;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ContinueRestoresTheGameSavedByTheExitDialog()
    {
        StartGame();
        PlayToLevel(3);
        // A paid starter kit and a research bonus bought with its tokens (each saved at once), then
        // the exit dialog, which saves again as it opens.
        string order = AndroidInAppPurchaseManager.Client.TestGrantPurchase("test_starter_kit_1").OrderId;
        Engine.Instance.BuyBonus(Engine.Instance.BonusLib.BonusesForSale[0].id);
        GameHost.Command("key Escape");
        Assert.NotNull(GameHost.Find("ExitPanel"));
        GameHost.Command("quit");
        SaveDesc saved = ReadSave();
        Assert.Equal(3, saved.WorldLevel);
        // The byte form of the decryption reads the same save.
        byte[] plain = Crypt.Decrypt(System.Convert.FromBase64String(PlayerPrefs.GetString(SaveKey)), SavePassword);
        Assert.Equal(3, JsonConvert.DeserializeObject<SaveDesc>(System.Text.Encoding.UTF8.GetString(plain)).WorldLevel);
        Assert.Contains(order, saved.PurchasesCache);

        Restart();
        SaveDesc live = new SaveDesc();
        Engine.Instance.SaveAll(ref live);
        EngineSupportClass.Instance.tutorial_engine.Save(ref live);
        Assert.Equal(State(saved), State(live));
        Assert.StartsWith(saved.PlayerLevel + " ", Text("PlayerLevelText"));
    }

    [Fact]
    public void WelcomeBackPaysTheOfflineEarningsOnce()
    {
        StartGame();
        PlayToLevel(3);
        SaveLoader.Instance.Save();
        GameHost.Command("quit");
        // The game's own save, made an hour older.
        SaveDesc save = ReadSave();
        save.SaveTime = save.SaveTime.AddHours(-1);
        WriteSave(save);

        Restart();
        Engine engine = Engine.Instance;
        double earned = engine.world.moneys_earned;
        Assert.True(earned > 0);
        Assert.Equal(EngineUtilities.ConvertToString(earned), Text("WelcomeScreen/Money"));
        Assert.Equal(save.Money, engine.Player.Money.Get());

        // Double after the ad, then take: the coins fly to the gold counter.
        GameHost.Run(1f);
        GameHost.Command("click DoubleRewardButton");
        GameHost.Command("click ConfirmationWindow/YesButton");
        GameHost.Command("click TakeCommandButton");
        Assert.Null(GameHost.Find("WelcomeScreen"));
        double paid = save.Money + 2 * earned;
        Assert.True(RunUntil(() => engine.Player.Money.Get() >= paid, 3f));
        Assert.Equal(paid, engine.Player.Money.Get());

        SaveLoader.Instance.Save();
        GameHost.Command("quit");
        Restart();
        Assert.Null(GameHost.Find("WelcomeScreen"));
        Assert.Equal(paid, Engine.Instance.Player.Money.Get());
    }

    [Fact]
    public void SignOutWritesTheContinuedGameAndSignsOut()
    {
        StartFromSave(save => save.WorldLevel = 4);
        GameHost.Command("click DebugButton");
        GameHost.Command("click SignOutButton");
        Assert.False(GameHost.Find("SignOutButton").GetComponent<Button>().interactable);
        Assert.True(PlayerPrefs.HasKey("offline_flag"));
        Assert.Equal(4, ReadSave().WorldLevel);
    }

    /// <summary>What a save keeps of the world, the player, the tutorial and the purchases.</summary>
    static string State(SaveDesc s)
    {
        return JsonConvert.SerializeObject(new
        {
            s.WorldLevel, s.WorldLevelProgress, s.Money, s.HardCurrency, s.Tokens, s.PreTokens, s.XP, s.PlayerLevel,
            s.inventory, s.Abilities, s.Officers, s.EscortShips, s.TutorialStepsDone, s.StarterKitConsumed, s.PurchasesCache,
            s.BonusesSaled, Technologies = s.TotalStats.Get(ActorStatistics.Items.TechnologiesBought)
        });
    }
}
