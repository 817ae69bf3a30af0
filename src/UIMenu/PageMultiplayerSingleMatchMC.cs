/*
 * Shows one multiplayer match between the player and an opponent and offers the action that the
 * match state allows. Activation loads the opponent's picture and runs FillMatchInfo.
 * FillMatchInfo resets the widgets to defaults, fills names, results, scores and ranks from
 * MultiplayerController.Instance.CurrentMatchInfo, and last calls the handler stored for the match
 * state. Each handler sets the info text and points the shared sidebar button at one action:
 * playing the turn, joining, going back, or renewing a finished match. Replies to refresh, join,
 * resign and renew either refill this page or move to another one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SocialLib;
using Multiplayer;
using calveTec.Multiplayer;

namespace UIMenu
{
	public class PageMultiplayerSingleMatchMC : IMenuContent
	{
		/// <summary>
		/// Runs on the back button while the page is active, and also after a renew or a press on
		/// the waiting-state button.
		/// </summary>
		GameCommand undoCmd;
				
		[SerializeField] PlayerSingleMatchInfo playerMatchInfo;
		[SerializeField] PlayerSingleMatchInfo opponentMatchInfo;
		[SerializeField] UILabel scorePlayer;
		[SerializeField] UILabel scoreOpponent;
		[SerializeField] UILabel finalResultInfo;
		[SerializeField] UILabel matchInfoLabel;
		[SerializeField] UILabel matchTypeLabel;
		[SerializeField] GameObject buttonResign;
		[SerializeField] GameObject matchResults;
		[SerializeField] UISprite matchTypeSprite;
		[SerializeField] MultiplayerGameModeConfigurator gameModeConfigurator;
		[SerializeField] GameObject winSprite;
		[SerializeField] GameObject drawSprite;
		[SerializeField] GameObject loseSprite;
		
		/// <summary>
		/// Handlers indexed by the int value of MultiplayerMatchStateEnum; FillMatchInfo and
		/// OnJoinSuccess call the entry for the current state.
		/// </summary>
		Action[] uiMatchStateCustomization;
			
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageMultiplayerSingleMatchMC");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageMultiplayerSingleMatchMC", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize()
		{
			// Eight slots; REQUESTED_SENT and WAITING share UIMatchWaiting.
			uiMatchStateCustomization = new Action[8];
			
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.IN_PROGRESS] = UIMatchInProgress;
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.FINISHED_VICTORY] = UIMatchFinishedVictory;
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.FINISHED_LOOSE] = UIMatchFinishedLoose;
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.FINISHED_DRAW] = UIMatchFinishedDraw;
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.REQUESTED_SENT] = UIMatchWaiting;
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.REQUESTED_RECEIVED] = UIMatchJoin;
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.WAITING] = UIMatchWaiting;
			uiMatchStateCustomization[(int)MultiplayerMatchStateEnum.RESIGNED] = UIMatchResign;
			
			undoCmd = new MultiplayerMenuCommand();
		}
		
		protected override void InternalStart()
		{
			enabled = true;
		}
		
		public override void Dealloc()
		{
			base.Dealloc();
		}
		
		protected override void InternalActivate()
		{			
			// Filled before the GameObject is activated, so the widgets already hold this match's
			// data when shown.
			InitializeMatchInfo();
			gameObject.SetActive(true);
			
			MultiplayerRefreshDataMC refreshCE = UIController.Menu.GetMenuContent<MultiplayerRefreshDataMC>("MultiplayerRefreshDataMC".GetHashCode());
			// Each refresh from that page runs OnRefreshData, which refetches this match;
			// InternalDeactivate unregisters it.
			refreshCE.RegisterOnRefresh(OnRefreshData);
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = undoCmd;
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
			
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			sidebar.MultiplayerSidebar.SetButtonActive(false);
			
			MultiplayerRefreshDataMC refreshCE = UIController.Menu.GetMenuContent<MultiplayerRefreshDataMC>("MultiplayerRefreshDataMC".GetHashCode());
			refreshCE.UnRegisterOnRefresh();
			
			// Cleared on leaving, so the next match does not show this opponent's picture before
			// its own loads.
			opponentMatchInfo.ProfilePicture = null;
			
			sidebar.MultiplayerSidebar.Deactivate();
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
		}
		
		protected override void InternalInitialDeactivate()
		{
			
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerSingleMatchMC";  
			}
			contentId = contentIdName.GetHashCode();
		}
		
		void InitializeMatchInfo()
		{
			MultiplayerMatchInfo currentInfo = MultiplayerController.Instance.CurrentMatchInfo;
			
			// Loaded only on activation; refreshes go through FillMatchInfo alone and keep the
			// picture.
			opponentMatchInfo.LoadPicutre(currentInfo.opponent.playerInfo.FacebookID);
			
			FillMatchInfo();
		}
		
		void FillMatchInfo()
		{
			MultiplayerMatchInfo currentInfo = MultiplayerController.Instance.CurrentMatchInfo;
			// The label key is "GameModePrefix" followed by the match type's string form.
			matchTypeLabel.text = LanguageLabelManager.Instance().GetText("GameModePrefix" + currentInfo.Match.type);
			
			playerMatchInfo.ProfilePicture = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).facebookUserProfilePicture;
			
			bool matchDonePlayer = false;
			
			// matchDonePlayer ends up telling whether the opponent side has played. It checks the
			// first opponent profile found for the hash of the player's server id, or the first
			// invite when there is none.
			if(currentInfo.Match.GetOpponentsProfiles(MultiplayerController.Instance.profile.serverId.GetHashCode()).Count > 0)
			{
				matchDonePlayer = currentInfo.Match.IsPlayedBy(currentInfo.Match.GetOpponentsProfiles(MultiplayerController.Instance.profile.serverId.GetHashCode())[0]);
			}
			else
			{
				matchDonePlayer = currentInfo.Match.IsPlayedBy(currentInfo.Match.GetInviteByIndex(0));
			}
			
			
			// Whether the local profile has played.
			bool matchDone = currentInfo.Match.IsPlayedBy(MultiplayerController.Instance.profile);
			
			playerMatchInfo.ResetInfo();
			opponentMatchInfo.ResetInfo();
			
			playerMatchInfo.FillInfo(currentInfo.player);
			opponentMatchInfo.FillInfo(currentInfo.opponent);
			
			// "-" stays until OnPlayersRank replaces it, and it stays for good if no record
			// matches.
			playerMatchInfo.SetRank("-");
			opponentMatchInfo.SetRank("-");
			
			// The player's result shows as soon as the player has played; the opponent's waits
			// until both have played.
			if(matchDone)
			{
				playerMatchInfo.FillResult(currentInfo.player);
			}
			
			scorePlayer.text = "-";
			scoreOpponent.text = "-";
			
			if(matchDonePlayer && matchDone)
			{
				// Each total adds values from two records. For example, PlayerGoal 2 in the
				// player's statistics and OpponentGoal 1 in the opponent's give the player "3".
				scorePlayer.text = (currentInfo.player.statistics.PlayerGoal + currentInfo.opponent.statistics.OpponentGoal).ToString();
				scoreOpponent.text = (currentInfo.player.statistics.OpponentGoal + currentInfo.opponent.statistics.PlayerGoal).ToString();
				
				opponentMatchInfo.FillResult(currentInfo.opponent);
			}
			
			playerMatchInfo.SetHasPlayied(matchDone);
			opponentMatchInfo.SetHasPlayied(matchDonePlayer);
						
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			// Enabled by default; UIMatchInProgress may turn it off again.
			sidebar.MultiplayerSidebar.SetButtonActive(true);
			
			finalResultInfo.text = string.Empty;
			matchInfoLabel.text = string.Empty;
			
			// The results panel and the info label are mutually exclusive: the label shows only
			// while the panel is hidden.
			matchResults.SetActive(matchDonePlayer && matchDone);
			matchInfoLabel.gameObject.SetActive(!matchResults.activeSelf);
			
			UIGameModeInfo gameModeInfo = gameModeConfigurator.GetGameModeInfo(currentInfo.Match.MatchType);
			
			// Hidden when the configurator has no info for this match type.
			matchTypeSprite.gameObject.SetActive(gameModeInfo != null);
			if(gameModeInfo != null)
			{
				matchTypeSprite.spriteName = gameModeInfo.IconSpriteName;
			}
			
			sidebar.MultiplayerSidebar.RefreshInfo(UISidebarMultiplayer.INFO.NORMAL);
			// These are the defaults for every state. The waiting and join handlers re-enable
			// resign, and the finished handlers turn on one result sprite.
			buttonResign.SetActive(false);
			
			winSprite.SetActive(false);
			drawSprite.SetActive(false);
			loseSprite.SetActive(false);
			
			List<string> updatedRankTargetPlayerProfile = new List<string>(2);
			
			// Profile ids equal to either of these two strings are left out. If both sides are
			// left out, no rank request is made and both ranks stay "-".
			if(currentInfo.player.playerInfo.ProfileId != "invalid-id" && currentInfo.player.playerInfo.ProfileId != "invalid-server-object-id")
			{
				updatedRankTargetPlayerProfile.Add(currentInfo.player.playerInfo.ProfileId);
			}
			if(currentInfo.opponent.playerInfo.ProfileId != "invalid-id" && currentInfo.opponent.playerInfo.ProfileId != "invalid-server-object-id")
			{
				updatedRankTargetPlayerProfile.Add(currentInfo.opponent.playerInfo.ProfileId);
			}
			
			if(updatedRankTargetPlayerProfile.Count > 0)
			{
				// Ranks come back through the OnPlayersRank callback.
				MultiplayerController.Instance.GetPlayerLeaderboardRecord(currentInfo.Match.type, updatedRankTargetPlayerProfile.ToArray(), OnPlayersRank);
			}
			
			// Called last so the state handler can override the defaults set above. For example,
			// an in-progress match where the player's slot is already updated turns the sidebar
			// button, enabled above, off again.
			uiMatchStateCustomization[(int)currentInfo.matchStateEnum]();
		}
		
		/// <summary>
		/// Matched by Facebook id, not list position, since records may come back in any order; at
		/// most two are read. A failed download gives no records.
		/// </summary>
		void OnPlayersRank(List<LeaderboardRecord> records)
		{
			for(int i = 0; records != null && i < records.Count && i < 2; i ++)
			{
				if(records[i].profile.facebookId == playerMatchInfo.FacebookId)
				{
					playerMatchInfo.SetRank(records[i].rank);
				}
				else if(records[i].profile.facebookId == opponentMatchInfo.FacebookId)
				{
					opponentMatchInfo.SetRank(records[i].rank);
				}
			}
		}
		
		void UIMatchInProgress()
		{
			MultiplayerMatchInfo currentInfo = MultiplayerController.Instance.CurrentMatchInfo;
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			
			// The player's own slot in the current turn decides. UPDATED shows the
			// waiting-for-opponent text and hides the sidebar button; any other status offers
			// OnPlayMatch.
			if(currentInfo.Match.currentTurn.GetSlotByProfileId(MultiplayerController.Instance.profile.serverId).status == ServerSlotStatus.UPDATED)
			{
				matchInfoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-WaitingOpponentTurn");
				sidebar.MultiplayerSidebar.SetButtonActive(false);
			}
			else
			{
				matchInfoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-YourTurn");
				sidebar.MultiplayerSidebar.RefreshInfo(UISidebarMultiplayer.INFO.PLAY_MATCH);
				// Replaces whatever callback the previous state or page left on the shared button.
				sidebar.MultiplayerSidebar.OnButtonPressedCallback = OnPlayMatch;
				
				sidebar.MultiplayerSidebar.SetButtonText(LanguageLabelManager.Instance().GetText("Multiplayer-PlayMatch"));
			}
		}
		
		void UIMatchWaiting()
		{
			buttonResign.SetActive(true);
			matchInfoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchWaitingKey");
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			// In this state the button only runs the undo command.
			sidebar.MultiplayerSidebar.OnButtonPressedCallback = OnUndo;
			sidebar.MultiplayerSidebar.SetButtonText(LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchWaitingButtonKey"));
		}
		
		void UIMatchJoin()
		{
			buttonResign.SetActive(true);
			matchInfoLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-JoinMatchRequestKey");
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			sidebar.MultiplayerSidebar.OnButtonPressedCallback = OnJoinMatchPressedCallback;
			sidebar.MultiplayerSidebar.SetButtonText(LanguageLabelManager.Instance().GetText("Multiplayer-JoinAcceptKey"));
		}
		
		/// <summary>
		/// Keeps the defaults from FillMatchInfo: no resign button, an empty info label and no
		/// result sprite.
		/// </summary>
		void UIMatchResign()
		{
		}
		
		void UIMatchFinishedVictory()
		{
			finalResultInfo.text = LanguageLabelManager.Instance().GetText("Multiplayer-ResultWin");
			
			// Each finished-state handler turns on exactly one of the three sprites and points the
			// button at OnRenewChallenge.
			winSprite.SetActive(true);
			drawSprite.SetActive(false);
			loseSprite.SetActive(false);
			
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			sidebar.MultiplayerSidebar.OnButtonPressedCallback = OnRenewChallenge;
			sidebar.MultiplayerSidebar.SetButtonText(LanguageLabelManager.Instance().GetText("Multiplayer-RenewMatchKey"));
		}
		
		void UIMatchFinishedDraw()
		{
			finalResultInfo.text = LanguageLabelManager.Instance().GetText("Multiplayer-ResultDraw");
			
			winSprite.SetActive(false);
			drawSprite.SetActive(true);
			loseSprite.SetActive(false);
			
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			sidebar.MultiplayerSidebar.OnButtonPressedCallback = OnRenewChallenge;
			sidebar.MultiplayerSidebar.SetButtonText(LanguageLabelManager.Instance().GetText("Multiplayer-RenewMatchKey"));
		}
		
		void UIMatchFinishedLoose()
		{
			finalResultInfo.text = LanguageLabelManager.Instance().GetText("Multiplayer-ResultLoose");
			
			winSprite.SetActive(false);
			drawSprite.SetActive(false);
			loseSprite.SetActive(true);
			
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			sidebar.MultiplayerSidebar.OnButtonPressedCallback = OnRenewChallenge;
			sidebar.MultiplayerSidebar.SetButtonText(LanguageLabelManager.Instance().GetText("Multiplayer-RenewMatchKey"));
		}
		
		void OnJoinMatchPressedCallback()
		{
			MultiplayerMatchInfo currentInfo = MultiplayerController.Instance.CurrentMatchInfo;
			
			MultiplayerController.Instance.JoinMatch(currentInfo.Match, OnJoinSuccess);
		}
		
		void OnJoinSuccess(List<Match> match)
		{
			// An empty reply leaves the page unchanged. Otherwise the state is set to IN_PROGRESS
			// locally and only its handler reruns; the rest of the page is not refilled.
			if(match.Count > 0)
			{
				MultiplayerMatchInfo currentInfo = MultiplayerController.Instance.CurrentMatchInfo;
				currentInfo.matchStateEnum = MultiplayerMatchStateEnum.IN_PROGRESS; 
				
				uiMatchStateCustomization[(int)currentInfo.matchStateEnum]();
			}
		}
		
		void OnPlayMatch()
        {
			// If a single-player game can start, RemoveStatOnPlaySinglePlayer runs, input is
			// blocked, and PlayGame waits for the credits animation or runs at once when credits
			// cannot be removed. Otherwise the credits configuration opens instead.
			if(GameLogic.GameInfo.CanPlaySinglePlayer())
			{
				StatBarContent statBar = UIController.Menu.GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
	            statBar.animationCreditsFinished = PlayGame;
			
				GameLogic.GameInfo.RemoveStatOnPlaySinglePlayer();
				
				UIController.Menu.DisableUIColliders();
				
				if(!GameLogic.GameInfo.CanRemoveCredits)
            	{
					PlayGame();
        	    }
			}
			else
			{
				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfCredits, new int[]{"MainBackgroundMenuContent".GetHashCode()});
			}
        }
		
		void PlayGame()
        {
			// Disables colliders here as well, since this also runs from the credits animation
			// callback.
			UIController.Menu.DisableUIColliders();

            Match match = MultiplayerController.Instance.GetCurrentMatch();
			Profile multiplayerProfile = MultiplayerController.Instance.GetCurrentMatchPlayerProfile();
			
			
			// The five skill values and the names come from the match's player profile and are set
			// on the main player before the multiplayer mode starts with the match.
			FootballManagement.FootballSkillsData onlineSkills = new FootballManagement.FootballSkillsData();
			onlineSkills.power = multiplayerProfile.data.power;
			onlineSkills.control = multiplayerProfile.data.control;
			onlineSkills.technique = multiplayerProfile.data.technique;
			onlineSkills.endurance = multiplayerProfile.data.endurance;
			onlineSkills.vision = multiplayerProfile.data.vision;
			
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SetOnlineSkills(onlineSkills);
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.SetOnlineNames(multiplayerProfile.name, multiplayerProfile.surname);
			
			GameModes.LanveDorModeLauncher.Instance.BeginMultiplayerModeWithMatch(match);
		}
		
		void OnRenewChallenge()
		{
			MultiplayerMatchInfo currentInfo = MultiplayerController.Instance.CurrentMatchInfo;
			MultiplayerController.Instance.RenewMatch(currentInfo.Match, OnRenewMatch);			
		}
		
		/// <summary>
		/// The returned match is not read; the undo command runs once the renew callback fires.
		/// </summary>
		void OnRenewMatch(Match m)
		{
			undoCmd.Execute();
		}
		
		void OnUndo()
		{
			undoCmd.Execute();
		}
		
		void OnRefreshData()
		{
			MultiplayerMatchInfo currentInfo = MultiplayerController.Instance.CurrentMatchInfo;
			// Refetches the match by server id. OnMatchUpdated then replaces CurrentMatchInfo with
			// the rebuilt info and refills the page, so later reads in this page see the new
			// match.
			MultiplayerController.Instance.GetUpdatedMatchByID(currentInfo.Match.serverId, OnMatchUpdated);			
		}
		
		void OnMatchUpdated(Match updatedMatch)
		{
			MultiplayerMatchInfo updatedMatchInfo = MultiplayerController.Instance.GetUpdatedMultiplayerMatchInfo(updatedMatch);
			MultiplayerController.Instance.CurrentMatchInfo = updatedMatchInfo;
			
			FillMatchInfo();
		}
		
		public void OnResignPressed()
		{
			Match currentMatch = MultiplayerController.Instance.GetCurrentMatch();
			MultiplayerController.Instance.Resign(currentMatch, OnResignFinished);
		}
		
		/// <summary>
		/// The returned list is not read; the page goes back to the match list with its sidebar.
		/// </summary>
		void OnResignFinished(List<Match> matchList)
		{
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]{"PageMultiplayerMenuContent".GetHashCode(), "PageMultiplayerSideBarMC".GetHashCode()});
		}
	}
}
