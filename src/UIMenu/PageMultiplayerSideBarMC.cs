/*
 * Hosts the sidebar widget that the multiplayer pages share. They reach it through
 * MultiplayerSidebar to toggle its button, set its text and swap its press callback. The page
 * itself only shows or hides its GameObject and opens the leaderboard page on request.
 */
using UnityEngine;

namespace UIMenu
{
	public class PageMultiplayerSideBarMC : IMenuContent
	{
		[SerializeField] UISidebarMultiplayer multiplayerSidebar;
		
		/// <summary>
		/// Read-only; the widget is assigned only through the serialized field.
		/// </summary>
		public UISidebarMultiplayer MultiplayerSidebar
		{
			get{return multiplayerSidebar;}
		}
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PageMultiplayerSideBarMC");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PageMultiplayerSideBarMC", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize()
		{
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
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		protected override void InternalInitialDeactivate()
		{
			
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "PageMultiplayerSideBarMC";  
			}
			contentId = contentIdName.GetHashCode();
		}
		
		public void OnLeaderboardButtonPressed()
		{
			// Replaces the visible contents with the leaderboard page alone.
			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]{"MultiplayerLeaderboardMC".GetHashCode()});
		}
		
	}//end of class PageMultiplayerSideBarMC
}
