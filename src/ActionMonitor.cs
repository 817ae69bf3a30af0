using System;

/// <summary>
/// Watches the actions of a match and tells what the main player did in each: while started, every
/// goal, assist and pass (a ball received) the game events deliver as the human's goes to the
/// listener as EventStats.
/// </summary>
public class ActionMonitor
{
	public enum EventType
	{
		Pass,
		Assist,
		Goal
	}

	/// <summary>
	/// One action of the main player: what it was and over what distance (metres; 0 when the
	/// game events do not tell).
	/// </summary>
	public class EventStats
	{
		public EventType type;
		public float distance;
	}

	static readonly int classId = "ActionMonitor".GetHashCode();

	FootballGameEvents gameEvents;
	Action<EventStats> onAction;

	public void Start(FootballGameEvents gameEvents, Action<EventStats> onAction)
	{
		Stop();
		this.gameEvents = gameEvents;
		this.onAction = onAction;
		gameEvents.Subscribe(classId, GameEventsUtils.GetFlagsByEvents(GameEvent.Goal, GameEvent.Assist, GameEvent.Receive), OnGameEvent);
	}

	public void Stop()
	{
		if (gameEvents != null) gameEvents.Unsubscribe(classId);
		gameEvents = null;
	}

	void OnGameEvent(GameEvent gameEvent, object eventParam)
	{
		BaseFootballGameEventsParam param = eventParam as BaseFootballGameEventsParam;
		if (param == null || param.playerType != BaseFootballGameEventsParam.TYPE_HUMAN) return;
		EventType type = gameEvent == GameEvent.Goal ? EventType.Goal : gameEvent == GameEvent.Assist ? EventType.Assist : EventType.Pass;
		onAction(new EventStats { type = type });
	}
}
