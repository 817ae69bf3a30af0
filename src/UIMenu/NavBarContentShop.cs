/*
 * Shop navigation bar that marks pages holding new items and keeps the listener's notification
 * flags current. On activation and on each listener event, pending item ids are resolved to pages
 * first: matches get a per-page flag, then the pending list is cleared. With nothing pending,
 * markers go on pages whose flag is already set. On deactivation the home bar's shop flag is
 * cleared once no shop notifications remain, and the interaction overrides lock and unlock the
 * navigation bar.
 */
using UnityEngine;

using GameLogic;
namespace UIMenu
{
    public class NavBarContentShop : NavBarContent
    {
        protected override void InternalUnLoadTexture()
        {
            // The atlas key is the configured contentIdName, which RegisterMenuContentId defaults
            // to NavBarContentShop when it is empty.
            AtlasLoader.UnloadContent(contentIdName);
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent(contentIdName, OnTextureLoadRequestCompleted);
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "NavBarContentShop";
            }
            contentId = contentIdName.GetHashCode();
        }

        protected override void InternalNavBarActivate()
        {
            // Pending item ids take priority; once FindForNotificationFromItemId clears them,
            // later calls take the flag-based path.
            if (NotificationBarEventsListener.itemShopNotification.Count > 0)
            {
                FindForNotificationFromItemId();
            }
            else
            {

                FindForNotification();
            }
            RegisterEvents();
        }

        protected override void InternalNavBarDeactivate()
        {
            UnRegisterEvents();
            if (!NotificationBarEventsListener.HasNotificationInShop())
            {

                // Turns off the shop entry on the home bar, keyed by the hash code of
                // ShoesShopMenuContent.
                NotificationBarEventsListener.notificationBarHome["ShoesShopMenuContent".GetHashCode(
                    )] = false;
            }
        }


        private void FindForNotificationFromItemId()
        {
            PagePreview[] pages = navBar.GetPages();
            if (pages != null)
            {
                for (int idx = 0; idx < pages.Length; idx++)
                {
                    int menuHash = pages[idx].menuContentID.GetHashCode();
                    // Each page's content id hash finds its ItemShopContent; a result other than
                    // -1 means that page holds one of the pending items.
                    ItemShopContent content = UIController.Menu.GetMenuContent<ItemShopContent>(menuHash);
                    int foundItemId = content.GetContentIdFromItemId(NotificationBarEventsListener.itemShopNotification);
                    if (foundItemId != -1)
                    {
                        NotificationBarEventsListener.notificationBarShop[menuHash] = true;
                        pages[idx].ShowNotification();
                    }
                }
            }
            // Cleared even when no page matched, so each pending id is resolved once; matching
            // pages keep their flag for FindForNotification.
            NotificationBarEventsListener.itemShopNotification.Clear();
        }

        private void FindForNotification()
        {
            PagePreview[] pages = navBar.GetPages();
            if (pages != null)
            {
                for (int idx = 0; idx < pages.Length; idx++)
                {
                    int menuHash = pages[idx].menuContentID.GetHashCode();
                    // ContainsKey is checked first, so pages that were never flagged are skipped
                    // instead of throwing.
                    if (NotificationBarEventsListener.notificationBarShop.ContainsKey(menuHash) && NotificationBarEventsListener.notificationBarShop[menuHash])
                    {
                        pages[idx].ShowNotification();
                    }
                }
            }
        }

        private void HandleGameLogicNavBarNotificationHarvestOnEventReceived(int obj)
        {
            if (NotificationBarEventsListener.itemShopNotification.Count > 0)
            {
                FindForNotificationFromItemId();
            }
            else
            {
                FindForNotification();
            }
        }

        private void UnRegisterEvents()
        {
            NotificationBarEventsListener.OnEventReceived -=
                HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        private void RegisterEvents()
        {
            NotificationBarEventsListener.OnEventReceived +=
                HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        public override void ActivateInteractions()
        {
            UnlockNavigationBar();
        }
        
        public override void DeactivateInteractions()
        {
            LockNavigationBar();
        }

        public override void Dealloc()
        {
            UnRegisterEvents();
            base.Dealloc();
        }
    }
}
