// Stand-in for UnityEngine.Application: a desktop player with settable data folder, quit flag and log event.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived = null;

        /// <summary>Set by Quit(); the host stops when it sees it.</summary>
        public static bool isQuitRequested = false;

        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.GetFullPath("playerdata");

        /// <summary>The Data folder next to the binaries; streaming assets are read from it too.</summary>
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

        /// <summary>
        /// Here the same folder as dataPath, while Unity's desktop players use a StreamingAssets
        /// folder inside dataPath.
        /// </summary>
        public static string streamingAssetsPath { get { return dataPath; } }

        public static RuntimePlatform platform
        {
            // Any host that is not Windows reports LinuxPlayer, macOS included, where Unity would
            // report OSXPlayer.
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
        }

        public static NetworkReachability internetReachability
        {
            // A fixed answer, while Unity reports the device's actual connection state.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>From GAME_LANGUAGE (a language name) if set, else from the process culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
                if (!string.IsNullOrEmpty(setting))
                    return Enum.TryParse(setting, true, out SystemLanguage lang) ? lang : SystemLanguage.Unknown;
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.Name == "zh-Hans" || culture.Name == "zh-CN" || culture.Name == "zh-SG")
                    return SystemLanguage.ChineseSimplified;
                if (culture.Name.StartsWith("zh"))
                    return SystemLanguage.ChineseTraditional;
                while (!culture.IsNeutralCulture && culture.Parent != culture && culture.Parent.Name != "")
                    culture = culture.Parent;
                if (culture.Name == "")
                    return SystemLanguage.English;
                if (culture.TwoLetterISOLanguageName == "nb" || culture.TwoLetterISOLanguageName == "nn")
                    return SystemLanguage.Norwegian;
                return Enum.TryParse(culture.EnglishName, true, out SystemLanguage found) ? found : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            // Only logs, while Unity opens the address in the system browser.
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            isQuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
