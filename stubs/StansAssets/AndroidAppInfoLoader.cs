// Stand-in for Stan's Assets' AndroidAppInfoLoader: answers the version set by GAME_APP_VERSION (default 1).
using System;
using SA.Common.Pattern;

public class AndroidAppInfoLoader : Singleton<AndroidAppInfoLoader>
{
    public static event Action<PackageAppInfo> ActionPacakgeInfoLoaded = null;

    /// <summary>
    /// The event fires at once with the same string in both fields, unlike the plugin, which gets
    /// them back from Android.
    /// </summary>
    public void LoadPackageInfo()
    {
        string version = Environment.GetEnvironmentVariable("GAME_APP_VERSION");
        if (string.IsNullOrEmpty(version))
            version = "1";
        PackageAppInfo info = new PackageAppInfo();
        info.versionCode = version;
        info.versionName = version;
        if (ActionPacakgeInfoLoaded != null)
            ActionPacakgeInfoLoaded(info);
    }
}
