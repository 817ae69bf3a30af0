/*
 * Delivers GameEvent values to subscribers whose filter mask shares a bit with the event, and can
 * cap how many events of a masked group get through. Each configured mask has a maximum and a
 * running count. NotifyEvent refuses the event if any mask overlapping it is at its maximum.
 * Otherwise it raises the count of every overlapping mask and calls the matching subscribers in
 * subscription order. While callbacks run, the notifying flag turns further NotifyEvent,
 * Subscribe, Unsubscribe and configuration calls into no-ops, so an event raised from inside a
 * callback is dropped here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

public class GameEventsDispatcher {
	
	private List<int> subscribersId;
	private Dictionary<int,int> subscribersFilter;
	private	Dictionary<int,Action<GameEvent,object>> subscribersCallback;
	/// <summary>
	/// Maps each flag mask to the most events it admits; eventsCurrentCardinality holds the count
	/// so far, and the two are added to and cleared together, so they share keys.
	/// </summary>
	private Dictionary<int,int> eventsMaxCardinality;
	private Dictionary<int,int> eventsCurrentCardinality;

	private bool notifying;

	/// <summary>
	/// Static, so a name set through any dispatcher is seen by all of them and survives Reset.
	/// </summary>
	private static Dictionary<int,string> subscribersNames = new Dictionary<int, string>();

	public GameEventsDispatcher () {
		subscribersId = new List<int>();
		subscribersFilter = new Dictionary<int, int>();
		subscribersCallback = new Dictionary<int, Action<GameEvent,object>>();
		eventsMaxCardinality = new Dictionary<int, int>();
		eventsCurrentCardinality = new Dictionary<int, int>();
	}

	public void ConfigureEvent (int cardinality, params GameEvent[] gameEvents) {
		int flagsMask = GameEventsUtils.GetFlagsByEvents(gameEvents);
		ConfigureEvent(cardinality,flagsMask);
	}

	/// <summary>
	/// A mask that is already configured keeps its first cardinality, and a later call is ignored
	/// until ResetConfiguration. Example: ConfigureEvent(1, Goal, OutOfPlay) lets one Goal or
	/// OutOfPlay through, after which both are refused.
	/// </summary>
	public void ConfigureEvent (int cardinality, int flagsMask) {
		if(!notifying && !eventsMaxCardinality.ContainsKey(flagsMask)) {
			eventsMaxCardinality.Add(flagsMask,cardinality);
			eventsCurrentCardinality.Add(flagsMask,0);
		}
	}

	public void ResetConfiguration () {
		if(!notifying) {
			eventsMaxCardinality.Clear();
			eventsCurrentCardinality.Clear();
		}
	}

	/// <summary>
	/// Zeroes the counts but keeps masks and maxima, so capped events pass again.
	/// </summary>
	public bool ResetNotificationCounter () {
		if(eventsCurrentCardinality != null && eventsMaxCardinality != null) {
			foreach(int flagMask in eventsMaxCardinality.Keys) {
				eventsCurrentCardinality[flagMask] = 0;
			}
			return true;
		} else {
			return false;
		}
	}

	public void Subscribe(int subscriberId, int eventFilter, Action<GameEvent,object> onEvent) {
		if(!notifying && !this.subscribersId.Contains(subscriberId)) {
			this.subscribersId.Add(subscriberId);
			this.subscribersFilter.Add(subscriberId, eventFilter);
			this.subscribersCallback.Add(subscriberId, onEvent);
		}
	}

	public void Unsubscribe(int subscriberId) {
		if(!notifying && this.subscribersId.Contains(subscriberId)) {
			this.subscribersId.Remove(subscriberId);
			this.subscribersFilter.Remove(subscriberId);
			this.subscribersCallback.Remove(subscriberId);
		}
	}

	[Conditional("UNITY_EDITOR")]
	public void SetSubscriberName (int subscriberId, string subscriberName) {
		if(!subscribersNames.ContainsKey(subscriberId)) {
			subscribersNames.Add(subscriberId,string.Empty);
		}

		subscribersNames[subscriberId] = subscriberName;
	}

	[Conditional("UNITY_EDITOR")]
	public void GetSubscriberName (int subscriberId, ref string subscriberName) {
		subscriberName = subscribersNames.ContainsKey(subscriberId) ? subscribersNames[subscriberId] : "Unknown subscriber " + subscriberId;
	}

	#region Notifications

	public void NotifyEvent (GameEvent gameEvent, object eventParam = null) {
		if(!notifying && AllowedNotification(gameEvent)) {

			// The count rises before any subscriber is checked, so an event that no subscriber
			// listens to still uses up its cap.
			IncreaseNotificationCount(gameEvent);

			notifying = true;

			for(int i=0; i < subscribersId.Count;i++) {
				NotifyEventToSubscriber(gameEvent,subscribersId[i],eventParam);
			}

			notifying = false;

		}
	}

	private void NotifyEventToSubscriber (GameEvent gameEvent, int subscriberId, object eventParam) {
		int gameEventFlag = (int)gameEvent;
		int subscriptionEventFlagMask = subscribersFilter[subscriberId];

		// A subscriber with filter 0 never receives anything.
		if((subscriptionEventFlagMask & gameEventFlag) > 0) {
			subscribersCallback[subscriberId](gameEvent,eventParam);
		}
	}

	private void IncreaseNotificationCount (GameEvent gameEvent) {
		foreach(int flagsMask in eventsMaxCardinality.Keys) {
			if((flagsMask & ((int)gameEvent)) > 0) {
				eventsCurrentCardinality[flagsMask]++;
			}
		}
	}

	/// <summary>
	/// A mask with cardinality 0 blocks its events from the start; masks that share no bit with the
	/// event are not consulted.
	/// </summary>
	private bool AllowedNotification (GameEvent gameEvent) {
		bool allowed = true;
		foreach(KeyValuePair<int, int> element in eventsCurrentCardinality) {
			int flagMask = element.Key;
			int current = element.Value;

			// Si es el evento correcto
			if((flagMask & ((int)gameEvent)) > 0) {

				// Si esta en la maxima cantidad, salgo sin permitir la notificacion
				int max = eventsMaxCardinality[flagMask];
				if(current >= max) {
					allowed = false;
					break;
				}
			}
		}

		return allowed;
	}
	#endregion

	/// <summary>
	/// Same effect as ResetNotificationCounter; subscribers and configured masks stay.
	/// </summary>
	public void Reset () {
		foreach(int flagMask in eventsMaxCardinality.Keys) {
			eventsCurrentCardinality[flagMask] = 0;
		}
	}

	public bool Notifying { get { return notifying; } }

	public bool IsSubscribed (int subscriberId) {
		return subscribersId.Contains(subscriberId);
	}

	~GameEventsDispatcher () {
		subscribersId.Clear();
		subscribersFilter.Clear();
		subscribersCallback.Clear();
		eventsMaxCardinality.Clear();
		eventsCurrentCardinality.Clear();
	}
}
