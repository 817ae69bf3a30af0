/*
 * Models a two-player match. Player credentials and scores are cached in two-slot arrays, while
 * the scores themselves live as bytes in each player's slot of the server match's current turn.
 * Importing refreshes the cache from the server data. Setting a score updates the cache and, while
 * the slot is still waiting, the slot data.
 */
using System;

namespace Multiplayer.OneVsOne {
	public class OneVsOneMatch : MultiplayerMatch {
		private const int INVALID_INDEX = -1;

		private const int P1_IDX = 0;
		private const int P2_IDX = 1;

		/// <summary>
		/// Index 0 holds the first player the server match lists and index 1 the second; scores
		/// uses the same indexes.
		/// </summary>
		private AccountCredentials[] players;
		private int[] scores;

		public OneVsOneMatch(AccountCredentials host, AccountCredentials adversary) : this(new MultiplayerCharacter(new ServerPlayer(host)),
		                                                                                   new MultiplayerCharacter(new ServerPlayer(adversary))) { }

		public OneVsOneMatch(MultiplayerCharacter host, MultiplayerCharacter adversary) : this(new ServerMatch(host.ServerPlayer, adversary.ServerPlayer)) { }

		public OneVsOneMatch(ServerMatch match) : base(GameModeType.OneVsOne, match) { }

		public bool Initialized {
			get {
				return (players != null);
			}
		}

		private void Init() {
			players = new AccountCredentials[2];
			scores = new int[2];
		}

		/// <summary>
		/// The arrays are created on the first import only; later imports overwrite the same two
		/// entries.
		/// </summary>
		protected override void ImportMatch(ServerMatch match) {
			base.ImportMatch(match);
			if(!Initialized) {
				Init();
			}

			// Only the first two players that GetPlayers returns are kept.
			var ponytails = serverMatch.GetPlayers();
			players[P1_IDX] = ponytails[P1_IDX];
			players[P2_IDX] = ponytails[P2_IDX];

			scores[P1_IDX] = ServerDataGetScore(players[P1_IDX]);
			scores[P2_IDX] = ServerDataGetScore(players[P2_IDX]);
		}

		public void SetScore(AccountCredentials player, int score) {
			// Scores change only while the current turn is Waiting. A player who matches neither
			// cached credential is ignored.
			if(serverMatch.CurrentTurn.Status == ServerMatchStatus.Waiting) {
				int playerIndex = players[P1_IDX] == player ? P1_IDX : (players[P2_IDX] == player ? P2_IDX : INVALID_INDEX);
				if(playerIndex != INVALID_INDEX) {
					scores[playerIndex] = score;
					ServerDataSetScore(players[playerIndex], scores[playerIndex]);
				}
			}
		}

		/// <summary>
		/// This reads straight from the slot data rather than the cached array, so it reflects the
		/// server data; a player outside the match has no slot and gets 0.
		/// </summary>
		public int GetScore(AccountCredentials player) {
			if (serverMatch.GetPlayer(player) == null) {
				return 0;
			}
			return ServerDataGetScore(player);
		}

		/// <summary>
		/// Returns false for a player outside the match; otherwise it returns true only when that
		/// player's slot in the current turn is Waiting.
		/// </summary>
		public bool IsPlayerTurn (AccountCredentials player) {
			ServerPlayer serverPlayer = serverMatch.GetPlayer(player);
			if (serverPlayer != null) {
				ServerSlot playerSlot = serverMatch.CurrentTurn.GetSlotByPlayer(serverPlayer);
				return playerSlot.Status == ServerSlotStatus.Waiting;
			}

			return false;
		}

		private void ServerDataSetScore(AccountCredentials player, int score){
			var serverPlayer = serverMatch.GetPlayer(player);
			var playerSlot = serverMatch.CurrentTurn.GetSlotByPlayer(serverPlayer);
			// The cached score is already updated before this check, so a slot that is not Waiting
			// leaves the cache and the slot data out of step.
			if(playerSlot.Status == ServerSlotStatus.Waiting) {
				// The int is stored as the four bytes from BitConverter in the machine's byte
				// order, and ServerDataGetScore reads it back the same way.
				byte[] score_bytes = BitConverter.GetBytes(score);
				playerSlot.Data.Set (score_bytes, 0, 0, score_bytes.Length);
				playerSlot.SetUpdated ();
			}
		}

		private int ServerDataGetScore(AccountCredentials player){
			var serverPlayer = serverMatch.GetPlayer(player);
			var playerSlot = serverMatch.CurrentTurn.GetSlotByPlayer(serverPlayer);
			// Four bytes make up one int: a score of 7 written by ServerDataSetScore comes back
			// here as 7.
			byte[] score_bytes = new byte[4];
			playerSlot.Data.Get (ref score_bytes, 0, 0, score_bytes.Length);
			int score = BitConverter.ToInt32 (score_bytes, 0);

			return score;
		}
	}
}
