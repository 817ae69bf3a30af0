/*
 * Signs the player in to the multiplayer server through Facebook. On activation, the Facebook
 * login button shows only while no Facebook session exists. The page then takes one of three
 * paths: if user data is already downloaded it calls LoginToServer at once, if a session exists
 * without data it requests the data first, and if there is no session it waits for
 * OnFacebookLoginClick. Each path that succeeds reaches LoginToServer, whose session callback
 * syncs with the game server and then swaps this page for the multiplayer menu and its sidebar. A
 * failed Facebook login opens a popup that offers a retry or runs the undo command.
 */
using UnityEngine;
using SocialLib;
using Multiplayer;

namespace UIMenu
{
	public class PageMultiplayerLoginMC : IMenuContent
	{
		[SerializeField] GameObject facebookLoginButton;
		
		/// <summary>
		/// Fetched only on the first InternalInitialize; later initializations keep the same
		/// instance.
		/// </summary>
		SocialLib.FacebookSocial m_fbSocial;
		GameCommand undoCmd;
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageMultiplayerLoginMC");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageMultiplayerLoginMC", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize()
		{
			if(m_fbSocial == null)
			{
				m_fbSocial = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
			}
			
			undoCmd = new MultiplayerMatchCommand();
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
			// Gives the back button this page's command; InternalDeactivate sets it back to null
			// so the command does not stay bound after the page is hidden.
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = undoCmd;
			
			facebookLoginButton.SetActive(!m_fbSocial.IsLogged);
			if(m_fbSocial.HasDownloadedUserData)
			{
				LoginToServer();
			}
			else if(m_fbSocial.IsLogged)
			{
				// FacebookLoginCallback gets the result and continues to LoginToServer on a logged
				// result.
				m_fbSocial.FacebookUserDataRequest(FacebookLoginCallback);
			}
			
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
			gameObject.SetActive(false);
		}
		
		protected override void InternalInitialDeactivate()
		{
			
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerLoginMC";  
			}
			// Other pages look this page up by the hash of this name, so the default must match
			// the string they hash.
			contentId = contentIdName.GetHashCode();
		}
		
		#region Server login
		
		void OnSessionCreated(MultiplayerResponse<Player> response)
		{
			// The response is not read; its arrival alone starts the sync.
			MultiplayerController.Instance.SyncWithGameServer(OnSyncFinished);			
		}		
		
		void OnSyncFinished()
		{
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]{"PageMultiplayerMenuContent".GetHashCode(), "PageMultiplayerSideBarMC".GetHashCode()});
			
			// Requested with a null callback, so nothing here waits for the picture.
			m_fbSocial.FacebookGetProfilePictureTexture("me", FacebookProfilePictureTypeEnum.DEFAULT, 0u, 0u, null);
		}
		
		public void OnRetryClick()
		{
			LoginToServer();
		}
		
		#endregion
		
		#region Facebook login
		
		public void OnFacebookLoginClick()
		{
			m_fbSocial.Login(FacebookLoginCallback);
		}
		
		void FacebookLoginCallback(SocialNetwork i_network, CallbackResult i_res, object i_info)
		{
			switch(i_res)
			{
			case CallbackResult.Logged:
				// A Logged result while IsLogged is still false does nothing, and result values
				// other than these two are ignored.
				if(m_fbSocial.IsLogged)
				{
					LoginToServer();
				}
				break;
				
			case CallbackResult.NotLogged:
				ConnectionLostPopup();
				break;
			}
		}
		
		void ConnectionLostPopup()
		{
			UIController.Menu.ShowPopup("PopupContentChooseWithIconMenu".GetHashCode(), new PopupMessageChooseWithIconParam()
	    	{
	    		atlasName = "StatNavAtlas_350",
				iconName = "bt_switch_nat",
				message = LanguageLabelManager.Instance().GetText("Multiplayer-ConnectionErrorTitle"),
				labelName = LanguageLabelManager.Instance().GetText("Multiplayer-ConnectionErrorMessage"),
				callBackYes = OnFacebookLoginClick,
				callBackNo = OnExitMultiplayer,
				yesEnabled = true,
				noEnabled = true,
				disableLittleIcon = true
	    	});
		}
	
		void OnExitMultiplayer()
		{
			undoCmd.Execute();
		}
		
		public void LoginToServer()
		{
			MultiplayerController.Instance.CreateSession(m_fbSocial.facebookUserID, m_fbSocial.facebookAccessToken, m_fbSocial.facebookUserName, m_fbSocial.UserPictureUrl, OnSessionCreated);
		}
		
		#endregion
		
		
	}
}
