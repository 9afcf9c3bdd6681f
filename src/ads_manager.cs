using System;
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using MEC;

public class ads_manager : MonoBehaviour
{

    /// <summary>
    /// Cached instance, filled on first access of Instance by searching the scene; it stays null
    /// while no ads_manager exists.
    /// </summary>
    private static ads_manager _instance;
    public static ads_manager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ads_manager>();
                
            }
            return _instance;
        }
    }

    /// <summary>
    /// Non-null only while an ad started by Show is playing; Show refuses to start a second ad
    /// until AdsShowResultHandler clears it.
    /// </summary>
    Action<ShowResult> UserCallback;
    /// <summary>
    /// The purchase context from the last Show call, kept so the result handler can report it.
    /// </summary>
    string WhatToBuy;
    int HowMuchWasBought;
    string WhereWasPurchase;


    enum States
    {
        NotInitialized,     
        Initializing,       
        Initialized
    }
    /// <summary>
    /// Update reads this to decide whether InitAds must run again.
    /// </summary>
    States CurrentState = States.NotInitialized;

    public string PlacementID;
    public bool enableTestMode = true;
    public string gameId;
    bool isReadyToShowADS = false;
    public bool isReady { get { return isReadyToShowADS; } }


    /// <summary>
    /// Both coroutines run in MEC's realtime segment, which is not scaled by Time.timeScale.
    /// </summary>
    void Start()
    {
        Timing.RunCoroutine(InitAds(), Segment.RealtimeUpdate);
        Timing.RunCoroutine(CheckReadinesAds(), Segment.RealtimeUpdate);
    }

    void Update()
    {
        // The SDK has lost its initialized state after a finished run, so initialization starts
        // over.
        if (CurrentState == States.Initialized && !Advertisement.isInitialized)
        {
            Timing.RunCoroutine(InitAds());
        }

        if (CurrentState == States.NotInitialized && Application.internetReachability != NetworkReachability.NotReachable)
        {
            Timing.RunCoroutine(InitAds());
        }
    }

    /// <summary>
    /// Polls readiness once a second and ends as soon as an ad is ready; Show starts it again after
    /// each ad.
    /// </summary>
    IEnumerator<float> CheckReadinesAds()
    {
        while (!isReadyToShowADS)
        {
            yield return Timing.WaitForSeconds(1f);
            CheckReadyToShow();
        }
    }

    /// <summary>
    /// Setting Initializing first keeps Update from starting another run on the next frame.
    /// </summary>
    IEnumerator<float> InitAds()
    {
        CurrentState = States.Initializing;
        while (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return Timing.WaitForSeconds(1f);
        }

        if (Advertisement.isSupported)
        {
            Debug.Log("Ads supported");
            Advertisement.Initialize(gameId, enableTestMode);
        }
        else
        {
            Debug.Log("Ads not supported");
        }

        // Advertisement.Initialize is not awaited; readiness is polled once a second.
        while (!Advertisement.isInitialized)
        {
            yield return Timing.WaitForSeconds(1f);
        }
        Debug.Log("Ads Initialized!");

        CurrentState = States.Initialized;
    }


    /// <summary>
    /// When no ad is ready, nothing is shown and the callback is never called, though the context
    /// fields are still overwritten.
    /// </summary>
    public void Show(Action<ShowResult> callback, string where, string what, int how_much)
    {
        if (UserCallback != null)
        {
            Debug.LogError("Parallel ADS.Show call!");
            return;
        }

        this.WhatToBuy = what;
        this.HowMuchWasBought = how_much;
        this.WhereWasPurchase = where;

        if (Advertisement.IsReady(PlacementID))
        {
            UserCallback = callback;
			var options = new ShowOptions(){resultCallback = AdsShowResultHandler};
            Advertisement.Show(PlacementID, options);
            // Readiness is cleared at once so isReady reports false until polling finds the next
            // ad.
            isReadyToShowADS = false;            
            Timing.RunCoroutine(CheckReadinesAds());
        }
    }

    void AdsShowResultHandler(ShowResult res)
    {
        switch (res)
        {
            case ShowResult.Skipped:
                StatEngine.Instance.AdsShowResult(1, 0, 0);
                break;
            case ShowResult.Failed:
                StatEngine.Instance.AdsShowResult(0, 1, 0);
                GameLogicEngine.Engine.Instance.Player.AddStats(GameLogicEngine.ActorStatistics.Items.ADS_Watched, 1.0d);
                break;
            case ShowResult.Finished:
                StatEngine.Instance.AdsShowResult(0, 0, 1);
                GameLogicEngine.Engine.Instance.Player.AddStats(GameLogicEngine.ActorStatistics.Items.ADS_Watched, 1.0d);
                break;
        }
        // Failed and Finished results are both counted as watched and reported as a purchase paid
        // with "ADS"; Skipped is not.
        if (res != ShowResult.Skipped)
        {
            StatEngine.Instance.UserParamIncrement("Ads watched", 1);
            StatEngine.Instance.InAppPurchase(WhereWasPurchase, WhatToBuy, HowMuchWasBought, 1, "ADS");
        }

        if (UserCallback != null)
        {
            UserCallback(res);
        }
        // Clearing the callback lets the next Show call through.
        UserCallback = null;
    }
    public void CheckReadyToShow()
    {
        isReadyToShowADS = Advertisement.IsReady(PlacementID);
    }
}
