/// <summary>
/// The game clock's timed components (GameLogic.GameTimerHUB) and how their times are written.
/// </summary>
public static class GameTimerComponentsInfo
{
	public enum TIME_TYPE { TIME_TRAINING }

	/// <summary>
	/// MINUTES: "mm:ss".
	/// </summary>
	public enum TIME_FORMAT { MINUTES }
}
