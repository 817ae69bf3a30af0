/*
 * In-game button content that opens the inventory closet in the shop. OpenInventoryCloset plays a
 * click, sets the shop nav bar's starting page to the closet, then shows the in-game shop
 * inventory configuration while pushing an undo entry and hiding other content. The lifecycle
 * overrides mostly defer to the base class, and deactivation, including the initial one, switches
 * the GameObject off.
 */
using UnityEngine;

namespace UIMenu
{
	public class UIInventoryButtonInGameContent : IMenuContent
	{

		#region InternalAPI
		protected override void InternalInitialize()
		{			
			base.InternalInitialize();
			LifeEvents.EventTutorialCommentary tutorialEvent = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;
			if(tutorialEvent != null)
			{
			}
		}
							
		protected override void InternalActivate()
		{		
			base.InternalActivate();
		}
		
		protected override void InternalDeactivate()
		{
			HideUI();
			gameObject.SetActive(false);
		}
		
		protected override void InternalInitialDeactivate()
		{
			// The initial deactivation takes the same path as a normal one, so the object starts
			// inactive.
			InternalDeactivate();
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "UIInventoryButtonInGameContent";
			}
			contentId = contentIdName.GetHashCode();
		}
		#endregion
		
		#region GameLogic
		public void ShowUI()
		{
		}
		
		public void HideUI()			
		{
		}
		#endregion
		
		public override void Dealloc()
		{
			base.Dealloc();	
		}
		
		public void OpenInventoryCloset()
		{
			GameFXManager.Instance.PlayButtonClick();
			// The nav bar is looked up by the hash of its name, the same scheme
			// RegisterMenuContentId uses for ids.
			NavBarContentShop navbar = UIController.Menu.GetMenuContent<NavBarContentShop>("NavBarContentShop".GetHashCode());
			// The page is set before the menu configuration is shown, so the nav bar opens on the
			// closet page.
			navbar.SetInitialPageToShowWithContentId("PageUIInventoryClosetContent");

			UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfInGameShopInventoryItems);
		}
		
	}
}
