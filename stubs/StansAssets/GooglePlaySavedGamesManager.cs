// Stand-in for Stan's Assets' GooglePlaySavedGamesManager: not signed in, so every request is answered as failed and no save exists.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
    public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded = null;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded = null;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult = null;

    List<GP_SnapshotMeta> saves = new List<GP_SnapshotMeta>();

    public List<GP_SnapshotMeta> AvailableGameSaves
    {
        get { return saves; }
    }

    /// <summary>
    /// Every request here fails at once without reaching Google Play Games, and CreateNewSnapshot
    /// ignores all its arguments and stores nothing, unlike the plugin.
    /// </summary>
    public void LoadAvailableSavedGames()
    {
        if (ActionAvailableGameSavesLoaded != null)
            ActionAvailableGameSavesLoaded(new GooglePlayResult(false, "Not signed in"));
    }

    public void LoadSpanshotByName(string name)
    {
        if (ActionGameSaveLoaded != null)
            ActionGameSaveLoaded(new GP_SpanshotLoadResult(false, "Not signed in"));
    }

    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData, long PlayedTime)
    {
        if (ActionGameSaveResult != null)
            ActionGameSaveResult(new GP_SpanshotLoadResult(false, "Not signed in"));
    }
}
