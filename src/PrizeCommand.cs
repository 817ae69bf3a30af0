/// <summary>
/// What a prize gives: Amount of its kind (subclasses say which kind).
/// </summary>
public class PrizeCommandParam
{
	public int Amount { get; set; }
}

/// <summary>
/// The effect of winning an item: Execute applies param to the main player or his club.
/// </summary>
public abstract class PrizeCommand
{
	protected PrizeCommandParam param;

	public void SetParam(PrizeCommandParam param)
	{
		this.param = param;
	}

	public abstract void Execute();
}

/// <summary>
/// The side of the team a prize improves.
/// </summary>
public enum ItemTeamProperty
{
	ATTACK,
	DEFENSE,
	OVERALL
}
