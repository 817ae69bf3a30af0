/*
 * Invites a chosen friend to a multiplayer match. CreateMatch shows a waiting popup and asks
 * MultiplayerController to create the match. OnMatchCreated builds both players' info, stores it
 * as the current match and shows a stamp. When the stamp finishes, OnInviteFinished removes the
 * popup and runs the caller's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using calveTec.Multiplayer;

namespace Multiplayer
{
	public class MultiplayerMatchCreatorFacebookFriend : MultiplayerMatchCreator
	{
		[SerializeField] FacebookPictureLoader facebookPictureLoader;

		private Player opponentInfo;
		protected Action onInvite;
		
		String mainMenuBarBGAtlas = "MainMenuBarBGAtlas_0";
		String characterPressmanmale = "character_pressmanmale";

		public MultiplayerMatchCreatorFacebookFriend(Player iopponentInfo, MultiplayerMatchType iselectedGameMode, Action onInviteFinished)
		{
			this.onInvite = onInviteFinished;

			opponentInfo = iopponentInfo;
			selectedGameMode = iselectedGameMode;
		}

		public override void CreateMatch()
		{
			// The popup is keyed by its name's hash, and OnInviteFinished removes it with the same
			// hash.
			UIController.Menu.ShowPopup( "PopupContentChooseWithCharaMenu".GetHashCode(), 
                              new UIMenu.PopupMessageChooseParam()
                              {
                              	message = LanguageLabelManager.Instance().GetText("Multiplayer-SendingInviteOpponent"),
                              	atlasName = mainMenuBarBGAtlas,
                              	iconName = characterPressmanmale,
                              	labelName= LanguageLabelManager.Instance().GetText(characterPressmanmale)
                              }
                            );
			
			MultiplayerController.Instance.CreateMatch(((int)selectedGameMode), opponentInfo, OnMatchCreated);
		}

		private void OnMatchCreated(List<Match> i_matchesUpdated)
		{
			// Only the first returned match is used, so the list must not be empty.
			Match match = i_matchesUpdated[0];
			MultiplayerMatchStateEnum state = MultiplayerMatchStateEnum.WAITING;

			Profile myPlayerProfile = match.GetProfileByServerId(MultiplayerController.Instance.profile.serverId);
			Profile otherPlayerProfile = match.GetProfileByFacebookId(opponentInfo.facebookId);

			MultiplayerPlayerInfo otherPlayerInfo = null;

			// Real opponent data is used only when the opponent already has a frozen profile in
			// the match. Otherwise a placeholder with an "invalid-id" server id, empty names and
			// level 0 is built from the friend data.
			if (otherPlayerProfile != null && otherPlayerProfile.freezed)
			{
				otherPlayerInfo = new MultiplayerPlayerInfo(
					opponentInfo.facebookId, 
					opponentInfo.facebookName,
					otherPlayerProfile.serverId, 
					MultiplayerController.Instance.GetTeamNameByID(otherPlayerProfile.data.teamId1, otherPlayerProfile.data.teamId2),
					otherPlayerProfile.level,
					otherPlayerProfile.name, 
					otherPlayerProfile.surname, 
					opponentInfo.facebookPicUrl,
					0
					);
			}
			else
			{
				otherPlayerInfo = new MultiplayerPlayerInfo(
					opponentInfo.facebookId, 
					opponentInfo.facebookName,
					"invalid-id", 
					string.Empty,
					0,
					string.Empty, 
					string.Empty, 
					opponentInfo.facebookPicUrl,
					0
					);
			}

			// The local profile is looked up by this device's server id and must be present.
			MultiplayerPlayerInfo myPlayerInfo = new MultiplayerPlayerInfo(
				myPlayerProfile.facebookId, 
				myPlayerProfile.facebookName, 
				myPlayerProfile.serverId, 
				MultiplayerController.Instance.GetTeamNameByID(myPlayerProfile.data.teamId1, myPlayerProfile.data.teamId2),
				myPlayerProfile.level,
				myPlayerProfile.name, 
				myPlayerProfile.surname, 
				myPlayerProfile.facebookPicUrl,
				0
				);
			
			// Both sides start with zero statistics and a score of 0, in the WAITING state.
			MultiplayerPlayerStatistics nullStatistics = new MultiplayerPlayerStatistics(0, 0, 0, 0, 0);
			MultiplayerPlayerStatistics otherStatistics = new MultiplayerPlayerStatistics(0, 0, 0, 0, 0);
			
			MultiplayerMatchTeamInfo myPlayerTeamInfo = new MultiplayerMatchTeamInfo(myPlayerInfo, 0, nullStatistics);
			MultiplayerMatchTeamInfo otherPlayerTeamInfo = new MultiplayerMatchTeamInfo(otherPlayerInfo, 0, otherStatistics);
			
			MultiplayerMatchInfo matchInfo = new MultiplayerMatchInfo(myPlayerTeamInfo, otherPlayerTeamInfo, state, match);

			// Clearing the opponent means this creator serves a single match callback.
			opponentInfo=null;
			MultiplayerController.Instance.CurrentMatchInfo = matchInfo;

			var content=UIController.Menu.GetMenuContent<UIMenu.StampContent>("StampContent".GetHashCode());
			content.SetColor(StaticConf.Game.UIColorPreset.stampGoldColor);
			content.OnFinished= OnInviteFinished;
			content.SetDescText(LanguageLabelManager.Instance().GetText("StampGameModeInviteKey").ToUpper());
			UIController.Menu.ShowContents(new int[] { "StampContent".GetHashCode() });
		}

		private void OnInviteFinished()
		{
			UIController.Menu.RemovePopup("PopupContentChooseWithCharaMenu".GetHashCode());
			if(onInvite != null)
				onInvite();
		}
	}
}
