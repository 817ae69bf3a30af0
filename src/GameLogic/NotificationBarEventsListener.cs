using System;

namespace GameLogic
{
    /// <summary>
    /// Notifications for the navigation bars: OnEventReceived carries the index of the home bar
    /// page that has news.
    /// </summary>
    public static class NotificationBarEventsListener
    {
        public static event Action<int> OnEventReceived;
    }
}
