/*
 * Fills and refreshes one row of the friend-matches list: opponent name, club, level, game mode
 * and a localized match-status line. UpdateInfo chooses between a full setup, which also starts
 * the opponent's profile picture download, and a lighter refill when the opponent is unchanged.
 * Each status update compares the stored currentMatchState with the incoming state to switch the
 * notification icon on or off. OnMatchPressed records the state the user has seen before handing
 * the match to the stored callback.
 */
using UnityEngine;
using Multiplayer;

public class FriendMatchDescriptionController : MonoBehaviour
{
	//fields
	[SerializeField]
	private UILabel playerName;
	[SerializeField]
	private UILabel clubName;
	[SerializeField]
	private UILabel level;
	[SerializeField]
	private UILabel m_matchStateLabel;
	[SerializeField]
	private UILabel categoryLabel;
	[SerializeField]
	private UILabel overallRankLabel;
	[SerializeField]
	private UILabel matchTypeRankLabel;
	[SerializeField]
	private UILabel matchLabelType;


	[SerializeField]
	private FacebookPictureLoader m_facebookPictureLoader;
	[SerializeField]
	private IconNotification iconNotification;

	/// <summary>
	/// Last acknowledged state, set on full setup and when the row is pressed but never on a plain
	/// refill, so UpdateMatchStatus can spot a change.
	/// </summary>
	private MultiplayerMatchStateEnum currentMatchState;

	private OnMatchPressedDelegate m_OnMatchDelegate;
	public delegate void OnMatchPressedDelegate(MultiplayerMatchInfo i_matchInfo);
	private MultiplayerMatchInfo m_matchInfo;

	public MultiplayerMatchInfo matchInfo
	{
		get
		{
			return m_matchInfo;
		}
	}

	/// <summary>
	/// Full setup for a new opponent: starts the profile picture download, then fills the row.
	/// </summary>
	private void Initialize(MultiplayerMatchInfo i_matchInfo, OnMatchPressedDelegate i_MatchPressedFunction, string listTitle = "")
	{		
		// Only the full setup downloads the picture, so a refill for the same opponent does not
		// fetch it again.
		m_facebookPictureLoader.DownloadFacebookPicture(i_matchInfo.opponent.playerInfo.FacebookID, null, false);
		FillInfo(i_matchInfo, i_MatchPressedFunction, listTitle);
		// Stored before UpdateMatchStatus, so for a new opponent both states match and the icon is
		// switched off.
		currentMatchState = i_matchInfo.matchStateEnum;
		UpdateMatchStatus(i_matchInfo.matchStateEnum);
	}

	private void FillInfo(MultiplayerMatchInfo i_matchInfo, OnMatchPressedDelegate i_MatchPressedFunction, string listTitle = "")
	{
		m_OnMatchDelegate = i_MatchPressedFunction;
		m_matchInfo = i_matchInfo;

		playerName.text = matchInfo.opponent.playerInfo.PlayerCompleteName;
		clubName.text = matchInfo.opponent.playerInfo.teamName;
		level.text = "Lv. " + i_matchInfo.opponent.playerInfo.level.ToString();
		categoryLabel.text = listTitle;
		// The localization key is built by appending the match type to the "GameModePrefix" text.
		matchLabelType.text= LanguageLabelManager.Instance().GetText("GameModePrefix"+i_matchInfo.Match.type);		
		
		overallRankLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-Rank") + i_matchInfo.opponent.playerInfo.Rank.ToString();
		// Both rank labels get the same overall rank text, but both are hidden here.
		overallRankLabel.enabled = false;
		matchTypeRankLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-Rank") + i_matchInfo.opponent.playerInfo.Rank.ToString();
		matchTypeRankLabel.enabled = false;
	}

	public void UpdateInfo(MultiplayerMatchInfo i_matchInfo, OnMatchPressedDelegate i_MatchPressedFunction,string listTitle = "")
	{
		
		
			// A first fill, or a different opponent judged by the hash codes of the Facebook IDs,
			// goes through the full setup; the same opponent only refreshes the text and status.
			if(m_matchInfo == null )
			{
				Initialize(i_matchInfo, i_MatchPressedFunction,listTitle);
			}else if(m_matchInfo.opponent.playerInfo.FacebookID.GetHashCode() != i_matchInfo.opponent.playerInfo.FacebookID.GetHashCode())
			{
				Initialize(i_matchInfo, i_MatchPressedFunction, listTitle);
			}
			else
			{
				FillInfo(i_matchInfo, i_MatchPressedFunction, listTitle);
				UpdateMatchStatus(i_matchInfo.matchStateEnum);
			}
		
		
	}

	private void UpdateMatchStatus(MultiplayerMatchStateEnum matchState)
	{
		// Example: player goals 2 and opponent goals 1 give " 2 - 1", which is appended to the
		// victory, loss or draw text.
		string matchScore = " " + m_matchInfo.player.goals.ToString() + " - " + m_matchInfo.opponent.goals.ToString();
		switch(matchState)
		{
		case MultiplayerMatchStateEnum.IN_PROGRESS:
			// The local player's slot in the current turn, found by profile server id, tells whose
			// turn it is: ACTIVE means the local player's and UPDATED means the opponent's.
			ServerSlotStatus slotState = m_matchInfo.Match.currentTurn.GetSlotByProfileId(MultiplayerController.Instance.profile.serverId).status;
			string matchText = string.Empty;
			if(slotState == ServerSlotStatus.ACTIVE)
			{
				matchText = "Multiplayer-YourTurn";
			}
			else if(slotState == ServerSlotStatus.UPDATED)
			{
				matchText = "Multiplayer-OpponentTurn";
			}
			m_matchStateLabel.text = LanguageLabelManager.Instance().GetText(matchText);
			break;
		case MultiplayerMatchStateEnum.VICTORY:
			m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-VictoryKey") + matchScore;
			break;
		case MultiplayerMatchStateEnum.LOSS:
			m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-LossKey") + matchScore;
			break;
		case MultiplayerMatchStateEnum.DRAW:
			m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-DrawKey") + matchScore;
			break;
		case MultiplayerMatchStateEnum.WAITING:
			m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchWaitingKey");
			break;
		case MultiplayerMatchStateEnum.JOIN:
			m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchKey");
			break;
		case MultiplayerMatchStateEnum.RESIGN:
			m_matchStateLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-ResignedKey");
			break;
		}

        // The icon turns on when the match moves into or out of a finished state (victory, loss or
        // draw) relative to currentMatchState. For example, stored IN_PROGRESS with new VICTORY
        // activates it, while two in-progress states switch it off.
        bool former = currentMatchState == MultiplayerMatchStateEnum.LOSS || currentMatchState == MultiplayerMatchStateEnum.DRAW || currentMatchState == MultiplayerMatchStateEnum.VICTORY;
        bool newer = matchState == MultiplayerMatchStateEnum.LOSS || matchState == MultiplayerMatchStateEnum.DRAW || matchState == MultiplayerMatchStateEnum.VICTORY;
        
        if(former && !newer)
        {
            iconNotification.Activate();
        }
        else if (!former && newer)
        {
            iconNotification.Activate();
        }
        else
        {
            iconNotification.Deactivate();
        }
	}

	public void OnMatchPressed()
	{
		// Records the current state as seen, so the next refresh with this same state switches the
		// icon off.
		currentMatchState = m_matchInfo.matchStateEnum;
		m_OnMatchDelegate(m_matchInfo);
	}	
}
