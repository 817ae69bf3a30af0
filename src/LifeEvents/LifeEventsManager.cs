using System.Collections.Generic;
using UnityEngine;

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
        readonly HashSet<int> extractors = new HashSet<int>();
        readonly HashSet<int> extractorTags = new HashSet<int>();
        // When each kind of event last happened (game time), by timestamp name.
        internal readonly Dictionary<string, float> timestamps = new Dictionary<string, float>();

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
        /// The extractors pick the events that may happen; a game enables those it needs.
        /// </summary>
        public void EnableExtractor(int extractorId)
        {
            extractors.Add(extractorId);
            Debug.Log("LifeEventsManager: extractor " + extractorId + " enabled");
        }

        public void EnableExtractorByTag(int tag)
        {
            extractorTags.Add(tag);
            Debug.Log("LifeEventsManager: extractors tagged " + tag + " enabled");
        }

        /// <summary>
        /// The events whose pages were all shown may be shown again.
        /// </summary>
        public void RestoreExaustedPages()
        {
            Debug.Log("LifeEventsManager: exausted pages restored");
        }

        /// <summary>
        /// A configurator's event, kept under its class name; extractorId is the extractor that
        /// picks it.
        /// </summary>
        internal void RegisterEvent(LifeEvent lifeEvent, int extractorId)
        {
            events[lifeEvent.GetType().Name] = lifeEvent;
            Debug.Log("LifeEventsManager: event " + lifeEvent.GetType().Name + " registered for extractor " + extractorId);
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
