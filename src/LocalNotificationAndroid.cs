using UnityEngine;

public class LocalNotificationAndroid
{
    /* Instantiate Unity Player class */
    const string unityPlayer = "com.unity3d.player.UnityPlayer";

    /* Instantiate plugin class */
    const string pellaniaPlugin = "com.pellania.notificationplugin.NotificationAlarmManager";

    /* Use "currentActivity" to pass Unity activity as context */
    const string currentActivity = "currentActivity";

    private AndroidJavaObject notificationManagerAndroid = null;

    private static LocalNotificationAndroid instance = null;

    private LocalNotificationAndroid() { }

    public static LocalNotificationAndroid Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalNotificationAndroid();
            }
            return instance;
        }
    }

    /// SET notificationAlarm
    ///	param1	: id
    ///	param2	: title
    ///	param3	: message
    ///	param4	: Notification Alert Icon
    ///	param5	: Time (unit = Sconds)
    /// <summary>
    /// Sets the notification alarm.
    /// </summary>
    /// <param name="id">Notification ID for cancel notification afterward</param>
    /// <param name="title">Title</param>
    /// <param name="message">Message</param>
    /// <param name="iconName">Icon name.  This must be placed in the IPhone/Android project asset folder.</param>
    /// <param name="timeFromCurrentTime">Peroid of time (seconds) from now to alert notification.</param>
    public void SetNotificationAlarm(int id, string title, string message, string iconName, int timeFromCurrentTime)
    {
#if UNITY_ANDROID
        CreateAndroidHander();
        if (notificationManagerAndroid != null)
        {
            notificationManagerAndroid.Call("setNotificationAlarm", new object[] { id, title, message, iconName, timeFromCurrentTime });
        }
#endif
    }

    /// <summary>
    /// ClearALL notificationAlarm
    /// </summary>
    public void ClearAll()
    {
#if UNITY_ANDROID
        CreateAndroidHander();
        if (notificationManagerAndroid != null)
        {
            notificationManagerAndroid.Call("clearAll");
        }
#endif
    }

#if UNITY_ANDROID
    private void CreateAndroidHander()
    {
        if (notificationManagerAndroid == null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(pellaniaPlugin))
                notificationManagerAndroid = jc.CallStatic<AndroidJavaObject>("Instance");
        }
    }
#endif
}
