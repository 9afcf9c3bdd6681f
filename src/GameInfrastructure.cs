/*
 * Loads the player's save at startup, keeps it in sync between encrypted PlayerPrefs and Google
 * Play saved games, and sets up the game once a save is chosen. RunGame freezes game time and
 * takes the offline path, which decrypts the local save (or yields null) and passes it to Finish.
 * The Google Play handlers form a longer chain: sign-in result, polling for the snapshot list,
 * loading the snapshot titled SaveNameKey, merging it with the local save through CheckNewSave,
 * and uploading the winner. Finish resumes time, hands the save to the stored callback and starts
 * purchases, language and notification setup. SaveGame writes only to PlayerPrefs; a successful
 * online write deletes the local copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using MEC;
using SA.Common.Pattern;
using SA.Common.Util;
using GameLogicEngine;
using Newtonsoft.Json;
using Fabric.Crashlytics;
using I2.Loc;

[CreateAssetMenu(menuName = "Game/GameInfrastructure")]
public class GameInfrastructure : ScriptableObject
{
    /// <summary>
    /// Set when a listed snapshot is titled SaveNameKey; nothing in this class resets it.
    /// </summary>
    bool isOnlineSaveExist = false; 
    /// <summary>
    /// The save being merged or uploaded; SaveOfflineData and SaveOnlineData serialize it, so it
    /// must be set before either runs.
    /// </summary>
    SaveDesc SaveData;
    /// <summary>
    /// PlayerPrefs key set to 1 on a canceled sign-in or a manual sign-out and deleted by
    /// SignInManual.
    /// </summary>
    string OfflineFlagKey = "offline_flag"; 

    /// <summary>
    /// Serves as both the PlayerPrefs key and the snapshot title, so changing it hides every
    /// existing local and online save.
    /// </summary>
    string SaveNameKey = "deep_raid_save_v4"; 

    /// <summary>
    /// Password handed to Crypt for the local save; a different value would stop existing local
    /// saves from decrypting to the same JSON.
    /// </summary>
    string cached_string = "SAVE_ENCRYPTION_PASSWORD";

    SaveDesc new_save = new SaveDesc();

    /// <summary>
    /// Stays -1 until OnPackageInfoLoaded parses the package versionCode.
    /// </summary>
    public int CurrentVersionCode = -1; // Our verion code of application

    /// <summary>
    /// Called by Finish without a null check, so RunGame or SignInManual must have set it first.
    /// </summary>
    Action<SaveDesc> onFinish;

    bool first_run = true;

    public Texture2D SavesCoverImage;

    public bool SheduleShortNotifications = true;

    public PackageAppInfo Info;
    /// <summary>
    /// Keeps a repeated success result from starting a second list load; Finish clears it.
    /// </summary>
    bool AllreadyLogedIn = false;

    /// <summary>
    /// Set by the first saves-list result; it ends the polling loop and makes later results
    /// ignored.
    /// </summary>
    bool LoadSavesList = false;

    //Local notifications config
    [Header("Local notification settings")]
    public int LocalNotificationMinHours;
    /// <summary>
    /// Min and max are hours of the day, compared with DateTime.Now.Hour (0 to 23); min step is the
    /// least gap in hours before a short notification.
    /// </summary>
    public int LocalNotificationMaxHours;
    public int LocalNotificationMinStepHours;

    //Language mapping
    [Header("Localization settings")]
    public LanguageMap[] LanguagesMapping;

    /// <summary>
    /// ForceMode is set before Stop, and Finish undoes both in the opposite order.
    /// </summary>
    public void RunGame(Action<SaveDesc> OnFinish)
    {
        onFinish = OnFinish;

        TimeTool.ForceMode = true;
        TimeTool.Stop();

        OfflineFlow();
    }

    void CreateOfflineFlag()
    {
        PlayerPrefs.SetInt(OfflineFlagKey, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Success starts the saves-list load at most once; failure or any exception falls back to the
    /// local save, and a canceled sign-in also records the offline flag.
    /// </summary>
    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        try
        {
            if (result.IsSuccess) {
                if (!AllreadyLogedIn) {
                    AllreadyLogedIn = true;
                    Debug.Log("Google play service sign in succeed!");
                    Timing.RunCoroutine(LoadOnlineSavesList(), Segment.RealtimeUpdate);
                }
            }
            else {
                Debug.LogError("Connection failed with code: " + result.code.ToString());
                Debug.LogError("error has resolution: " + result.HasResolution.ToString());
                if (result.code == GP_ConnectionResultCode.CANCELED) {
                    CreateOfflineFlag();
                }
                OfflineFlow();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Google Play crash. Start offline flow");
            Crashlytics.RecordCustomException("Google Play Sign in", "Error code" + result.code.ToString(), ex.StackTrace);
            OfflineFlow();
        }
    }

    /// <summary>
    /// Nothing here catches errors, so a local save that fails to decrypt or parse throws out to
    /// the caller.
    /// </summary>
    void OfflineFlow()
    {
        if (PlayerPrefs.HasKey(SaveNameKey))
        {
            SaveDesc data = LoadOfflineSaveData();
            Finish(data);
        }
        else
        {
            Finish(null);
        }
    }

    /// <summary>
    /// Subscribes once, then asks for the list every 0.5 seconds of real time until
    /// ActionAvailableGameSavesLoaded sets LoadSavesList; a thrown request switches to offline and
    /// stops polling.
    /// </summary>
    IEnumerator<float> LoadOnlineSavesList()
    {
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
        while (!LoadSavesList)
        {
            try
            {
                Debug.Log("Try to get saves list");
                GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
            }
            catch (Exception ex)
            {
                Crashlytics.RecordCustomException("LoadOnlineSavesList", "X3", ex.StackTrace);
                Debug.LogError("Can't load saves list. Go to offline flow");
                OfflineFlow();
                break;
            }
            yield return Timing.WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Only the first result is handled. A failed list leaves isOnlineSaveExist as it was, so
    /// normally Finish(null) follows; a found save is requested by name.
    /// </summary>
    void ActionAvailableGameSavesLoaded(GooglePlayResult res)
    {
        if (!LoadSavesList)
        {
            LoadSavesList = true;
            Debug.Log("List of online saves loaded");
            GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
            if (res.IsSucceeded == true)
            {
                foreach (GP_SnapshotMeta Meta in GooglePlaySavedGamesManager.Instance.AvailableGameSaves)
                {
                    Debug.Log("Online save file");
                    Debug.Log("Meta.Title: " + Meta.Title);
                    Debug.Log("Meta.Description: " + Meta.Description);
                    Debug.Log("Meta.LastModifiedTimestamp: " + Meta.LastModifiedTimestamp);

                    if (Meta.Title == SaveNameKey)
                    {
                        isOnlineSaveExist = true;
                    }
                }
            }
            else
            {
                Debug.Log("Can't load list of saves. Message: " + res.Message + ". Error code:" + res.Response.ToString());
            }

            if (isOnlineSaveExist)
            {
                GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(SaveNameKey);
            }
            else
            {
                Finish(null);
            }
        }
    }

    /// <summary>
    /// Deserializes the online snapshot's JSON into SaveData and lets MergeOffline decide between
    /// it and the local copy.
    /// </summary>
    void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
    {
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
        Debug.Log("Game Save Loaded: " + result.Message);

        if (result.IsSucceeded)
        {
            Debug.Log("Snapshot.Title: " + result.Snapshot.meta.Title);
            Debug.Log("Snapshot.LastModifiedTimestamp: " + result.Snapshot.meta.LastModifiedTimestamp);

            string data = result.Snapshot.stringData;
            Debug.Log("LOAD: " + data);
            SaveData = JsonConvert.DeserializeObject<SaveDesc>(data);

            MergeOffline();
        }
        else
        {
            Debug.Log("Error on load");
            Finish(null);
        }
    }

    /// <summary>
    /// Reverses SaveOfflineData: stored Base64 string, then decrypted JSON, then SaveDesc.
    /// </summary>
    SaveDesc LoadOfflineSaveData()
    {
        string stored = PlayerPrefs.GetString(SaveNameKey);
        string decrypted = Crypt.Decrypt(stored, cached_string);
        return JsonConvert.DeserializeObject<SaveDesc>(decrypted);
    }

    /// <summary>
    /// Serializes SaveData to JSON, encrypts it to Base64 and flushes it to PlayerPrefs.
    /// </summary>
    void SaveOfflineData()
    {
        string json = JsonConvert.SerializeObject(SaveData);
        string encrypted = Crypt.Encrypt(json, cached_string);
        PlayerPrefs.SetString(SaveNameKey, encrypted);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The local save replaces the online one only if CheckNewSave says it is no lower on all three
    /// measures, and it is then uploaded. A local save that fails to load is recorded and the
    /// online save kept; Finish always receives SaveData.
    /// </summary>
    void MergeOffline()
    {
        if (PlayerPrefs.HasKey(SaveNameKey))
        {
            try
            {
                SaveDesc data = LoadOfflineSaveData();

                //Check if local saves more useful
                if (CheckNewSave(SaveData, data))
                {
                    Debug.Log("Merge offline save to online save");
                    SaveData = data;
                    SaveOnlineData();
                }
            }
            catch (Exception ex)
            {
                Crashlytics.RecordCustomException("MergeOffline", "X3", ex.StackTrace);
            }
        }
        Finish(SaveData);
    }

    /// <summary>
    /// The handler is subscribed before the request so the result is not missed. Played time is
    /// TotalTimeInGame times 1000, truncated: 12.5 becomes 12500. A null SaveData throws and is
    /// only recorded.
    /// </summary>
    public void SaveOnlineData()
    {
        try
        {
            string description = "Deep Raid save. Modified data at: " + DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
            string data = JsonConvert.SerializeObject(SaveData);
            GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;

            GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(SaveNameKey,
                description,
                SavesCoverImage,
                data,
                (long)(SaveData.TotalTimeInGame * 1000.0f));
        }
        catch (Exception ex)
        {
            Crashlytics.RecordCustomException("SaveOnlineData", "X3", ex.StackTrace);
        }
    }

    /// <summary>
    /// Keeps the server snapshot unless the conflicting one passes CheckNewSave against it; since
    /// ties pass, equal saves resolve to the conflicting snapshot.
    /// </summary>
    void ActionConflict(GP_SnapshotConflict result)
    {
        Debug.Log("Conflict Detected: ");
        GP_Snapshot serverSnapshot = result.Snapshot;
        GP_Snapshot conflictSnapshot = result.ConflictingSnapshot;
        GP_Snapshot selected = serverSnapshot;
        SaveDesc sData = JsonConvert.DeserializeObject<SaveDesc>(serverSnapshot.stringData);
        SaveDesc cData = JsonConvert.DeserializeObject<SaveDesc>(conflictSnapshot.stringData);
        if (CheckNewSave(sData, cData))
        {
            Debug.Log("conflictSnapshot selected due to check");
            selected = conflictSnapshot;
        }
        else
        {
            Debug.Log("old snapshot selected due to check");
        }
        result.Resolve(selected);
    }

    /// <summary>
    /// The local copy is deleted only after a successful online write, so it survives a failed
    /// upload.
    /// </summary>
    void ActionGameSaveResult(GP_SpanshotLoadResult result)
    {
        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
        Debug.Log("Online save result: " + result.Message);
        if (result.IsSucceeded)
        {
            Debug.Log("Games Saved: " + result.Snapshot.meta.Title);

            //Delete offline data if it's exists
            if (PlayerPrefs.HasKey(SaveNameKey)) {
                PlayerPrefs.DeleteKey(SaveNameKey);
                PlayerPrefs.Save();
                Debug.Log("PlayerPrefs save was deleted due to online save");
            }
        }
        else
        {
            Debug.Log("Games Save Failed");
        }
    }

	/// <summary>
	/// Cancels every scheduled notification, then schedules one daily repeating notification and,
	/// if enabled, one single short one. With min 10, max 21, step 3: at 22:00 the first delay is
	/// 24 - 22 + 10 = 12, so the long one fires in 36 hours and the short one in 12; at 08:00 the
	/// delays are 2, so 26 hours, and max(2, 3) = 3 hours; at 15:00 they are 24 and 3 hours.
	/// </summary>
	public void LocalNotificationsUpdate()
	{
        int min_hours = LocalNotificationMinHours;
        int max_hours = LocalNotificationMaxHours;
        int min_step_hours = LocalNotificationMinStepHours;
        int hourToSeconds = 60 * 60;
        
        Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();

        // Stays 0 inside the window, including exactly at max_hours, so the long notification
        // comes at the same hour the next day.
        int hoursToFirstNotification = 0;
        if (DateTime.Now.Hour > max_hours)
        {
            //if it's later, than expacted hours, send notification tommorow
            hoursToFirstNotification = 24 - DateTime.Now.Hour + min_hours;
        }

        if (DateTime.Now.Hour < min_hours)
        {
            // if it is earlier, than min hours
            hoursToFirstNotification = min_hours - DateTime.Now.Hour;
        }

        Debug.Log("Start sheduling local notifications. Now: " + System.DateTime.Now);
        AndroidNotificationBuilder builder = new AndroidNotificationBuilder(IdFactory.NextId,
			ScriptLocalization.LocalNotifications.LocalNotificationTitle,
			ScriptLocalization.LocalNotifications.LocalNotificationBody,
			(24 + hoursToFirstNotification) * hourToSeconds);

        Debug.Log("Long notification was set on: " + (24 + hoursToFirstNotification).ToString() + " hours. Start time: "
            + System.DateTime.Now.AddSeconds((24 + hoursToFirstNotification) * hourToSeconds).ToString());

        builder.SetRepeating(true);
        builder.SetRepeatDelay(24 * hourToSeconds);
        Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder);

        if (SheduleShortNotifications)
        {
            //SHORT LOCAL NOTIFICATIONS
            int hoursToNextNotification = min_step_hours;

            // Moves the short notification to the next day's min_hours when the step would pass
            // max_hours.
            if (DateTime.Now.Hour + min_step_hours > max_hours)
            {
                //if it's later, than expacted hours, send notification tommorow
                hoursToNextNotification = 24 - DateTime.Now.Hour + min_hours;
            }

            if (DateTime.Now.Hour < min_hours)
            {
                // if it is earlier, than min hours
                int hoursToWindow = min_hours - DateTime.Now.Hour;
                // The short notification never comes sooner than min_step_hours.
                if (hoursToWindow < min_step_hours)
                {
                    hoursToNextNotification = min_step_hours;
                }
                else
                {
                    hoursToNextNotification = hoursToWindow;
                }
            }

            AndroidNotificationBuilder builder_short = new AndroidNotificationBuilder(IdFactory.NextId,
                ScriptLocalization.LocalNotifications.LocalNotificationTitle,
                ScriptLocalization.LocalNotifications.LocalNotificationBody,
                (hoursToNextNotification) * hourToSeconds);
            Debug.Log("Short notification was set on: " + (hoursToNextNotification).ToString() + " hours. Start time: "
                + System.DateTime.Now.AddSeconds(hoursToNextNotification * hourToSeconds).ToString());
            Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder_short);
        }
    }

    /// <summary>
    /// Polls every second until the LevelsRun statistic is above 2, then schedules notifications,
    /// recording rather than throwing any failure.
    /// </summary>
    IEnumerator<float> CheckToCreateLocalNotifications()
    {
        //Wait for lobby
        while (Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.LevelsRun) <= 2)
        {
            yield return Timing.WaitForSeconds(1.0f);
        }

        try
        {
            LocalNotificationsUpdate(); 
        }
        catch (Exception ex)
        {
            Crashlytics.RecordCustomException("GameInfrastructure", "LocalNotificationsUpdate", ex.StackTrace);
        }
    }

    /// <summary>
    /// The first map in LanguagesMapping that lists the system language wins, so order decides
    /// duplicates; with no match the language is set by the enum's name.
    /// </summary>
    void CheckLanguage()
    {
        Debug.Log("System language: " + Application.systemLanguage.ToString());
        foreach (LanguageMap map in LanguagesMapping) 
        {
            foreach (SystemLanguage lang in map.Languages)
            {
                if (Application.systemLanguage == lang)
                {
                    LocalizationManager.CurrentLanguageCode = map.LanguageCode;
                    Debug.Log("Setted game language: " + LocalizationManager.CurrentLanguage);
                    return;
                }
            }
        }

        LocalizationManager.CurrentLanguage = Application.systemLanguage.ToString();
        Debug.Log("Setted game language: " + LocalizationManager.CurrentLanguage);
    }

    /// <summary>
    /// Language is set before LocalizationChangeEvent fires so listeners see it; the notification
    /// coroutine is tied to the EngineSupportClass GameObject.
    /// </summary>
    public void Finish(SaveDesc save) 
    {
        AllreadyLogedIn = false;
        TimeTool.Play();
        TimeTool.ForceMode = false;
        onFinish(save);

        IAP_Manager.Instance.Init(false);

        CheckLanguage();
        GameConfig.Instance.LocalizationChangeEvent.Invoke();

        try
        {
            Timing.RunCoroutine(CheckToCreateLocalNotifications(), EngineSupportClass.Instance.gameObject);
        }
        catch (Exception ex)
        {
            Crashlytics.RecordCustomException("GameInfrastructure", "CheckToCreateLocalNotifications", ex.StackTrace);
        }
    }

    /// <summary>
    /// True only when newSave is at least equal on play time, player level and runs; ties count as
    /// newer. Online level 10, 50 runs, 3600 time against local 10, 51, 3700 picks the local save;
    /// a local level of 9 keeps the online one.
    /// </summary>
    bool CheckNewSave(SaveDesc oldSave, SaveDesc newSave)
    {
        bool playTimeMore = newSave.TotalTimeInGame >= oldSave.TotalTimeInGame;
        bool playerLevelMore = newSave.PlayerLevel >= oldSave.PlayerLevel;
        bool runsMore = newSave.TotalStats.Get(ActorStatistics.Items.LevelsRun) >= oldSave.TotalStats.Get(ActorStatistics.Items.LevelsRun);
        return (playerLevelMore && runsMore && playTimeMore);
    }

    /// <summary>
    /// new_save is assigned to SaveData only after BuildSave returns, so a throwing build leaves
    /// SaveData unchanged.
    /// </summary>
    public void SaveGame()
    {
        try
        {
            new_save = new SaveDesc();
            EngineSupportClass.Instance.BuildSave(ref new_save, false);
            SaveData = new_save; 
            SaveOfflineData();
        }
        catch (Exception ex)
        {
            Crashlytics.RecordCustomException("Saving game", "X3", ex.StackTrace);
        }
    }

    /// <summary>
    /// Saves locally before signing out and flags offline.
    /// </summary>
    public void SignOutManual()
    {
        SaveGame();
        PlayerPrefs.SetInt(OfflineFlagKey, 1);
        PlayerPrefs.Save();
        GooglePlayConnection.Instance.SignOut();
    }

    /// <summary>
    /// Clears the offline flag and reruns the startup load.
    /// </summary>
    public void SignInManual(Action<SaveDesc> OnFinish) 
    {
        PlayerPrefs.DeleteKey(OfflineFlagKey);
        RunGame(OnFinish);
    }


    /// <summary>
    /// Subscribes before requesting so the loaded event is not missed.
    /// </summary>
    public void LoadPackageInfo()
    {

        AndroidAppInfoLoader.ActionPacakgeInfoLoaded += OnPackageInfoLoaded;
        Singleton<AndroidAppInfoLoader>.Instance.LoadPackageInfo();
    }

    /// <summary>
    /// Unsubscribes, logs the package fields and parses versionCode; a non-numeric value throws
    /// inside the try, leaving CurrentVersionCode unchanged.
    /// </summary>
    void OnPackageInfoLoaded(PackageAppInfo PackageInfo)
    {
        try
        {
            AndroidAppInfoLoader.ActionPacakgeInfoLoaded -= OnPackageInfoLoaded;
            Info = PackageInfo;
            string data = string.Empty;
            data += "versionName: " + PackageInfo.versionName + "\n";
            data += "versionCode: " + PackageInfo.versionCode + "\n";
            data += "packageName" + PackageInfo.packageName + "\n";
            data += "lastUpdateTime:" + Convert.ToString(PackageInfo.lastUpdateTime) + "\n";
            data += "sharedUserId" + PackageInfo.sharedUserId + "\n";
            data += "sharedUserLabel" + PackageInfo.sharedUserLabel;
            Debug.Log(data);


            //Convert for compare
            CurrentVersionCode = Convert.ToInt32(PackageInfo.versionCode);
        }
        catch (System.Exception ex)
        {
            Crashlytics.RecordCustomException("OnPackageInfoLoaded", "X3", ex.StackTrace);
        }
    }
}
