// Stand-in for the AppsFlyer SDK: tracking calls that send nothing.
using System.Collections.Generic;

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
    }
}
