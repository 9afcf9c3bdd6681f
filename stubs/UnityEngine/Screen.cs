// Stand-in for UnityEngine.Screen: a 1080 x 1920 portrait screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
