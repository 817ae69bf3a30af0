namespace LifeEvents
{
    /// <summary>
    /// An event of the player's life (a story, a tutorial step, ...), kept by the LifeEventsManager
    /// under its class name.
    /// </summary>
    public abstract class LifeEvent
    {
    }
}
