/*
 * Classifies every server match as one-versus-one, without reading the argument.
 */
namespace Multiplayer {
	public static class GameModeUtils {

		public static GameModeType GetGameModeFromServerMatch(ServerMatch serverMatch) {
			return GameModeType.OneVsOne;
		}
	}
}
