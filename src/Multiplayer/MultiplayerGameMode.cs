/*
 * Forms the base for multiplayer game modes. A mode sends its own requests through the typed local
 * controller. An optional shared controller reports completions from commands this mode did not
 * issue, through virtual hooks that do nothing until a subclass overrides them.
 */
namespace Multiplayer {
	/// <summary>
	/// The base class to all multiplayer game modes. Holds the server connector implementation, enabling the mode
	/// to communicate with the servers
	/// </summary>
	public abstract class MultiplayerGameMode<TMultiplayerController> : GameMode where TMultiplayerController : MultiplayerConnector {
		protected readonly Account account;
		protected readonly CharactersList playersList;

		protected readonly TMultiplayerController localController;
		protected readonly MultiplayerConnector sharedController;

		public MultiplayerGameMode(Account account, CharactersList playersList, GameModeType modeType,
		                           TMultiplayerController localController) : this(account, playersList, modeType, localController, null) { }

		public MultiplayerGameMode(Account account, CharactersList playersList, GameModeType modeType,
		                           TMultiplayerController localController, MultiplayerConnector sharedController) : base(modeType) {

			this.account = account;
			this.playersList = playersList;
			this.localController = localController;
			this.sharedController = sharedController;

			// Without a shared controller no handlers are attached, so the Shared hooks are never
			// called.
			if(sharedController != null) {
				sharedController.OnGetMatchesCommandComplete += SharedOnGetMatchesCommandComplete;
				sharedController.OnCreateMatchCommandComplete += SharedOnCreateMatchCommandComplete;
				sharedController.OnUpdateMatchCommandComplete += SharedOnUpdateMatchCommandComplete;
				sharedController.OnResignMatchCommandComplete += SharedOnResignMatchCommandComplete;
			}
		}

		protected virtual void SharedOnResignMatchCommandComplete (ResignMatchCommand cmd) { }

		protected virtual void SharedOnUpdateMatchCommandComplete (UpdateTurnCommand cmd) { }

		protected virtual void SharedOnCreateMatchCommandComplete (CreateMatchCommand cmd) { }

		protected virtual void SharedOnGetMatchesCommandComplete (MatchListCommand cmd) { }

		/// <summary>
		/// Matches are found by their server ID, and an update for a match this mode does not track
		/// is dropped. New matches have to be registered through AddMatch first. Import then
		/// replaces the tracked match's server data with the data received.
		/// </summary>
		protected void UpdateMatch(ServerMatch serverMatch) {
			var match = GetMatchById<MultiplayerMatch>(serverMatch.ID);
			if(match != null) {
				match.Import(serverMatch);
			}
		}
	}
}
