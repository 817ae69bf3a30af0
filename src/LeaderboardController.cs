/*
 * Tracks the index of the shown leaderboard and cycles it forward or backward with wrap-around.
 */
using UnityEngine;
using UIMenu;
using Multiplayer;
using FootballManagement;


public class LeaderboardController
{
	private int currentLeaderboard;
	private int numberOfLeaderboard;
	
	public void OnNextLeaderboardPressed()
	{
		currentLeaderboard										= ++currentLeaderboard % numberOfLeaderboard;
		Debug.Log("OnNextLeaderboardPressed "+ currentLeaderboard);
	}
	
	public void OnPreviousLeaderboardPressed()
	{
		if(currentLeaderboard == 0)
		{
			// Wraps from 0 to the last index: with 3 leaderboards, 0 becomes 3 and is then
			// decremented to 2.
			currentLeaderboard									= numberOfLeaderboard;
		}
		currentLeaderboard										= --currentLeaderboard % numberOfLeaderboard;
		Debug.Log("OnPreviousLeaderboardPressed "+ currentLeaderboard);
	}
}
