using LifeEvents;

// The steps of the tutorial's introduction, in order: Begin, two events for each of the five
// steps, End.
namespace TutorialIntroEvents
{
    public class TutorialIntroEvent_Begin : LifeEvent
    {
    }

    public class TutorialIntroEventStep0_0 : LifeEvent
    {
    }

    public class TutorialIntroEventStep0_1 : LifeEvent
    {
    }

    public class TutorialIntroEventStep1_0 : LifeEvent
    {
    }

    public class TutorialIntroEventStep1_1 : LifeEvent
    {
    }

    public class TutorialIntroEventStep2_0 : LifeEvent
    {
    }

    public class TutorialIntroEventStep2_1 : LifeEvent
    {
    }

    public class TutorialIntroEventStep3_0 : LifeEvent
    {
    }

    public class TutorialIntroEventStep3_1 : LifeEvent
    {
    }

    public class TutorialIntroEventStep4_0 : LifeEvent
    {
    }

    public class TutorialIntroEventStep4_1 : LifeEvent
    {
    }

    public class TutorialIntroEvent_End : LifeEvent
    {
    }
}
