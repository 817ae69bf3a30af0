/*
 * Fills a game mode card's leaderboard. UpdateInfo clears the top-three labels and shows the
 * player's and opponent's names and pictures. It then requests page 1 of the mode's leaderboard,
 * and OnLeaderboardPage fills up to three entries. When no opponent is chosen, a localized
 * random-opponent label is shown instead. OnPlayerLeaderboardRecord formats a single record as
 * rank, name and points into the player label.
 */
using UnityEngine;

namespace Multiplayer
{
public class UIGameModeLeaderboard : MonoBehaviour
{
	[SerializeField]UILabel firstPlayer;
	[SerializeField]UILabel secondPlayer;
	[SerializeField]UILabel thirdPlayer;
	[SerializeField]UILabel player;
	[SerializeField]UILabel opponent;
	[SerializeField]FacebookPictureLoader playerFacebookPicture;
	[SerializeField]FacebookPictureLoader opponentFacebookPicture;
	// Use this for initialization
	void Awake ()
	{
		enabled=false;
	}
	public void UpdateInfo (UIGameModeInfo info)
	{
		// Cleared first so that a previous mode's ranking does not show while the request is
		// pending.
		firstPlayer.text=string.Empty;
		secondPlayer.text=string.Empty;
		thirdPlayer.text=string.Empty;
		player.text=MultiplayerController.Instance.session.player.facebookName;
		if(MultiplayerController.Instance.currentOpponentPlayer!=null)
			opponent.text=MultiplayerController.Instance.currentOpponentPlayer.facebookName;
		else
			opponent.text=LanguageLabelManager.Instance().GetText("Multiplayer-RandomOpponent");

		// Clears both pictures so the old ones do not stay visible during the download. Without an
		// opponent, the opponent texture stays empty.
		playerFacebookPicture.uiTexture.mainTexture=null;
		opponentFacebookPicture.uiTexture.mainTexture=null;
			playerFacebookPicture.DownloadFacebookPicture(MultiplayerController.Instance.session.player.facebookId,null,false);
		if(MultiplayerController.Instance.currentOpponentPlayer!=null)
			opponentFacebookPicture.DownloadFacebookPicture(MultiplayerController.Instance.currentOpponentPlayer.facebookId,null,false);
		
		// The answer arrives through the callback, so the top-three labels stay empty until then.
		MultiplayerController.Instance.GetLeaderboardPage((int)info.GameModeType,1,OnLeaderboardPage);
	}
	void OnLeaderboardPage(System.Collections.Generic.List<LeaderboardRecord> downloadedLeaderboardRecord,PaginationInfo paginationInfo)
	{
		// Starts with three empty names so that missing ranks clear their labels. With 2 records,
		// elemNum and the final index are 2: first and second are shown, and third is disabled
		// with empty text.
		string[] playerNames = new string[3]{string.Empty,string.Empty,string.Empty};
		int elemNum = Mathf.Min (playerNames.Length, downloadedLeaderboardRecord.Count);
		int index = 0;
		for (; index < elemNum; index++) {
			LeaderboardRecord leaderboardRecord = downloadedLeaderboardRecord [index];
			// Each entry puts name, surname and points on three lines, followed by the localized
			// "pti" suffix.
			playerNames [index] = leaderboardRecord.profile.name + "\n" + leaderboardRecord.profile.surname + "\n" + leaderboardRecord.points.ToString () + LanguageLabelManager.Instance ().GetText ("pti");
		}			
	
		firstPlayer.text=playerNames[0];
		secondPlayer.text=playerNames[1];
		thirdPlayer.text=playerNames[2];
		firstPlayer.enabled=index>0;
		secondPlayer.enabled=index>1;
		thirdPlayer.enabled=index>2;
	}
	void OnPlayerLeaderboardRecord(System.Collections.Generic.List<LeaderboardRecord> downloadedLeaderboardRecord)
	{
		// Only the first record is used. For example, rank 4 and 120 points give "4-" plus
		// completeName plus "(120)".
		if(downloadedLeaderboardRecord.Count>0)
		{
			LeaderboardRecord leaderboardRecord=downloadedLeaderboardRecord[0];
			player.text=leaderboardRecord.rank.ToString()+"-"+leaderboardRecord.profile.completeName+"("+leaderboardRecord.points.ToString()+")";
				}
	}
}
}
