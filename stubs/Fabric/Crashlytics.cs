// Stand-in for Fabric's Crashlytics: recorded exceptions are written to the log.
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTraceString)
        {
            Debug.LogWarning("Crashlytics: " + name + ": " + reason + "\n" + stackTraceString);
        }
    }
}
