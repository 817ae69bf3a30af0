namespace LifeEvents
{
    /// <summary>
    /// Registers a set of life events with the LifeEventsManager: Init runs the subclass's
    /// Configure, which registers each event for an extractor.
    /// </summary>
    public abstract class LifeEventsConfigurator
    {
        public void Init()
        {
            Configure();
        }

        protected abstract void Configure();

        protected void RegisterEvent(LifeEvent lifeEvent, int extractorId)
        {
            LifeEventsManager.Instance.RegisterEvent(lifeEvent, extractorId);
        }
    }
}
