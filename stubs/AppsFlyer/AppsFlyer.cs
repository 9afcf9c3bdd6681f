// Stand-in for the AppsFlyer SDK: tracking calls that send nothing; the events it would send are logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appID)
    {
    }

    public static void setCollectIMEI(bool shouldCollect)
    {
    }

    public static void init(string devKey, string callbackObject = null)
    {
    }

    public static void loadConversionData(string callbackObject)
    {
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string data = eventValues == null ? "" : string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value));
        Debug.Log("AppsFlyer.trackRichEvent: " + eventName + " {" + data + "}");
    }
}
