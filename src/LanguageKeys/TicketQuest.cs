/*
 * Lists the ticket quest text keys, each value equal to its field name. Apart from the pretest
 * title, they follow one set per objective (Assist, AssistDistance, Goal, Passes): a short title,
 * a subtitle, a body text, and texts for success and failure.
 */
namespace LanguageKeys {
	public static class TicketQuest {
		public const string TicketQuestPretestTitle = "TicketQuestPretestTitle";
		public const string TicketQuestAssistShortTitle = "TicketQuestAssistShortTitle";
		public const string TicketQuestAssistSubtitle = "TicketQuestAssistSubtitle";
		public const string TicketQuestAssist = "TicketQuestAssist";
		/// <summary>
		/// The Assist objective's result keys have no Assist in their names. AssistDistance, Goal
		/// and Passes each get their own success and failed keys.
		/// </summary>
		public const string TicketQuestSuccess = "TicketQuestSuccess";
		public const string TicketQuestFailed = "TicketQuestFailed";
		public const string TicketQuestAssistDistanceShortTitle = "TicketQuestAssistDistanceShortTitle";
		public const string TicketQuestAssistDistanceSubtitle = "TicketQuestAssistDistanceSubtitle";
		public const string TicketQuestAssistDistance = "TicketQuestAssistDistance";
		public const string TicketQuestAssistDistanceSuccess = "TicketQuestAssistDistanceSuccess";
		public const string TicketQuestAssistDistanceFailed = "TicketQuestAssistDistanceFailed";
		public const string TicketQuestGoalShortTitle = "TicketQuestGoalShortTitle";
		public const string TicketQuestGoalSubtitle = "TicketQuestGoalSubtitle";
		public const string TicketQuestGoal = "TicketQuestGoal";
		public const string TicketQuestGoalSuccess = "TicketQuestGoalSuccess";
		public const string TicketQuestGoalFailed = "TicketQuestGoalFailed";
		public const string TicketQuestPassesShortTitle = "TicketQuestPassesShortTitle";
		public const string TicketQuestPassesSubtitle = "TicketQuestPassesSubtitle";
		public const string TicketQuestPasses = "TicketQuestPasses";
		public const string TicketQuestPassesSuccess = "TicketQuestPassesSuccess";
		public const string TicketQuestPassesFailed = "TicketQuestPassesFailed";
	}
}
