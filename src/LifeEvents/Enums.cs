/*
 * Declares the enums that life events use for player choices, extractor and regroup modes, display
 * styles, event types, availability results and team kinds, plus the %{VALUE} tag string. None of
 * these enums sets explicit numbers, so each member's number is its position counted from zero.
 * Inserting a member in the middle renumbers every member after it.
 */
namespace LifeEvents {
    public enum Choices {
        Yes,
        No,
        Next,
        Ok
    }

    public enum ExtractorType {
        SingleExtractor,
        MultiExtractor
    }

    public enum LifeEventStyle {
        Default,
        Newspaper,
        Story,
        Indicator,
        IndicatorAndStory,
        CharacterWithChoose,
        TicketQuest,
        TrainTutorial,
        WinCompetition
    }

    public enum LifeEventType {
        Default,
        Story,
        Tutorial
    }

    public enum LifeEventsError {
        Available,
        NotAvailable,
        Begin,
        Completed,
        PopupNotAvailable,
        AlreadyRunning,
        AlreadyEnqueued
    }

    public enum RegroupType {
        RegroupNone,
        RegroupRandom,
        RegroupPriority
    }

    /// <summary>
    /// Club and National are 0 and 1 here but 2 and 3 in SpecificTeamType, so casting a value from
    /// one enum to the other by number changes its meaning.
    /// </summary>
    public enum SpecificTeamMacroType {
        Club,
        National,
    }

    public enum SpecificTeamType {
        Suburbs,
        Street,
        Club,
        National,
    }

    public static class Tags {
        public const string Value = "%{VALUE}";
    }

}
