using System;
using System.Collections.Generic;

namespace GameLogic
{
    /// <summary>
    /// Notifications for the navigation bars: OnEventReceived carries the index of the home bar
    /// page that has news. The badges are kept by page content id ("Name".GetHashCode(), this
    /// process only); itemShopNotification holds the ids of shop items with news.
    /// </summary>
    public static class NotificationBarEventsListener
    {
        public static event Action<int> OnEventReceived;

        public static Dictionary<int, bool> notificationBarHome = new Dictionary<int, bool>();
        public static Dictionary<int, bool> notificationBarShop = new Dictionary<int, bool>();
        public static List<string> itemShopNotification = new List<string>();

        public static bool HasNotificationInShop()
        {
            return notificationBarShop.ContainsValue(true);
        }
    }
}
