/// <summary>
/// What a match screen is about.
/// </summary>
public class MatchEventInfo
{
	public enum MatchInfoType
	{
		Multiplayer
	}
}
