// Stand-in for the game's Android local-notification plug-in (the Java class
// com.pellania.notificationplugin.NotificationAlarmManager, reached through AndroidJavaClass),
// which can't be had here. It keeps the alarms it is given, due that many seconds after the call
// (wall clock), in Scheduled, in the order set; an alarm set again with the same id replaces the
// earlier one; clearAll cancels them all. Nothing is shown.
using System;
using System.Collections.Generic;

namespace com.pellania.notificationplugin
{
	public class NotificationAlarmManager
	{
		public class Alarm
		{
			public int id;
			public string title;
			public string message;
			public string iconName;
			public DateTime due;
		}

		private static NotificationAlarmManager instance;

		private readonly List<Alarm> alarms = new List<Alarm>();

		public static NotificationAlarmManager Instance()
		{
			if (instance == null) instance = new NotificationAlarmManager();
			return instance;
		}

		/// <summary>The alarms set and not cleared (copies).</summary>
		public static List<Alarm> Scheduled
		{
			get
			{
				List<Alarm> copy = new List<Alarm>();
				if (instance != null)
					foreach (Alarm a in instance.alarms)
						copy.Add(new Alarm { id = a.id, title = a.title, message = a.message, iconName = a.iconName, due = a.due });
				return copy;
			}
		}

		public void setNotificationAlarm(int id, string title, string message, string iconName, int seconds)
		{
			alarms.RemoveAll(a => a.id == id);
			alarms.Add(new Alarm { id = id, title = title, message = message, iconName = iconName, due = DateTime.Now.AddSeconds(seconds) });
		}

		public void clearAll()
		{
			alarms.Clear();
		}
	}
}
