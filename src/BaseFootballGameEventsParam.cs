/// <summary>
/// Carries the player type and the touched entity type sent with a football game event, plus
/// helpers that turn a player type into a short label for logs.
/// </summary>
public class BaseFootballGameEventsParam {

	public const int TYPE_DEFAULT = 0;
	public const int TYPE_CPU = 1;
	public const int TYPE_HUMAN = 2;
	public const int TYPE_SYSTEM = 3;

	public EntityType entityType;
	public int playerType;

	#region Static and utility

	public static string GetPlayerTypeDesc (int type) {
		// Only human and cpu get their own label; TYPE_DEFAULT, TYPE_SYSTEM and any other value
		// all give "unknown".
		return (type == TYPE_HUMAN) ? "human" : ((type == TYPE_CPU) ? "cpu" : "unknown");
	}

	public static string GetPlayerTypeDesc (BaseFootballGameEventsParam param) {
		return (param != null) ? GetPlayerTypeDesc(param.playerType) : "none";
	}

	#endregion

	#region For debugging

	public override string ToString () {
		return string.Format("[BaseFootballGameEventsParam] playerType: {0}", GetPlayerTypeDesc(playerType));
	}

	#endregion

	public enum EntityType {
		UNKNOWN = 0,
		GOAL_POST = 1,
		CROSSBAR = 2
	}
}
