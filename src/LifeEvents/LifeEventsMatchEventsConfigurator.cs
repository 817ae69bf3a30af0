/*
 * Registers a fixed list of tutorial intro events when the Configure override runs: a begin event,
 * then paired steps 0 to 4, then an end event, each passed 0.
 */
using UnityEngine;
using TutorialIntroEvents;

namespace LifeEvents
{
	public class LifeEventsMatchEventsConfigurator : LifeEventsConfigurator
    { 
		private int id;

        /// <summary>
        /// Keeps the id so Configure can pass it on later.
        /// </summary>
        public LifeEventsMatchEventsConfigurator(int id)
        {
			this.id = id;
        }

        protected override void Configure()
        {
			ConfigureEventsById(id);
        }

		/// <summary>
		/// Calls run in the same order every time, and every event is passed the same value, 0.
		/// </summary>
		private void ConfigureEventsById(int id)
		{
            // Register all events that belong to this configurator
			RegisterEvent(new TutorialIntroEvent_Begin(), 0);

			RegisterEvent(new TutorialIntroEventStep0_0(), 0);

			RegisterEvent(new TutorialIntroEventStep0_1(), 0);

			RegisterEvent(new TutorialIntroEventStep1_0(), 0);

			RegisterEvent(new TutorialIntroEventStep1_1(), 0);

			RegisterEvent(new TutorialIntroEventStep2_0(), 0);

			RegisterEvent(new TutorialIntroEventStep2_1(), 0);

			RegisterEvent(new TutorialIntroEventStep3_0(), 0);

			RegisterEvent(new TutorialIntroEventStep3_1(), 0);

			RegisterEvent(new TutorialIntroEventStep4_0(), 0);

			RegisterEvent(new TutorialIntroEventStep4_1(), 0);

			// The end event is registered last, after step 4_1.
			RegisterEvent(new TutorialIntroEvent_End(), 0);
        }
    }
}
