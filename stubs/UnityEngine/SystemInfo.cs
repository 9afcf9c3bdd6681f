// Stand-in for UnityEngine.SystemInfo: the graphics device name, from GAME_DEVICE_NAME if set.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string graphicsDeviceName
        {
            get { return System.Environment.GetEnvironmentVariable("GAME_DEVICE_NAME") ?? "Stand-in Graphics Device"; }
        }
    }
}
