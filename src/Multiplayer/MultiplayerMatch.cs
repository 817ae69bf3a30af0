/*
 * Wraps a server match as a game match. Import and Export go through virtual hooks, and the match
 * ID is the wrapped server match's ID.
 */
namespace Multiplayer {
	public abstract class MultiplayerMatch : Match {
		protected ServerMatch serverMatch;

		public MultiplayerMatch(GameModeType mode) : this(mode, null) { }

		public MultiplayerMatch(GameModeType mode, ServerMatch match) : base(string.Empty, mode) {
			if (match != null) {
				ImportMatch(match);
			}
		}

		public void Import(ServerMatch match) {
			ImportMatch(match);
		}

		public void Export(ref ServerMatch match) {
			ExportMatch(ref match);
		}

		protected virtual void ImportMatch(ServerMatch match) {
			serverMatch = match;
		}

		protected virtual void ExportMatch(ref ServerMatch match) {
			match = serverMatch;
		}

		/// <summary>
		/// Until a server match is imported, the ID is the empty string. GameMode's ID-based
		/// lookups therefore treat every such match as the same one.
		/// </summary>
		protected override string GetId() {
			return serverMatch != null ? serverMatch.ID : string.Empty;
		}

		/// <summary>
		/// True only once a server match with a non-empty ID has been imported.
		/// </summary>
		public bool ServerCompliant {
			get {
				return serverMatch != null && !string.IsNullOrEmpty (serverMatch.ID);
			}
		}

		public override string ToString () {
			return string.Format ("[MultiplayerMatch: ID={0}, Mode={1}, ServerCompliant={2}]", ID, Mode, ServerCompliant);
		}
	}
}
