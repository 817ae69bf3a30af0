/*
 * Editor-only logging helpers. Each method carries Conditional("UNITY_EDITOR"), so calls to it,
 * including the evaluation of their arguments, are dropped when that symbol is not defined. The
 * list helpers log one line per item, built as prefix + item.ToString() + suffix.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Multiplayer
{
    public class DebugUtils
    {
    	#region Log wrappers
    	[System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DebugLog(string message)
        {
            Debug.Log(message);
        }
    	[System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DebugLogCredentials(List<AccountCredentials> credentials, string prefix = "", string suffix = "")
        {
            for(int i = 0; i < credentials.Count; i++)
                Debug.Log(prefix + (credentials[i].ToString()) + suffix);
        }
    	[System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DebugLogList<T>(List<T> items, string prefix = "", string suffix = "") where T:class
        {
            for(int i = 0; i < items.Count; i++)
                Debug.Log(prefix + items[i].ToString() + suffix);
        }
    	[System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void DebugLogFriends(FriendsList friendsList, string prefix = "", string suffix = "")
        {
            for(int i = 0; i < friendsList.Count; i++)
                Debug.Log(prefix + friendsList[i].ToString() + suffix);
        }
        #endregion
    }
}
