using System;
using System.Collections.Generic;
using UnityEngine;

public class FootballGameEvents : MonoBehaviour {

	private ActionController actionController;
	private GameEventsDispatcher eventsDispatcher;
	private bool actionStarted;

	private BaseFootballGameEventsParam defaultCpuEventParam = new BaseFootballGameEventsParam ();
	private BaseFootballGameEventsParam defaultHumanEventParam = new BaseFootballGameEventsParam ();
	private BaseFootballGameEventsParam defaultSystemEventParam = new BaseFootballGameEventsParam ();

	private Queue<GameEvent> eventQ = new Queue<GameEvent>();
	private Queue<BaseFootballGameEventsParam> paramQ = new Queue<BaseFootballGameEventsParam>(); 

	public event Action<int> OnProcessQueue;

	private void Awake() {
		enabled = false;

		// GameEvents
		eventsDispatcher = new GameEventsDispatcher();

		// Events for action controller
		actionController = GameplayComponents.Instance.GetObjectComponent<ActionController>(StaticConf.GameComponentsID.ActionController);
		actionController.OnActionBegin += OnActionBegin;
		actionController.OnActionEnd += OnActionEnd;

		// Default event params
		defaultCpuEventParam.playerType = BaseFootballGameEventsParam.TYPE_CPU;
		defaultHumanEventParam.playerType = BaseFootballGameEventsParam.TYPE_HUMAN;
		defaultSystemEventParam.playerType = BaseFootballGameEventsParam.TYPE_SYSTEM;

		// Intialize in a state
		eventsDispatcher.ConfigureEvent(1,
			GameEvent.Interrupt,
			GameEvent.Timeout,
			GameEvent.Goal,
			GameEvent.OutOfPlay,
			GameEvent.Intercept,
			GameEvent.Block
		);
	}

	#region Configuration
	private void OnActionEnd (int actionId,BaseActionParam obj) {
		actionStarted = false;
		eventsDispatcher.ResetConfiguration();
	}

	private void OnActionBegin (int actionId, BaseActionParam actionParam)
	{
		actionStarted = true;
	}

	public void ConfigureCardinality(int cardinality, params GameEvent[] gameEvents) {
		if(!actionStarted) {
			eventsDispatcher.ConfigureEvent(cardinality,gameEvents);
		}
	}

	public void ConfigureCardinality(int cardinality, int flagMask) {
		if(!actionStarted) {
			eventsDispatcher.ConfigureEvent(cardinality,flagMask);
		}
	}

	public bool ResetNotificationCounter () {
		return eventsDispatcher.ResetNotificationCounter();
	}

	public void ResetConfiguration () {
		if(!actionStarted) {
			eventsDispatcher.ResetConfiguration();
		}
	}

	#endregion

	#region Subscription

	public void Subscribe(int subscriberId, int eventFilter, Action<GameEvent,object> onEvent) {
		eventsDispatcher.Subscribe(subscriberId, eventFilter, onEvent);
	}

	public void Unsubscribe(int subscriberId) {
		eventsDispatcher.Unsubscribe(subscriberId);
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public void SetSubscriberName (int subscriberId, string subscriberName) {
		#if UNITY_EDITOR
		eventsDispatcher.SetSubscriberName(subscriberId,subscriberName);
		#endif
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public void GetSubscriberName (int subscriberId, ref string subscriberName) {
		#if UNITY_EDITOR
		eventsDispatcher.GetSubscriberName(subscriberId,ref subscriberName);
		#endif
	}

	public bool IsSubscribed (int subscriberId) {
		return eventsDispatcher.IsSubscribed(subscriberId);
	}

	#endregion

	#region Notifications

	public void NotifyEventAsCPU(GameEvent gameEvent) {
		NotifyEventAsCPU(gameEvent,defaultCpuEventParam);
	}

	public void NotifyEventAsHuman(GameEvent gameEvent) {
		NotifyEventAsHuman(gameEvent,defaultHumanEventParam);
	}

	public void NotifyEventAsSystem(GameEvent gameEvent) {
		NotifyEventAsSystem(gameEvent,defaultSystemEventParam);
	}

	public void NotifyEvent (GameEvent gameEvent) {
		NotifyEvent (gameEvent, null); // No param
	}

	public void NotifyEventAsCPU (GameEvent gameEvent, BaseFootballGameEventsParam eventParam) {
		eventParam.playerType = BaseFootballGameEventsParam.TYPE_CPU;
		NotifyEvent (gameEvent, eventParam);
	}

	public void NotifyEventAsHuman (GameEvent gameEvent, BaseFootballGameEventsParam eventParam) {
		eventParam.playerType = BaseFootballGameEventsParam.TYPE_HUMAN;
		NotifyEvent (gameEvent, eventParam);
	}

	public void NotifyEventAsSystem (GameEvent gameEvent, BaseFootballGameEventsParam eventParam) {
		eventParam.playerType = BaseFootballGameEventsParam.TYPE_SYSTEM;
		NotifyEvent (gameEvent, eventParam);
	}

	public void NotifyEvent (GameEvent gameEvent, BaseFootballGameEventsParam eventParam) {

		eventQ.Enqueue(gameEvent);
		paramQ.Enqueue(eventParam);

		if(!eventsDispatcher.Notifying) {
			ProcessQueue();
		}
	}

	#endregion

	private void ProcessQueue () {
		GameEvent gameEvent = eventQ.Dequeue();
		BaseFootballGameEventsParam eventParam = paramQ.Dequeue();

		eventsDispatcher.NotifyEvent(gameEvent,eventParam);

		if(eventQ.Count > 0) {
			ProcessQueue();
		}

		if(OnProcessQueue != null) {
			OnProcessQueue(eventQ.Count);
		}
	}

	public void Reset () {
		enabled = false;
		eventQ.Clear();
		paramQ.Clear();
		eventsDispatcher.Reset();
	}

	public bool Busy { get { return eventsDispatcher.Notifying; } }

	private void OnDestroy () {
		if(actionController != null) {
			actionController.OnActionBegin -= OnActionBegin;
			actionController.OnActionEnd -= OnActionEnd;
		}
		eventsDispatcher = null;
		actionController = null;
	}
}
