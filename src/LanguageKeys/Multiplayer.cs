/*
 * Groups the multiplayer screens' text keys as compile-time string constants, so other code names
 * a field instead of repeating the literal. Each value is const, so the compiler copies it into
 * every caller; changing one needs those callers rebuilt as well. The string on the right, not the
 * field name, is what callers actually get.
 */
namespace LanguageKeys {
	public static class Multiplayer {
		public const string FailedRetrivingFriendsList = "Multiplayer-FailedRetrivingFriendsListKey";
		public const string PleaseWait = "Multiplayer-PleaseWaitKey";
		public const string NoPlayerWasFound = "Multiplayer-NoPlayerFounded";
		public const string Challenge = "Multiplayer-Challenge";
		public const string InProgress = "Multiplayer-InProgressKey";
		/// <summary>
		/// The value here is the WaitingForTheOpponent key, not a RunningMatches one, so code that
		/// reads this field gets that text.
		/// </summary>
		public const string RunningMatches = "Multiplayer-WaitingForTheOpponentKey";
		public const string CompletedMatches = "Multiplayer-CompletedMatchesKey";
		public const string ResignedMatches = "Multiplayer-ResignedMatchesKey";
		public const string Victory = "Multiplayer-VictoryKey";
		public const string Loss = "Multiplayer-LossKey";
		public const string Draw = "Multiplayer-DrawKey";
		public const string Resigned = "Multiplayer-ResignedKey";
		public const string RenewMatch = "Multiplayer-RenewMatchKey";
		public const string LevelShort = "Multiplayer-LevelShortKey";
		public const string JoinMatches = "Multiplayer-JoinMatchKey";
		public const string JoinMatchesRequest = "Multiplayer-JoinMatchRequestKey";
		public const string JoinMatchesWaiting = "Multiplayer-JoinMatchWaitingKey";
		public const string JoinMatchesWaitingButton = "Multiplayer-JoinMatchWaitingButtonKey";
		public const string JoinMatchesAcceptButton = "Multiplayer-JoinAcceptKey";

		//leadeboard 
		public const string GameModePrefix = "GameModePrefix";
		/// <summary>
		/// These four values carry no Multiplayer- prefix, unlike the keys above. 1st, 2nd and 3rd
		/// name the top three places, and pti is the points suffix.
		/// </summary>
		public const string LeaderboardFirst = "1st";
		public const string LeaderboardSecond = "2nd";
		public const string LeaderboardThird = "3rd";
		public const string LeaderboardPointsSuffix = "pti";

		//last result
		public const string RandomOpponent = "Multiplayer-RandomOpponent";
		public const string Rank = "Multiplayer-Rank";

		public const string WaitingOpponentPlay = "Multiplayer-WaitingOpponentTurn";
		public const string SendingInviteOpponent = "Multiplayer-SendingInviteOpponent";
		public const string NoMatchFounded = "Multiplayer-NoMatchFoundedKey";
		/// <summary>
		/// Holds the same string as YourTurn below, so both fields name one key; changing either
		/// constant alone would split them.
		/// </summary>
		public const string InProgressPlay = "Multiplayer-YourTurn";
		public const string InProgressWait = "Multiplayer-OpponentTurn";
		public const string ConnectionErrorTitle = "Multiplayer-ConnectionErrorTitle";
		public const string ConnectionErrorMessage = "Multiplayer-ConnectionErrorMessage";

		public const string PlayMatch = "Multiplayer-PlayMatch";
		public const string YourTurn = "Multiplayer-YourTurn";

		public const string ResultDraw = "Multiplayer-ResultDraw";
		public const string ResultWin = "Multiplayer-ResultWin";
		public const string ResultLoose = "Multiplayer-ResultLoose";

		/// <summary>
		/// Has no Multiplayer- prefix, unlike the keys around it.
		/// </summary>
		public const string TimesUp = "TimesUp";

	}

}
