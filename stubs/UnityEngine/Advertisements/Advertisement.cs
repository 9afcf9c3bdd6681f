// Stand-in for UnityEngine.Advertisements.Advertisement: an ad service that is ready once initialized and reports every ad as watched.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }

        public static bool isInitialized { get; private set; } = false;

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement.Initialize: " + gameId + (testMode ? " (test mode)" : ""));
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement.Show: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }

        /// <summary>Shows the default placement.</summary>
        public static void Show(ShowOptions showOptions)
        {
            Show("default", showOptions);
        }
    }
}
