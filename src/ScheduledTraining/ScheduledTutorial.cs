/// <summary>
/// The tutorial: one fixed lesson, always the same.
/// </summary>
public class ScheduledTutorial
{
    public class ScheduledTutorialData
    {
    }

    /// <summary>
    /// Created on the first read of Instance and kept from then on; nothing here resets it.
    /// </summary>
    static ScheduledTutorial instance;

    /// <summary>
    /// Built once with the singleton, so every read of Tutorial returns this same object.
    /// </summary>
    readonly ScheduledTutorialData tutorial = new ScheduledTutorialData();

    public static ScheduledTutorial Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScheduledTutorial();
            }
            return instance;
        }
    }

    public ScheduledTutorialData Tutorial { get { return tutorial; } }
}
