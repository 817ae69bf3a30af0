using System.Collections.Generic;

namespace LifeEvents
{
    /// <summary>
    /// Holds the life events by id (their class name). The tutorial commentary event is there from
    /// the start, so the menus can hand it their indicators.
    /// </summary>
    public class LifeEventsManager
    {
        static LifeEventsManager instance;

        readonly Dictionary<string, object> events = new Dictionary<string, object>();

        public static LifeEventsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LifeEventsManager();
                }
                return instance;
            }
        }

        LifeEventsManager()
        {
            events["EventTutorialCommentary"] = new EventTutorialCommentary();
        }

        /// <summary>
        /// The event with that id, or null.
        /// </summary>
        public object GetEventById(string id)
        {
            object found;
            events.TryGetValue(id, out found);
            return found;
        }
    }
}
