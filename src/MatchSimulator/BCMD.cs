namespace MatchSimulator
{
    /// <summary>
    /// A command bound to an actor by name.
    /// </summary>
    public class BCMD
    {
    }
}
