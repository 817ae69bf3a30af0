/// <summary>
/// Watches the actions of a match and tells what the main player did in each.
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
	/// One action of the main player: what it was and over what distance (metres).
	/// </summary>
	public class EventStats
	{
		public EventType type;
		public float distance;
	}
}
