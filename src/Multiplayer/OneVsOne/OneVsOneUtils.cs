/*
 * Builds server matches from two participants, with the host first and the adversary second.
 */
namespace Multiplayer.OneVsOne {
	public class OneVsOneUtils {

		/// <summary>
		/// Reuses the characters' existing ServerPlayer objects, whereas the credentials overload
		/// below makes new ones.
		/// </summary>
		public static ServerMatch CreateServerMatch(MultiplayerCharacter host, MultiplayerCharacter adversary) {
		    return new ServerMatch(host.ServerPlayer, adversary.ServerPlayer);
		}

		public static ServerMatch CreateServerMatch(AccountCredentials host, AccountCredentials adversary) {
			var hostPlayer = new ServerPlayer(host);
			var adversaryPlayer = new ServerPlayer(adversary);
			var serverMatch = new ServerMatch(hostPlayer, adversaryPlayer);

			return serverMatch;
		}
	}
}
