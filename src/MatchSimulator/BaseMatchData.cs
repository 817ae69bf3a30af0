namespace MatchSimulator
{
    /// <summary>
    /// The data of the match a simulation plays.
    /// </summary>
    public class BaseMatchData
    {
    }
}
