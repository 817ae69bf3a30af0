namespace MatchSimulator
{
    /// <summary>
    /// What an actor's behaviour tells the director.
    /// </summary>
    public class ActorBehaviourNotify
    {
    }
}
