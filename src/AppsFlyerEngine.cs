/*
 * Sends purchase data to the AppsFlyer SDK as a stat writer: Start sets up the SDK and then
 * registers this object with StatEngine, and RealPayment is the only member that sends anything.
 * Every other IStatEngine member here has an empty body, so those events reach this writer and
 * stop.
 */
using Fabric.Crashlytics;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerEngine : MonoBehaviour, IStatEngine
{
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
	}

	public void InAppPurchase(string WhereWasPurchase, string WhatToBuy, int HowMuchWasBought, int Price, string Currency)
	{
	}

	public void LevelUp()
	{
	}

	public void LocationEnd(bool success, int MinFPS = 0, int MaxFPS = 0, int SumFPS = 0, int CountsFPS = 0)
	{
	}

	public void LocationStart()
	{
	}

	public void MarkUserAsCheater()
	{
	}

	public void Prestige()
	{
	}

	public void RealPayment(string TransactionID, decimal LocalizedPrice, string ProductID, string CurrencyCode)
	{
		// Sends one "af_purchase" rich event whose values are the transaction id, product id,
		// price and currency code, under AppsFlyer's standard parameter keys.
		string eventName = "af_purchase";
		Dictionary<string, string> eventValue = new Dictionary<string, string>();
		eventValue.Add("af_content_id", TransactionID);
		eventValue.Add("af_content_type", ProductID);
		// decimal.ToString() with no format uses the current culture, so the revenue text follows
		// that culture's decimal separator.
		eventValue.Add("af_revenue", LocalizedPrice.ToString());
		eventValue.Add("af_currency", CurrencyCode);
		AppsFlyer.trackRichEvent(eventName, eventValue);
	}

	public void SomeReward(string type)
	{
	}

	public void TutorialStep(int step)
	{
	}

	public void Update()
	{
	}

	public void UserParamIncrement(string param_name, int value)
	{
	}

	private void Start()
	{
		// Registering with StatEngine is the last step, so if any SDK call before it throws, this
		// writer is never added and only the Crashlytics record is left.
		try
		{
			// Keeps the SDK host object alive across scene loads.
			DontDestroyOnLoad(gameObject);
			AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
			AppsFlyer.setAppID("YOUR_APP_ID");
			AppsFlyer.setCollectIMEI(false);
			AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
			AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");
			StatEngine.Instance.AddWriter(this);
		}
		catch (Exception ex)
		{
			// Only the stack trace is recorded, under the "AppsFlyerEngine" / "Init" labels; the
			// exception message is not passed.
			Crashlytics.RecordCustomException("AppsFlyerEngine", "Init", ex.StackTrace);
		}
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
}
