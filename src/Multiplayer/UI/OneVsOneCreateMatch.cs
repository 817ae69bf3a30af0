/*
 * Runs the UI flow for creating a one-versus-one match. It builds the match from two characters
 * and sends it through the local session's one-versus-one mode. The command reports completion
 * only when the create callback arrives.
 */
using Multiplayer.OneVsOne;
using UnityEngine;

namespace Multiplayer.UI {
	public class OneVsOneCreateMatch : AsyncUICommand {
		private const string TITLE = "create match";
		private const string MESSAGE = "creating 1v1";

		// any of these can be the player that will be the host of the match
		private MultiplayerCharacter player1character;
		private MultiplayerCharacter player2character;

		/// <summary>
		/// The adversary is a character chosen by index from a friend's account, and the local main
		/// character becomes player 1.
		/// </summary>
		public OneVsOneCreateMatch(int friendIndex, int friendCharacterIndex) :
			this(SoccerHeroSessions.LocalPlayerSession.Friends[friendIndex].AccountCharacters[friendCharacterIndex]) { }

		public OneVsOneCreateMatch(MultiplayerCharacter adversaryCharacter) :
			this(SoccerHeroSessions.LocalPlayerSession.MainCharacter, adversaryCharacter) { }

		public OneVsOneCreateMatch(MultiplayerCharacter player1character, MultiplayerCharacter player2character) :
			base ("OneVsOneCreateMatch", TITLE, MESSAGE) {
			
			this.player1character = player1character;
			this.player2character = player2character;
		}

		protected override AsyncCommand.AsyncCommandError StartUIOperation () {
			// Player 1 goes first to CreateMatch and so becomes the host of the server match.
			OneVsOneMatch match = OneVsOneMode.CreateMatch (player1character, player2character);
			SoccerHeroSessions.LocalPlayerSession.OneVsOneGameMode.ServerCreateMatch (match, OnMatchCreated);

			// Returns straight after sending; completion follows later, from OnMatchCreated.
			return AsyncCommand.AsyncCommandError.NONE;
		}

		private void OnMatchCreated(OneVsOneMatch oneVSoneMatch) {
			// The lookup succeeds because ServerCreateMatch subscribes the mode's own handler,
			// which adds the match, before this callback. A reply that fails to decode raises
			// neither, so RaiseStartComplete is not reached.
			OneVsOneMatch match = SoccerHeroSessions.LocalPlayerSession.OneVsOneGameMode.GetMatchById(oneVSoneMatch.ID);

			Debug.Log(match);

			// Assuming that all went well, the command finishes
			RaiseStartComplete ();
		}

		protected override AsyncCommand.AsyncCommandError StopUIOperation () {
			return AsyncCommand.AsyncCommandError.NONE;
		}

		protected override void CompletedUIOperation () {

		}

		protected override void CanceledUIOperation () {

		}
	}
}
