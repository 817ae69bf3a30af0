/*
 * Wraps a server player record as a game character. Import and Export go through virtual hooks
 * that subclasses can extend, and the character's ID is the player's user name.
 */
namespace Multiplayer {
	public class MultiplayerCharacter : Character {
		protected ServerPlayer serverPlayer;

		public MultiplayerCharacter(AccountCredentials credentials) : this(new ServerPlayer(credentials)) { }

		public MultiplayerCharacter(ServerPlayer player) : base(string.Empty) {
			if (player != null) {
				ImportPlayer(player);
			}
		}

		public void Import(ServerPlayer player) {
			ImportPlayer(player);
		}

		/// <summary>
		/// Hands the held ServerPlayer back through the ref parameter, so the caller's variable is
		/// overwritten.
		/// </summary>
		public void Export(ref ServerPlayer player) {
			ExportPlayer(ref player);
		}

		public ServerPlayer ServerPlayer {
			get {
				return serverPlayer;
			}
		}

		protected virtual void ImportPlayer(ServerPlayer player) {
			serverPlayer = player;
		}

		protected virtual void ExportPlayer(ref ServerPlayer player) {
			player = serverPlayer;
		}

		protected override string GetId() {
			return serverPlayer.Credentials.UserName;
		}

		/// <summary>
		/// True only when a server player is held and its credentials have a non-empty user name.
		/// </summary>
		public bool ServerCompliant {
			get {
				return serverPlayer != null && !string.IsNullOrEmpty (serverPlayer.Credentials.UserName);
			}
		}

		public override string ToString () {
			return string.Format ("[MultiplayerPlayer: ID={0}, ServerCompliant={1}]", ID, ServerCompliant);
		}
	}
}
