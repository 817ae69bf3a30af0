namespace LifeEvents
{
    /// <summary>
    /// Registers a set of life events with the LifeEventsManager: the subclass's Configure
    /// registers each event for an extractor.
    /// </summary>
    public abstract class LifeEventsConfigurator
    {
        protected abstract void Configure();

        protected void RegisterEvent(LifeEvent lifeEvent, int extractorId)
        {
            LifeEventsManager.Instance.RegisterEvent(lifeEvent, extractorId);
        }
    }
}
