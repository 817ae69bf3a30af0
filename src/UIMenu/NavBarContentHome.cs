/*
 * Home navigation bar that shows a notification marker on a page when the notification listener
 * reports one. The handler is attached when the bar activates and removed on deactivation and on
 * Dealloc, so only an active home bar reacts to events.
 */
namespace UIMenu
{    
    public class NavBarContentHome : NavBarContent
    {
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("NavBarContentHome");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("NavBarContentHome", OnTextureLoadRequestCompleted);
        }

        protected override void InternalNavBarActivate()
        {
            RegisterEvents();
        }

        protected override void InternalNavBarDeactivate()
        {
            UnRegisterEvents();
        }

        private void HandleGameLogicNavBarNotificationHarvestOnEventReceived(int obj)
        {
            // The event argument is passed straight to navBar.GetPage as the page key; a null
            // result is ignored.
            PagePreview foundPage = navBar.GetPage(obj);

            if (foundPage != null)
            {
                foundPage.ShowNotification();
            }
        }

        private void UnRegisterEvents()
        {
            GameLogic.NotificationBarEventsListener.OnEventReceived -=
                HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        private void RegisterEvents()
        {
            GameLogic.NotificationBarEventsListener.OnEventReceived +=
                HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "NavBarContentHome";
            }
            contentId = contentIdName.GetHashCode();
        }

        public override void Dealloc()
        {
            UnRegisterEvents();
            base.Dealloc();
        }
    }
}
