using UnityEngine;

namespace LifeEvents
{
    /// <summary>
    /// Moves the timestamps the life events are timed from: aligned to now when the thing they time
    /// happens (a match), invalidated when it must not count (a training).
    /// </summary>
    public static class LifeEventModifiers
    {
        public static void AlignTimestamps(string[] timestamps)
        {
            foreach (string timestamp in timestamps)
            {
                LifeEventsManager.Instance.timestamps[timestamp] = Time.time;
            }
            Debug.Log("LifeEventModifiers: aligned " + string.Join(", ", timestamps));
        }

        public static void InvalidateTimestamps(params string[] timestamps)
        {
            foreach (string timestamp in timestamps)
            {
                LifeEventsManager.Instance.timestamps.Remove(timestamp);
            }
            Debug.Log("LifeEventModifiers: invalidated " + string.Join(", ", timestamps));
        }
    }
}
