/*
 * Renders one multiplayer match: both players' pictures, info, scores, and one status panel chosen
 * by the match state. FillFields stores the match info and opponent texture, and Refresh relies on
 * that stored state. After a join, resign or update, the result handlers set a new state, swap in
 * the server's match and repaint through Refresh. The join panel's callback is rewired to this
 * view on every fill.
 */
using UnityEngine;
using SocialLib;
using System.Collections.Generic;
using UIMenu;
using Multiplayer;

public class FacebookMatchViewFiller : MonoBehaviour
{
	[SerializeField]
	private FacebookPictureLoader								m_playerPictureLoader;
	[SerializeField]
	private UITexture											m_opponentPictureTexture;
	[SerializeField]
	private FacebookMatchPlayerInfoFiller						m_playerInfoFiller;
	[SerializeField]
	private FacebookMatchPlayerInfoFiller						m_opponentInfoFiller;
	[SerializeField]
	private FacebookMatchPlayerStatisticsFiller					m_playerStatistics;
	[SerializeField]
	private FacebookMatchPlayerStatisticsFiller 				m_opponentStatistics;
	[SerializeField]
	private UILabel												m_playerScore;
	[SerializeField]
	private UILabel												m_opponentScore;
	[SerializeField]
	private UILabel												m_matchEndLabel;
	[SerializeField]
	private MatchJoinField										m_matchJoinField;
	[SerializeField]
	private MatchPlayTurn										m_matchInProgressField;
	[SerializeField]
	private GameObject											m_matchEndedField;
	[SerializeField]
	private GameObject											m_matchResigned;

	[SerializeField]
	private UIGrid												m_playerGrid;
	[SerializeField]
	private UIGrid												m_labelsGrid;
	[SerializeField]
	private UIGrid												m_opponentGrid;

	private MultiplayerMatchInfo								m_multiplayerMatchInfo;
	private Texture												m_opponentTexture;

	public void FillFields (MultiplayerMatchInfo i_multiplayerMatchInfo, Texture i_opponentTexture)
	{
		// The load is persistent, so once the player's own picture is held, later refills do not
		// download it again.
		m_playerPictureLoader.DownloadFacebookPicture("me", null, true);

		// A null opponent texture leaves whatever the texture already shows.
		if (i_opponentTexture != null)
		{
			m_opponentPictureTexture.mainTexture 					= i_opponentTexture;
		}

		// Exactly one status panel stays visible. IN_PROGRESS shows the local player's turn slot
		// status, WAITING and JOIN show the join panel, and RESIGN shows the resigned panel. Every
		// other state shows the ended panel with statistics.
		if (i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.IN_PROGRESS)
		{
			m_matchInProgressField.ShowInfo(i_multiplayerMatchInfo.Match.currentTurn.GetSlotByProfileId(MultiplayerController.Instance.profile.playerId).status);
			m_matchEndedField.SetActive(false);
			m_matchJoinField.gameObject.SetActive(false);
			m_matchResigned.SetActive(false);
		}
		else if (i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.WAITING
		      || i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.JOIN)
		{
			m_matchInProgressField.gameObject.SetActive(false);
			m_matchJoinField.ShowInfo(i_multiplayerMatchInfo.matchStateEnum);
			m_matchEndedField.SetActive(false);
			m_matchResigned.SetActive(false);
		}
		else if (i_multiplayerMatchInfo.matchStateEnum == MultiplayerMatchStateEnum.RESIGN)
		{
			m_matchInProgressField.gameObject.SetActive(false);
			m_matchJoinField.gameObject.SetActive(false);
			m_matchEndedField.SetActive(false);
			m_matchResigned.SetActive(true);
		}
		else
		{
			m_matchInProgressField.gameObject.SetActive(false);
			m_matchEndedField.SetActive(true);
			m_matchJoinField.gameObject.SetActive(false);
			m_matchResigned.SetActive(false);

			m_playerStatistics.FillLabels(i_multiplayerMatchInfo.player.statistics);

			m_opponentStatistics.FillLabels(i_multiplayerMatchInfo.opponent.statistics);

			// Only these three states set the end label; any other state reaching this branch
			// keeps the previous text.
			switch (i_multiplayerMatchInfo.matchStateEnum)
			{
				case MultiplayerMatchStateEnum.VICTORY:
					m_matchEndLabel.text							= LanguageLabelManager.Instance().GetText("Multiplayer-VictoryKey");
					break;
				case MultiplayerMatchStateEnum.LOSS:
					m_matchEndLabel.text							= LanguageLabelManager.Instance().GetText("Multiplayer-LossKey");
					break;
				case MultiplayerMatchStateEnum.DRAW:
					m_matchEndLabel.text							= LanguageLabelManager.Instance().GetText("Multiplayer-DrawKey");
					break;
			}
		}

		m_playerInfoFiller.FillLabels(i_multiplayerMatchInfo.player.playerInfo);

		m_playerScore.text 											= i_multiplayerMatchInfo.player.goals.ToString();

		m_opponentInfoFiller.FillLabels(i_multiplayerMatchInfo.opponent.playerInfo);

		m_opponentScore.text 										= i_multiplayerMatchInfo.opponent.goals.ToString();

		// Stored here so that Refresh can run FillFields again with the same info and opponent
		// texture.
		m_multiplayerMatchInfo										= i_multiplayerMatchInfo;
		
		m_matchJoinField.OnJoinCallback 							= OnJoinMatchPressedCallback;

		m_opponentTexture											= i_opponentTexture;
	}

	private void OnJoinMatchPressedCallback ()
	{
		// The state is set before joining so that the repaint in OnJoin shows the in-progress
		// panel.
		m_multiplayerMatchInfo.matchStateEnum						= MultiplayerMatchStateEnum.IN_PROGRESS;
		MultiplayerController.Instance.JoinMatch(m_multiplayerMatchInfo.Match, OnJoin);
	}

	public void OnPlayResign ()
	{
		MultiplayerController.Instance.Resign(m_multiplayerMatchInfo.Match, 
		                                      OnResign);
	}

	private void OnJoin (List<Match> match)
	{
		// Only the first returned match is used; an empty list changes nothing.
		if (match.Count > 0)
		{
			Refresh(match[0]);
		}
	}

	private void OnMatchUpdated (Match match)
	{
		// A closed turn maps to PLAYIED and anything else to WAITING. PLAYIED falls into the ended
		// branch of FillFields.
		if (MultiplayerController.Instance.CheckCloseTurn(match) == true)
		{
			m_multiplayerMatchInfo.matchStateEnum					= MultiplayerMatchStateEnum.PLAYIED;
		}
		else
		{
			m_multiplayerMatchInfo.matchStateEnum					= MultiplayerMatchStateEnum.WAITING;
		}
			
		Refresh(match);			
	}

	private void OnResign (List<Match> matches)
	{
		// RESIGN is set only when the server returned a match, so an empty reply leaves the view
		// and its state unchanged.
		if (matches.Count > 0)
		{
			m_multiplayerMatchInfo.matchStateEnum 					= MultiplayerMatchStateEnum.RESIGN;
			Refresh(matches[0]);
		}
	}

	private void Refresh (Match match)	
	{
		m_multiplayerMatchInfo.Match								= match;
		FillFields(m_multiplayerMatchInfo, m_opponentTexture);
	}
	
	public void RenewChallenge()
	{
	}
}
