/*
 * Gathers per-second frame counts and forwards game events to StatEngine. Start subscribes to the
 * engine and player dispatchers, and OnDestroy unsubscribes. Update counts frames against unscaled
 * time, folds each full second into min, max, sum and sample count, and calls StatEngine.Update
 * every frame. A location start resets these figures and a location end passes them on, so they
 * cover one location.
 */
using UnityEngine;
using System;
using Fabric.Crashlytics;
using GameLogicEngine;

public class Statistics : MonoBehaviour
{
    int Frames = 0;


    float TimeBuffer = 0f;

    int MinFPS = 999;
    int MaxFPS = 0;
    int SumFPS = 0;
    int CountsFPS = 0;

    // Use this for initialization
    void Start()
    {
        Engine.Instance.dispatcher.AddListener(EngineEvents);
        Engine.Instance.Player.dispatcher.AddListener(PlayerEvent);
    }

    void OnDestroy()
    {
        Engine.Instance.dispatcher.RemoveListener(EngineEvents);
        Engine.Instance.Player.dispatcher.RemoveListener(PlayerEvent);
    }

    // Update is called once per frame
    void Update()
    {
        Frames++;
        TimeBuffer += Time.unscaledDeltaTime;

        // Subtracting 1 keeps the overshoot. For example, a buffer at 0.9 plus a 0.3 s frame
        // records the sample and leaves 0.2 for the next second.
        if (TimeBuffer >= 1)
        {
            if (Frames < MinFPS)
                MinFPS = Frames;

            if (Frames > MaxFPS)
                MaxFPS = Frames;

            SumFPS += Frames;
            CountsFPS++;

            Frames = 0;
            TimeBuffer -= 1;

        }

        StatEngine.Instance.Update();
    }

    void DropFPSData()
    {

        // 999 is a start value that any real sample replaces. If no full second passes before the
        // location ends, 999 and zeros are sent.
        MinFPS = 999;
        MaxFPS = 0;
        SumFPS = 0;
        CountsFPS = 0;

    }

    void LevelUp()
    {
        StatEngine.Instance.LevelUp();
    }

    void AdsChestSpawn()
    {
        StatEngine.Instance.AdsChestSpawn();
    }

    void LocationEnd(bool success)
    {
        StatEngine.Instance.LocationEnd(success, MinFPS, MaxFPS, SumFPS, CountsFPS);
    }

    void LocationStart()
    {
        StatEngine.Instance.LocationStart();

        DropFPSData();
    }

    void Prestige()
    {
        StatEngine.Instance.Prestige();
    }

    void PlayerEvent(int e)
    {
        switch ((PlayerActor.EventTypes)e)
        {
            case PlayerActor.EventTypes.LevelUp:
                LevelUp();
                break;

            case PlayerActor.EventTypes.Died:

                // A death ends the location as a failure only when LevelsRun equals the current
                // level.
                if (Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.LevelsRun) == Engine.Instance.world.CurrentLevel)
                    LocationEnd(false);

                break;

        }
    }

    void EngineEvents(int e)
    {
        switch ((Engine.EventTypes)e)
        {
            case Engine.EventTypes.LevelFinished:
                // A finish counts as a finished location only at the player's max level, but the
                // levels-finished counter rises on every finish. A garbage collection runs only
                // once FastPool reports that creation is done.
                if (Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.MaxLevel) == Engine.Instance.world.CurrentLevel)
                    LocationEnd(true);

                StatEngine.Instance.UserParamIncrement("Total levels finished", 1);

                if (FastPool.CreatingDone())
                    GC.Collect();
                break;

            case Engine.EventTypes.NewLevel:
                if (Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.MaxLevel) == Engine.Instance.world.CurrentLevel)
                {
                    LocationStart();

                    if (FastPool.CreatingDone())
                        GC.Collect();
                }
                break;
            case Engine.EventTypes.Prestige_EnterState:

                Prestige();
                break;

            case Engine.EventTypes.AdsChestSpawn:
                AdsChestSpawn();
                break;
        }

    }


}
