/*
 * Broadcasts game analytics events from one shared object to every registered IStatEngine writer,
 * and itself implements IStatEngine so callers can use it in place of a single writer. Each event
 * method walks the writer list by index and calls the same method with the same arguments on each
 * writer, in the order they were added. A writer that throws is reported to Crashlytics and
 * skipped, so the remaining writers still receive the event. Writers join through AddWriter until
 * DisableStatistics empties the list and closes it for good; TutorialStepDelay and SessionEnd also
 * wait for EngineSupportClass to report the game as initialised.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class StatEngine : IStatEngine
{

    /// <summary>
    /// Set only by DisableStatistics and never cleared; while true, AddWriter ignores every call.
    /// </summary>
    private bool disable = false;
    /// <summary>
    /// Registered sinks in registration order, and each event is delivered in this order. Empty at
    /// start, so events sent before any AddWriter call reach nobody and are not queued.
    /// </summary>
    private List<IStatEngine> writers = new List<IStatEngine>();

    private static StatEngine _instance = null;
       
    public StatEngine()
    {

    }

    /// <summary>
    /// Creates the shared object on first read and returns the same one afterwards. Because the
    /// constructor is public, an object made with new is separate, with its own writer list and
    /// flag, and does not receive writers added through Instance.
    /// </summary>
    public static StatEngine Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StatEngine();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Clears the writers immediately, so events dispatched after this call reach no writer.
    /// </summary>
    public  void DisableStatistics()
    {
        disable = true;
        writers.Clear();
    }

    public void AddWriter(IStatEngine obj)
    {
        if (disable) return;

        // Duplicates are judged by Contains, that is by the writer's Equals, which is reference
        // identity unless overridden; adding the same writer twice still delivers each event to it
        // once.
        if (!writers.Contains(obj))
        {
            writers.Add(obj);
        }
    }

    public void AdsChestSpawn()
    {
        // Count is re-read on each pass: a writer added during dispatch receives the current event
        // too, and if a writer calls DisableStatistics the list empties and the loop ends after
        // the current writer.
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                // Indexing sits inside the try, so the same catch covers a failure while reading
                // the list as well as one thrown by the writer.
                IStatEngine w = writers[i];
                w.AdsChestSpawn();
            }
            catch(Exception e )
            {
                // Only the stack trace is passed, together with this class name and the event
                // name; the exception's type and message are not sent. After recording, the loop
                // moves on to the next writer.
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "AdsChestSpawn", e.StackTrace);
            }
        }
    }

    public void LevelUp()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.LevelUp();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "LevelUp", e.StackTrace);
            }
        }
    }

    /// <summary>
    /// The FPS figures are forwarded untouched, with no averaging or checks here, so writers
    /// receive the raw sum and count (for example SumFPS 3000 with CountsFPS 50) and any averaging
    /// is left to them.
    /// </summary>
    public void LocationEnd(bool success, int MinFPS, int MaxFPS, int SumFPS, int CountsFPS)
    {
        

        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.LocationEnd(success, MinFPS, MaxFPS, SumFPS, CountsFPS);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "LocationEnd", e.StackTrace);
            }
        }
    }

    public void LocationStart()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.LocationStart();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "LocationStart", e.StackTrace);
            }
        }
    }

    public void Prestige()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.Prestige();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "Prestige", e.StackTrace);
            }
        }
    }

    /// <summary>
    /// A plain method rather than a Unity message, since this class is not a MonoBehaviour; each
    /// call runs every writer's Update once.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.Update();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "Update", e.StackTrace);
            }
        }
    }

    public void UserParamIncrement(string param_name, int value)
    {
        
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.UserParamIncrement(param_name, value);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "UserParamIncrement", e.StackTrace);
            }
        }
    }

    public void MarkUserAsCheater()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.MarkUserAsCheater();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "MarkUserAsCheater", e.StackTrace);
            }
        }
    }

    public void AbilityActivation(string key, double strenght, double effect, double modifier)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.AbilityActivation(key, strenght, effect, modifier);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "AbilityActivation", e.StackTrace);
            }
        }
    }

    public void AdsPanelOffer(string OfferType, int accepted, float PanelTime, int OfferSize)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.AdsPanelOffer(OfferType, accepted, PanelTime, OfferSize);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "AdsPanelOffer", e.StackTrace);
            }
        }
    }

    /// <summary>
    /// The three counters are forwarded exactly as given; nothing here requires them to be
    /// non-negative or to add up to any total.
    /// </summary>
    public void AdsShowResult(int skiped, int failed, int finished)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.AdsShowResult(skiped, failed, finished);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "AdsShowResult", e.StackTrace);
            }
        }
    }

    public void CurrencyAccrual(int value, string key ,  int accual_type)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.CurrencyAccrual(value, key, accual_type);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "CurrencyAccrual", e.StackTrace);
            }
        }
    }

    /// <summary>
    /// LocalizedPrice stays decimal all the way to the writers, so this layer introduces no float
    /// rounding.
    /// </summary>
    public void RealPayment(string TransactionID, decimal LocalizedPrice, string ProductID, string CurrencyCode)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.RealPayment(TransactionID, LocalizedPrice, ProductID, CurrencyCode);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "RealPayment", e.StackTrace);
            }
        }
    }

    public void FlushBufferedData()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.FlushBufferedData();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "FlushBufferedData", e.StackTrace);
            }
        }
    }

    public void InAppPurchase(string WhereWasPurchase, string WhatToBuy, int HowMuchWasBought, int Price, string Currency)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.InAppPurchase(WhereWasPurchase, WhatToBuy, HowMuchWasBought, Price, Currency);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "InAppPurchase", e.StackTrace);
            }
        }
    }

    public void TutorialStep(int step)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.TutorialStep(step);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "TutorialStep", e.StackTrace);
            }
        }
    }

    public void SomeReward(string type)
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.SomeReward(type);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "SomeReward", e.StackTrace);
            }
        }
    }

    public void SavePushKey()
    {
       
    }

    public void AddSessions()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.AddSessions();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "AddSessions", e.StackTrace);
            }
        }
    }

    public void PlayerDeath()
    {
        
      
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.PlayerDeath();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "PlayerDeath", e.StackTrace);
            }
        }
    }

    public void TutorialStepDelay(int step, float delay)
    {
        // Returns before touching any writer until EngineSupportClass.Instance reports GameInited,
        // so tutorial delays reported earlier are dropped rather than held back.
        if (!EngineSupportClass.Instance.GameInited) return;

     

        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.TutorialStepDelay(step, delay);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "TutorialStepDelay", e.StackTrace);
            }
        }
    }

    public void SessionEnd(bool exit)
    {
        // Same initialisation gate as TutorialStepDelay: a session end reported before the game is
        // initialised reaches no writer, and otherwise the exit flag is passed on unchanged.
        if (!EngineSupportClass.Instance.GameInited) return;

    

        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.SessionEnd(exit);
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "SessionEnd", e.StackTrace);
            }
        }
    }

    /// <summary>
    /// Uses the same per-writer isolation as the other events; a failure is recorded under the
    /// event name CallTheBoss.
    /// </summary>
    public void CallTheBoss()
    {
        for (int i = 0; i < writers.Count; i++)
        {
            try
            {
                IStatEngine w = writers[i];
                w.CallTheBoss();
            }
            catch (Exception e)
            {
                Fabric.Crashlytics.Crashlytics.RecordCustomException("StatEngine", "CallTheBoss", e.StackTrace);
            }
        }
    }

}
