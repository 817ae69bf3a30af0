/*
 * Declares an empty class with no members.
 */
namespace Multiplayer {
	public class MultiplayerCache {
		
	}
}
