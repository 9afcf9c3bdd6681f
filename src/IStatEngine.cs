/// <summary>
/// An analytics writer; StatEngine forwards every event to each registered one.
/// </summary>
public interface IStatEngine
{
    void AdsChestSpawn();
    void LevelUp();
    /// <summary>
    /// The FPS figures arrive raw, as minimum, maximum, sum and sample count, so any average is
    /// left to the implementation. For example, a SumFPS of 1800 over a CountsFPS of 60 gives 30.
    /// </summary>
    void LocationEnd(bool success, int MinFPS, int MaxFPS, int SumFPS, int CountsFPS);
    void LocationStart();
    void Prestige();
    void Update();
    void UserParamIncrement(string param_name, int value);
    void MarkUserAsCheater();
    void AbilityActivation(string key, double strenght, double effect, double modifier);
    void AdsPanelOffer(string OfferType, int accepted, float PanelTime, int OfferSize);
    void AdsShowResult(int skiped, int failed, int finished);
    void CurrencyAccrual(int value, string key, int accual_type);
    /// <summary>
    /// Here the price is a decimal, unlike the int Price of InAppPurchase, so a real-money amount
    /// keeps its fractional part.
    /// </summary>
    void RealPayment(string TransactionID, decimal LocalizedPrice, string ProductID, string CurrencyCode);
    void FlushBufferedData();
    void InAppPurchase(string WhereWasPurchase, string WhatToBuy, int HowMuchWasBought, int Price, string Currency);
    void TutorialStep(int step);
    void SomeReward(string type);
    void AddSessions();
    void PlayerDeath();
    void TutorialStepDelay(int step, float delay);
    void SessionEnd(bool exit);
    void CallTheBoss();
}
