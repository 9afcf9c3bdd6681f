/*
 * Gates game saves in a singleton that lasts across scenes. Save goes ahead only while isSave is
 * set and no save is already running. It hands the work to GameInfrastructure.SaveGame and reports
 * any exception to Crashlytics. Then it flushes StatEngine's buffered data. SheduleSave puts off a
 * Save by a real-time delay through a MEC coroutine.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MEC;

/// <summary>
/// Service that handles saving the game.
/// </summary>
public class SaveLoader : MonoBehaviour
{
    private static SaveLoader _instance = null;

    public static SaveLoader Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SaveLoader>();
            }
            return _instance;
        }
    }

    public bool isSave;

    public bool isLoad;

    public bool isTutorialSave;

    public GameInfrastructure infrastructure;

    private bool PreviouslyLoaded = false;

    private bool isInSave = false;

    public string SaveID = "YOUR_SAVE_ID";

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
    }

    /// <summary>
    /// True only when level and levels-run count did not drop and total time strictly grew; equal
    /// play time is rejected.
    /// </summary>
    private bool isNewSaveOk(SaveDesc oldOne, SaveDesc newOne)
    {
        return oldOne.PlayerLevel <= newOne.PlayerLevel &&
               oldOne.TotalTimeInGame < newOne.TotalTimeInGame &&
               oldOne.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.LevelsRun) <= newOne.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.LevelsRun);
    }

    public void Save(bool LevelSave = false)
    {
        if (!isSave)
        {
            return;
        }

        // A Save called while SaveGame is still running returns at once.
        if (isInSave)
        {
            return;
        }

        try
        {
            isInSave = true;

            infrastructure.SaveGame();

        }
        catch (Exception ex)
        {
            Fabric.Crashlytics.Crashlytics.RecordCustomException("SaveLoader", "Can't save game", ex.StackTrace);
        }

        // Cleared after the catch, so a failed save does not block later ones. The flush below
        // runs either way.
        isInSave = false;

        StatEngine.Instance.FlushBufferedData();
    }
    public void SheduleSave(float delay)
    {
        if (!isSave)
        {
            return;
        }
        // Save checks isSave again when the delay ends, so clearing it in the meantime drops the
        // scheduled save.
        Timing.RunCoroutine(DelayedSave(delay), Segment.RealtimeUpdate);
    }

    IEnumerator<float> DelayedSave(float delay)
    {
        yield return Timing.WaitForSeconds(delay);
        Save(false);
    }

    public void onTimeVerifyFinished(DevToDev.TimeVerificationStatus status)
    {
        StatEngine.Instance.MarkUserAsCheater();
    }
}
