using System;
using UnityEngine;
using System.Collections.Generic;

namespace Multiplayer.OneVsOne {
	/// <summary>
	/// Keeps the player's one-versus-one matches in sync with the server through the local
	/// connector and, when given, the shared one.
	/// </summary>
	public class OneVsOneMode : MultiplayerGameMode<MultiplayerConnector> {
		/// <summary>
		/// Creates a new 1v1 match
		/// </summary>
		/// <returns> the new match</returns>
		/// <param name="host">Host.</param>
		/// <param name="adversary">Adversary.</param>
		public static OneVsOneMatch CreateMatch(MultiplayerCharacter host, MultiplayerCharacter adversary) {
			return new OneVsOneMatch(OneVsOneUtils.CreateServerMatch(host, adversary));
		}

		public static OneVsOneMatch CreateMatch(AccountCredentials host, AccountCredentials adversary) {
			return new OneVsOneMatch(OneVsOneUtils.CreateServerMatch(host, adversary));
		}

		public OneVsOneMode(Account account, CharactersList playersList, 
			MultiplayerConnector local, MultiplayerConnector shared) : base(account, playersList, GameModeType.OneVsOne, local, shared) { }

		/// <summary>
		/// Sends a create match command
		/// </summary>
		/// <param name="match">Match.</param>
		/// <param name="onMatchCreate">Called with the created match.</param>
		public void ServerCreateMatch(OneVsOneMatch match, Action<OneVsOneMatch> onMatchCreate) {
			// The internal handler is added before the caller's, so the match is already stored
			// when the caller's callback runs.
			var cmd = OneVsOneCreateMatchCommand.Create(match, account.Credentials);
			cmd.OnOneVsOneMatchCreate += LocalOnCreateMatchCommandComplete;
			cmd.OnOneVsOneMatchCreate += onMatchCreate;
			localController.CreateMatch(cmd, null, null);
		}
		
		/// <summary>
		/// Sends a get matches command
		/// </summary>
		/// <param name="onMatchList">Called with all of the player's matches.</param>
		public void ServerGetMatches(Action<List<ServerMatch>> onMatchList) {
			var cmd = OneVsOneMatchListCommand.Create(account.Credentials);
			localController.GetMatches(cmd, onMatchList, LocalOnGetMatchesCommandComplete);
		}

		public void ServerJoinMatch(OneVsOneMatch match) {
			
		}

		/// <summary>
		/// Sends a update match command
		/// </summary>
		/// <param name="match">Match.</param>
		/// <param name="onMatchUpdate">Called with the updated match, if succesful.</param>
		public void ServerUpdateMatch(OneVsOneMatch match, Action<ServerMatch> onMatchUpdate) {
			var cmd = OneVsOneUpdateTurnCommand.Create(match, account.Credentials, UpdateTurnCommand.UpdateTurnOption.None);
			localController.UpdateMatch(cmd, onMatchUpdate, LocalOnUpdateMatchCommandComplete);
		}

		/// <summary>
		/// Notifies the server to close the match
		/// </summary>
		/// <param name="match">Match.</param>
		/// <param name="onMatchClose">Called with the closed match.</param>
		public void ServerCloseMatch(OneVsOneMatch match, Action<ServerMatch> onMatchClose) {
			var cmd = OneVsOneUpdateTurnCommand.Create(match, account.Credentials, UpdateTurnCommand.UpdateTurnOption.ConcludeMatch);
			localController.UpdateMatch(cmd, onMatchClose, LocalOnUpdateMatchCommandComplete);
		}

		public void ServerResignMatch(OneVsOneMatch match) {
			
		}

		private void LocalOnCreateMatchCommandComplete(OneVsOneMatch oneVSoneMatch) {
			AddMatch(oneVSoneMatch);
		}

		/// <summary>
		/// The cast assumes the completed command is the list command created in ServerGetMatches.
		/// </summary>
		private void LocalOnGetMatchesCommandComplete (MultiplayerCommand cmd) {
			var oneVSoneCmd = cmd as OneVsOneMatchListCommand;
			AddMatches(oneVSoneCmd.RetrievedOneVsOneMatches);
		}

		private void LocalOnUpdateMatchCommandComplete (MultiplayerCommand cmd) {
			var oneVSoneCmd = cmd as OneVsOneUpdateTurnCommand;
			UpdateMatch(oneVSoneCmd.RetrievedMatch);
		}

		/// <summary>
		/// A plain list command still has its matches merged, using the base list of retrieved
		/// matches.
		/// </summary>
		protected override void SharedOnGetMatchesCommandComplete (MatchListCommand cmd) {
			var oneVSoneCmd = cmd as OneVsOneMatchListCommand;
			var plainListCmd = cmd;
			if(oneVSoneCmd != null) {
				AddMatches(oneVSoneCmd.RetrievedOneVsOneMatches);
			} else if(plainListCmd != null) {
				AddMatches(plainListCmd.RetrievedMatches);
			}
		}

		/// <summary>
		/// New IDs are added as fresh matches and known IDs are refreshed in place, so a repeated
		/// list causes no duplicates.
		/// </summary>
		private void AddMatches(List<ServerMatch> retrievedMatches) {
			for(int i = 0; i < retrievedMatches.Count; i++) {
				if(GameModeUtils.GetGameModeFromServerMatch(retrievedMatches[i]) == GameModeType.OneVsOne) {
					if(!MatchExists(retrievedMatches[i].ID)) {
						AddMatch(new OneVsOneMatch(retrievedMatches[i]));
					} else {
						UpdateMatch(retrievedMatches[i]);
					}
				}
			}
		}

		public OneVsOneMatch GetMatchById(string matchId) {
			return GetMatchById<OneVsOneMatch>(matchId);
		}
	}
}
