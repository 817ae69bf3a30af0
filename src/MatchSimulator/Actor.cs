namespace MatchSimulator
{
    /// <summary>
    /// A side of a simulation, acting through its IActorBehaviour.
    /// </summary>
    public class Actor
    {
    }
}
