/*
 * Six multiplayer profile policies, numbered 0 to 5 in the order listed.
 */
namespace Multiplayer {
	public enum MultiplayerProfilePolicy {
		InProgress,
		WaitingOpponent,
		LastResult,
		CurrentResult,
		FriendsList,
		FacebookProfilePicture,
	}
}
