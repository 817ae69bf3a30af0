/*
 * Sends the finished match's results on activation, then returns to the match list with its
 * sidebar.
 */
using UnityEngine;
using Multiplayer;

namespace UIMenu
{
	public class PageMultiplayerWaitSendResultsContent : IMenuContent
	{
		protected override void InternalInitialize()
		{
			
		}
		
		protected override void InternalStart()
		{			
		}
		
		public override void Dealloc()
		{
			base.Dealloc();
		}
		
		protected override void InternalActivate()
		{
			// serverCompliant matches use SendMatchResults and the others use
			// SendOfflineMatchResults; both end in OnFinished, and the page stays visible until
			// then.
			if(MultiplayerController.Instance.CurrentMatchInfo.Match.serverCompliant)
			{
				MultiplayerController.Instance.SendMatchResults(OnFinished);
			}
			else
			{
				MultiplayerController.Instance.SendOfflineMatchResults(OnFinished);
			}
			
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
				contentIdName = "PageMultiplayerWaitSendResultsContent";  
			}
			// contentId is the hash of the name, the value other pages pass to find or show this
			// page.
			contentId = contentIdName.GetHashCode();
		}
		
		void OnFinished()
		{
			UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, new int[]{"PageMultiplayerMenuContent".GetHashCode(), "PageMultiplayerSideBarMC".GetHashCode()});
		}
	}
}
