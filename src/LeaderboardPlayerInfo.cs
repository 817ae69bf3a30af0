/*
 * Shows one leaderboard row and lets the player challenge that entry. SetInfo fills the labels and
 * resets the row to its default look. It also hides the challenge button when the entry already
 * has an open match or invite. ActivateIconPlayer marks the row as the local player, and a press
 * then does nothing. Otherwise the challenge follows the same game-mode menu flow as the friends
 * grid.
 */
using UnityEngine;
using Multiplayer;
using UIMenu;

public class LeaderboardPlayerInfo : MonoBehaviour 
{
	[SerializeField]
	private UISprite 						background;
	[SerializeField]
	private UILabel 						labelPlayer;
	[SerializeField]
	private UILabel 						labelRank;
	[SerializeField]
	private UILabel 						labelMatchWin;
	[SerializeField]
	private UILabel 						labelMatchDraw;
	[SerializeField]
	private UILabel 						labelMatchLose;
	[SerializeField]
	private UILabel 						labelScore;
	[SerializeField]
	private UISprite 						buttonBackground;
	[SerializeField]
	private GameObject						iconPlayer;
	[SerializeField]
	private Color							defaultColor;
	[SerializeField]
	private Color							playerColor;


	private bool							alreadyChallenged;
	private LeaderboardRecord				downloadedRecord;
	
	
	private void Awake( )
		{
		this.enabled = false;
		}
	
	public void Activate(bool val)
		{
		this.gameObject.SetActive(val);
		}

	public Color BackgroundColor
		{
		set { background.color = value; }
		}


	public void SetInfo(LeaderboardRecord idownloadedRecord)
	{
		labelPlayer.text					= idownloadedRecord.profile.completeName;
		labelRank.text						= idownloadedRecord.rank.ToString();
		labelMatchWin.text					= idownloadedRecord.win.ToString();
		labelMatchDraw.text					= idownloadedRecord.draw.ToString();
		labelMatchLose.text					= idownloadedRecord.lose.ToString();
		labelScore.text						= idownloadedRecord.points.ToString();
		downloadedRecord					= idownloadedRecord;
		iconPlayer.SetActive(false);
		background.color					= defaultColor;
		// Uses the Facebook-ID lookup, so both an open match and a pending invite hide the button.
		alreadyChallenged					= FacebookFriendsChallengeController.CheckAlreadyChallengedFriend(idownloadedRecord.profile.facebookId);
		buttonBackground.transform.gameObject.SetActive(!alreadyChallenged);
	}
	
	public void OnInviteButtonPressed()
	{
		// Presses are ignored for already challenged entries and for the row marked as the local
		// player.
		if (alreadyChallenged == false && iconPlayer.activeSelf == false)
		{
			Player opponentInfo						            = new Player(downloadedRecord.profile.facebookId, downloadedRecord.profile.facebookName, downloadedRecord.profile.facebookPicUrl);
			
			UIMenu.MultiplayerGameModeMC mpGameMode             = UIController.Menu.GetMenuContent<UIMenu.MultiplayerGameModeMC>("MultiplayerGameModeMC".GetHashCode());
			
			MultiplayerController.Instance.currentOpponentPlayer= opponentInfo;
			mpGameMode.OnMatchTypeSelected = delegate(MultiplayerMatchType gameMode) {
				
				MultiplayerMatchCreator fmc = new MultiplayerMatchCreatorFacebookFriend(opponentInfo, gameMode, OnMatchCreatedCallback);
				fmc.CreateMatch();
			};
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, "MultiplayerGameModeMC".GetHashCode());
		}
	}
	
	private void OnMatchCreatedCallback()
	{
		UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar,
		                                         "PageMultiplayerSingleMatchMC".GetHashCode(),
		                                         "PageMultiplayerSideBarMC".GetHashCode());
	}

	/// <summary>
	/// Intended to run after SetInfo, which otherwise resets the icon and background colour.
	/// </summary>
	public void ActivateIconPlayer ()
	{
		iconPlayer.SetActive(true);
		buttonBackground.transform.gameObject.SetActive(false);
		background.color = playerColor;
	}
}
