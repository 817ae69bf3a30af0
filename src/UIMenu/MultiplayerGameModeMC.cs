/*
 * Menu content where the player picks a multiplayer game mode, some of which are sold as in-app
 * products. On initialize, the mode infos are built from the configurator and the UI reports
 * selections to onGameModeSelected. An unlocked mode goes straight to the owner's
 * OnMatchTypeSelected callback; a locked one starts a purchase behind a connecting popup. The
 * store helper is created in InternalInitialDeactivate and used from InternalActivate on, so
 * activation relies on that initial deactivation having run first. After a purchase, the stamp
 * animation ends by recomputing the lock from the player's items.
 */
using FootballManagement;
using UnityEngine;
using System;
using System.Collections.Generic;
using GameProducts;
using Multiplayer;

namespace UIMenu
{
    public class MultiplayerGameModeMC : IMenuContent {

        [SerializeField] private UIGameModes uiGameModes;
        [SerializeField] private MultiplayerGameModeConfigurator gameModeConfigurator;

        private InAppRestoreAndroid inAppRestore;
        private Action<MultiplayerMatchType> onMatchTypeSelected;

        private MultiplayerMatchType selectedGameMode;
        private UIGameModeInfoManager gameModeManager;

        /// <summary>
        /// Maps each store product ID to the game mode it unlocks; ActivateProduct walks its keys.
        /// </summary>
        private Dictionary<string, MultiplayerMatchType> iapProductIds = StaticConf.IAPProductIds.gameModeType;

		#region Public methods

        public Action<MultiplayerMatchType> OnMatchTypeSelected
        {
			set
			{
				onMatchTypeSelected = value;
			}
		}

		#endregion Public methods
	
		#region Private methods

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("MultiplayerGameModeMC");
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("MultiplayerGameModeMC", OnTextureLoadRequestCompleted);
		}

		protected override void InternalInitialize()
		{
            gameModeManager = new UIGameModeInfoManager(gameModeConfigurator);
			uiGameModes.Initialize(gameModeManager, onGameModeSelected);
		}

		protected override void InternalInitialDeactivate()
		{
            inAppRestore = new InAppRestoreAndroid(OnProductPurchase, OnProductFailed);
		}

        public override void Dealloc()
        {
            inAppRestore.OnProductReady -= ActivateProduct;
            inAppRestore = null;
            base.Dealloc();
        }

		protected override void InternalActivate()
		{
			uiGameModes.SetInfo(gameModeManager);
            // ActivateProduct runs when the store helper signals, after Init, that its products
            // are ready.
            inAppRestore.OnProductReady += ActivateProduct;
            inAppRestore.Init();
            gameObject.SetActive(true);
		}

        /// <summary>
        /// For each configured product the store knows, the mode's price is parsed from the store's
        /// price string and its product ID copied, then the lock is refreshed from the player's
        /// items. Products the store does not list are left untouched.
        /// </summary>
        void ActivateProduct()
        {
            foreach (string productId in iapProductIds.Keys)
            {
                bool hasProduct = PurchaseDispatcher.Instance.Products.ContainsProduct(productId);
                if (hasProduct) {
                    Product p = PurchaseDispatcher.Instance.Products[productId];
                    MultiplayerMatchType matchType = iapProductIds[productId];
                    UIGameModeInfo gameMode = gameModeManager.GetInfo(matchType);
                    gameMode.Price = float.Parse(p.Price);
                    gameMode.ProductID = p.ID;
                    UpdateGameModeUI(matchType);
                }
            }
        }
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
			
			// Removes any connecting popup still open.
			UIController.Menu.RemovePopup("PopupContent".GetHashCode());
		}

		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty) { contentIdName = "MultiplayerGameModeMC"; }
			
			contentId = contentIdName.GetHashCode();
		}

		private void onGameModeSelected(MultiplayerMatchType gameModeSelected)
		{
			PlayClick();
            selectedGameMode = gameModeSelected;
            UIGameModeInfo gameOption = gameModeManager.GetInfo(gameModeSelected);
            if (gameOption.IsLock) {
                BuyProduct();
            } else {
                // The owner must have set onMatchTypeSelected before a free mode is chosen.
                onMatchTypeSelected(gameModeSelected);
            }
		}

        void BuyProduct()
        {
            UIController.Menu.ShowPopup(
                        "PopupContent".GetHashCode(),
                         new PopupMessageParam {
                            message = LanguageLabelManager.Instance().GetText("Connecting"),
                            result = LanguageLabelManager.Instance().GetText("Back"),
                            atlasName = "MainMenuBarBGAtlas_0",
                            spriteName = "infinite_solo"
                        } );
            // The popup goes up before the request, so the failure and success callbacks can take
            // it down.
            string productID = gameModeManager.GetInfo(selectedGameMode).ProductID;
            inAppRestore.IAPBuyProduct(productID);
            Debug.Log("Trying to buy " + selectedGameMode + " ProductID " + productID);
        }


        void OnProductFailed()
        {
            UIController.Menu.RemovePopup("PopupContent".GetHashCode());
            Debug.Log("OnProductFailed");
        }

        void OnProductPurchase()
        {
            UIController.Menu.RemovePopup("PopupContent".GetHashCode());
            // The mode is redrawn unlocked only by the stamp content's finish callback, so the UI
            // changes after the animation rather than here.
            StampContent menuContent = UIController.Menu.GetMenuContent<StampContent>("StampContent".GetHashCode());
            menuContent.OnFinished = OnStampAnimationForPurchaseFinished;
            menuContent.SetDescText(LanguageLabelManager.Instance().GetText("StampBoughtKey").ToUpper());
            UIController.Menu.ShowContents("StampContent".GetHashCode());
            Debug.Log("OnProductPurchase");
        }

        void OnStampAnimationForPurchaseFinished() 
        {
            UpdateGameModeUI(selectedGameMode);
        }

        public void OnButtonRestoreAllPressed()
        {
            PlayClick();
            UIController.Menu.ShowPopup(
                        "PopupContentOk".GetHashCode(),
                         new PopupMessageOkParam {
                            message = "TODO: Aggiungi le chiavi sugli store prima."
                        });
            Debug.Log("Start restore transaction");
        }


        /// <summary>
        /// A mode is locked unless the main player's data holds an item keyed by the hash of its
        /// product ID; the whole list is then redrawn.
        /// </summary>
        private void UpdateGameModeUI(MultiplayerMatchType gameMode)
        {
            Debug.Log("UpdateGameModeUI " + gameMode);
            UIGameModeInfo info = gameModeManager.GetInfo(gameMode);
            info.IsLock = !ManagementDataManager.GetInstance().MainPlayer.Data.HasItem(
                info.ProductID.GetHashCode());

            uiGameModes.SetInfo(gameModeManager);
        }
    #endregion Private methods

    }
}
