namespace MatchSimulator
{
    /// <summary>
    /// A step of a simulation, answered through its IPhaseBehaviour.
    /// </summary>
    public class Phase
    {
    }
}
