/// <summary>
/// Builds int flag masks from GameEvent values, either the OR of the given events or every non-sign
/// bit with the given events toggled.
/// </summary>
public static class GameEventsUtils {

	public static int GetFlagsByEvents (params GameEvent[] gameEvents) {
		int flagMask = 0;
		for(int i=0; i < gameEvents.Length; i++) {
			flagMask |= (int)gameEvents[i];
		}
		return flagMask;
	}

	/// <summary>
	/// XOR toggles, so listing an event twice puts its bit back.
	/// </summary>
	public static int GetFlagsExceptEvents (params GameEvent[] gameEvents) {
		int flagMask = int.MaxValue;
		for(int i=0; i < gameEvents.Length; i++) {
			flagMask ^= (int)gameEvents[i];
		}
		return flagMask;
	}
}
