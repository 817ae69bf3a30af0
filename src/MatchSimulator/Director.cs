namespace MatchSimulator
{
    /// <summary>
    /// Runs a simulation through its IDirectorBehaviour.
    /// </summary>
    public class Director
    {
    }
}
