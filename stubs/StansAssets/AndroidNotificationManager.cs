// Stand-in for Stan's Assets' AndroidNotificationManager: keeps the scheduled local notifications and logs them.
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

    public void CancelAllLocalNotifications()
    {
        scheduled.Clear();
        Debug.Log("Local notifications cancelled");
    }

    /// <summary>
    /// Only keeps and logs the builder, so no notification is ever shown, unlike the plugin, which
    /// posts it on the Android device.
    /// </summary>
    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        scheduled.Add(builder);
        string repeat = builder.repeating ? ", then every " + builder.repeatDelay + " s" : string.Empty;
        Debug.Log("Local notification " + builder.id + " scheduled in " + builder.time + " s" + repeat + ": " + builder.title + " / " + builder.message);
    }
}
