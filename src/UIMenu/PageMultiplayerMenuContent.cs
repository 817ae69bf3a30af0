/*
 * Lists the player's multiplayer matches and starts new ones. On activation the page binds the
 * back button to a match command, turns the sidebar button off, subscribes to the refresh page so
 * each refresh reloads the list, and shows the list from its top. Deactivation removes the
 * subscription and the back-button binding. Choosing a random opponent opens the game-mode page
 * with a callback. That callback creates a match for the chosen mode and, once it is created,
 * opens the single-match page.
 */
using UnityEngine;
using Multiplayer;

namespace UIMenu
{
	public class PageMultiplayerMenuContent : IMenuContent
	{
		[SerializeField] MultiplayerMatchList matchList;
		
		GameCommand undoCmd;
		
        MultiplayerMatchCreator matchCreator = null;
			
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageMultiplayerMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageMultiplayerMenuContent", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize()
		{
			undoCmd = new MultiplayerMatchCommand();
			// The list is initialized once here; each activation only refreshes and repositions
			// it.
			matchList.Initialize();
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
			gameObject.SetActive(true);
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = undoCmd;
			
			PageMultiplayerSideBarMC sidebar = UIController.Menu.GetMenuContent<PageMultiplayerSideBarMC>("PageMultiplayerSideBarMC".GetHashCode());
			// Turned off here; the single-match page turns it back on when it fills its match
			// info.
			sidebar.MultiplayerSidebar.SetButtonActive(false);
			
			MultiplayerRefreshDataMC refreshDataMC = UIController.Menu.GetMenuContent<MultiplayerRefreshDataMC>("MultiplayerRefreshDataMC".GetHashCode());
			// Paired with UnRegisterOnRefresh in InternalDeactivate, so refreshes stop reloading
			// this list once the page is hidden.
			refreshDataMC.RegisterOnRefresh(OnRefresh);
			
			matchList.RefreshMatchList();
			matchList.RepositionListTop();
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
			
			MultiplayerRefreshDataMC refreshDataMC = UIController.Menu.GetMenuContent<MultiplayerRefreshDataMC>("MultiplayerRefreshDataMC".GetHashCode());
			
			refreshDataMC.UnRegisterOnRefresh();
			
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
		}
		
		protected override void InternalInitialDeactivate()
		{
			
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerMenuContent";  
			}
			contentId = contentIdName.GetHashCode();
		}
		
		/// <summary>
		/// Both handlers re-enable UI colliders, so input comes back whether the connection
		/// succeeds or fails.
		/// </summary>
		void OnConnectCallback()
		{
			UIController.Menu.EnableUIColliders();
		}
		
		void OnConnectError(MultiplayerCommandError i_retriveErrorEnum, string i_errorString)
		{
			UIController.Menu.EnableUIColliders();
		}
		
		public void OnFacebookFriendsClick()
		{
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]{"PageMultiplayerFacebookFriendsContent".GetHashCode()});
		}
		
		public void OnRandomOpponentClick()
		{
			// When OfflineMatchInfo is already set, the click does nothing.
			if(MultiplayerController.Instance.OfflineMatchInfo == null)
			{
				// No chosen opponent (a friend challenged before): the mode cards read "Random opponent".
				MultiplayerController.Instance.currentOpponentPlayer = null;
				MultiplayerGameModeMC gameModeMC = UIController.Menu.GetMenuContent<MultiplayerGameModeMC>("MultiplayerGameModeMC".GetHashCode());
				// The callback is replaced on every click, so the game-mode page holds only the
				// latest one.
				gameModeMC.OnMatchTypeSelected = (MultiplayerMatchType gameMode) =>{
					MultiplayerMatchCreator matchCreator = new MultiplayerMatchCreatorRandomOpponent(gameMode, OnRandomMatchCreated);
					matchCreator.CreateMatch();
					};

				UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]{"MultiplayerGameModeMC".GetHashCode()});
			}
		}
		
		void OnRandomMatchCreated(Match match)
		{
			// The match argument is not read; the current match info is copied from
			// OfflineMatchInfo instead.
			MultiplayerController.Instance.CurrentMatchInfo = MultiplayerController.Instance.OfflineMatchInfo;
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]{"PageMultiplayerSingleMatchMC".GetHashCode(), "PageMultiplayerSideBarMC".GetHashCode()});
		}
		
		void OnRefresh()
		{
			matchList.RefreshMatchList();
		}
		
		public void OnSettingPressed()
		{
			
		}
		
	}
}
