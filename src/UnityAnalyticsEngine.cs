/*
 * A StatEngine writer that sends a few game events to Unity Analytics. Each event has its own
 * dictionary, built once in the constructor with a fixed set of keys. The sending methods
 * overwrite the values and pass that same dictionary to SendEvent, so every event of one kind
 * carries the same keys. LocationStart, Prestige, TutorialStep and InAppPurchase send custom
 * events, and RealPayment reports a transaction. The other interface methods, apart from
 * FlushBufferedData, have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsEngine : IStatEngine
{
    Dictionary<string, object> AdsChestSpawnParams;
    Dictionary<string, object> InAppPurchaseParams;
    Dictionary<string, object> PrestigeParams;
    Dictionary<string, object> TutorialStepsParams;
    Dictionary<string, object> LevelDataParams;

    public UnityAnalyticsEngine()
    {
        AdsChestSpawnParams = new Dictionary<string, object>();
        AdsChestSpawnParams.Add("WaitTime", 0f);
        AdsChestSpawnParams.Add("ChestType", 0);

        InAppPurchaseParams = new Dictionary<string, object>();
        InAppPurchaseParams.Add("WhereWasPurchase", string.Empty);
        InAppPurchaseParams.Add("WhatToBuy", string.Empty);
        InAppPurchaseParams.Add("HowMuchWasBought", 0);
        InAppPurchaseParams.Add("Price", 0);
        InAppPurchaseParams.Add("Currency", string.Empty);

        PrestigeParams = new Dictionary<string, object>();
        PrestigeParams.Add("Time", 0d);
        PrestigeParams.Add("Prestige number", 0d);

        TutorialStepsParams = new Dictionary<string, object>();
        TutorialStepsParams.Add("Step", 0);
        TutorialStepsParams.Add("Time", 0d);

        LevelDataParams = new Dictionary<string, object>();
        LevelDataParams.Add("Level", 0);
        LevelDataParams.Add("AutoStrenght", 0d);
        LevelDataParams.Add("GroupStrenght", 0d);
        LevelDataParams.Add("ManualStrengh", 0d);
        LevelDataParams.Add("BossStrenght", 0d);
        LevelDataParams.Add("BossLevel", 0);
    }

    /// <summary>
    /// Sends one custom event and only logs a result other than Ok, so a rejected event is dropped
    /// without throwing.
    /// </summary>
    void SendEvent(string key, Dictionary<string, object> data)
    {

        AnalyticsResult res = Analytics.CustomEvent(key, data);

        if (res != AnalyticsResult.Ok)
            Debug.Log("Unity analitycs error: " + res);

    }

    #region Stats

    public void AbilityActivation(string key, double strenght, double effect, double modifier)
    {
    }

    public void AdsChestSpawn()
    {
    }

    public void AdsPanelOffer(string OfferType, int accepted, float PanelTime, int OfferSize)
    {
    }

    public void AdsShowResult(int skiped, int failed, int finished)
    {
    }

    public void CurrencyAccrual(int value, string key, int accual_type)
    {
    }

    public void FlushBufferedData()
    {
        // Pushes queued events to the service now instead of waiting for its own schedule.
        Analytics.FlushEvents();
    }

    public void LevelUp()
    {
    }

    public void LocationEnd(bool success, int MinFPS = 0, int MaxFPS = 0, int SumFPS = 0, int CountsFPS = 0)
    {
    }

    public void LocationStart()
    {

        // Snapshot of the level at its start: the strengths come from the player and from the
        // current level's data.
        LevelDataParams["Level"] = GameLogicEngine.Engine.Instance.world.CurrentLevel;
        LevelDataParams["AutoStrenght"] = GameLogicEngine.Engine.Instance.Player.GetStrenghtAuto();
        LevelDataParams["GroupStrenght"] = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().GetData().GroupStrenght;
        LevelDataParams["ManualStrengh"] = GameLogicEngine.Engine.Instance.Player.GetStrenghtMatual();
        // Non-boss levels send boss strength 0 and BossLevel 0, so BossLevel works as a 1/0 flag
        // beside it.
        LevelDataParams["BossStrenght"] = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isBossLevel() ? GameLogicEngine.Engine.Instance.world.GetCurrentLevel().GetData().BossStrenght : 0d;
        LevelDataParams["BossLevel"] = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isBossLevel() ? 1 : 0;

        SendEvent("Level data", LevelDataParams);
    }

    public void MarkUserAsCheater()
    {
    }

    public void Prestige()
    {
        // Time is TimePlayed from the location stats and the number is the total Prestiges count,
        // both read at the moment of the call.
        PrestigeParams["Time"] = GameLogicEngine.Engine.Instance.Player.LocationStats.Get(GameLogicEngine.ActorStatistics.Items.TimePlayed);
        PrestigeParams["Prestige number"] = GameLogicEngine.Engine.Instance.Player.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.Prestiges);

        SendEvent("Prestige", PrestigeParams);
    }

    public void RealPayment(string TransactionID, decimal LocalizedPrice, string ProductID, string CurrencyCode)
    {
        // Only the product, price and currency are passed; TransactionID is not forwarded.
        Analytics.Transaction(ProductID, LocalizedPrice, CurrencyCode);
    }

    public void TutorialStep(int step)
    {
        TutorialStepsParams["Step"] = step;
        // Uses Time.time, the seconds since app start, when the engine, player or location stats
        // are null, and also for step 1. Later steps use TimePlayed from the location stats.
        TutorialStepsParams["Time"] = GameLogicEngine.Engine.Instance == null || GameLogicEngine.Engine.Instance.Player == null || GameLogicEngine.Engine.Instance.Player.LocationStats == null || step == 1 ? Time.time : GameLogicEngine.Engine.Instance.Player.LocationStats.Get(GameLogicEngine.ActorStatistics.Items.TimePlayed);

        SendEvent("Tutorial", TutorialStepsParams);
    }

    public void Update()
    {
    }

    public void UserParamIncrement(string param_name, int value)
    {
    }

    public void SomeReward(string type)
    {
    }



    public void SavePushKey()
    {
    }

    public void AddSessions()
    {
    }

    public void PlayerDeath()
    {
    }

    public void TutorialStepDelay(int step, float delay)
    {
    }

    public void SessionEnd(bool exit)
    {
    }

    public void CallTheBoss()
    {
    }

    public void InAppPurchase(string WhereWasPurchase, string WhatToBuy, int HowMuchWasBought, int Price, string Currency)
    {
        // All five keys are overwritten, so no value from an earlier purchase carries into this
        // event.
        InAppPurchaseParams["WhereWasPurchase"] = WhereWasPurchase;
        InAppPurchaseParams["WhatToBuy"] = WhatToBuy;
        InAppPurchaseParams["HowMuchWasBought"] = HowMuchWasBought;
        InAppPurchaseParams["Price"] = Price;
        InAppPurchaseParams["Currency"] = Currency;

        SendEvent("InAppPurchase", InAppPurchaseParams);

    }
    #endregion
}
