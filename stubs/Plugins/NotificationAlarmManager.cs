// Stand-in for the game's Android local-notification plug-in (the Java class
// com.pellania.notificationplugin.NotificationAlarmManager, reached through AndroidJavaClass),
// which can't be had here. It keeps the alarms it is given, in the order set; an alarm set again
// with the same id replaces the earlier one; clearAll cancels them all. Nothing is shown.
using System.Collections.Generic;

namespace com.pellania.notificationplugin
{
	public class NotificationAlarmManager
	{
		public class Alarm
		{
			public int id;
		}

		private static NotificationAlarmManager instance;

		private readonly List<Alarm> alarms = new List<Alarm>();

		public static NotificationAlarmManager Instance()
		{
			if (instance == null) instance = new NotificationAlarmManager();
			return instance;
		}

		public void setNotificationAlarm(int id, string title, string message, string iconName, int seconds)
		{
			alarms.RemoveAll(a => a.id == id);
			alarms.Add(new Alarm { id = id });
		}

		public void clearAll()
		{
			alarms.Clear();
		}
	}
}
