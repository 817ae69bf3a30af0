/*
 * Runs a shop page that sells upgrade levels for a single staff type, the first entry of
 * staffElemTypeToShow, using moneyGoldConversion as a price table indexed by level.
 * InternalInitialize rescales the money prices and registers the next level with DiscountManager.
 * Its OnDiscount callback stores the discount fractions that every shown and charged price passes
 * through. InternalActivate wires the shop buttons, fills staffGrid once and draws the page, and
 * InternalUpdateUI then shows either the next buyable level or a locked already-bought view.
 * currLevel is the browsed level: a purchase raises the owned level at once, but currLevel only
 * advances when the stamp animation finishes.
 */
using System.Collections.Generic;
using FootballManagement;
using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// InternalInitialize picks a price factor and a level cap for each member of this enum.
    /// </summary>
    public enum StaffType
    {
        PersonalCoach,
        Physiotherapist,
        PersonalTrainer,
        Agent,
        Mentor,
    }

    public class PageStaffContent : ItemShopContent 
    {
    	/// <summary>
    	/// Holds the owned level of each staff type, and IncreaseLevel on it is what commits a
    	/// purchase.
    	/// </summary>
    	[SerializeField] private UIStaffFiller staffGrid;
        /// <summary>
        /// Price table indexed by level: with owned level L the next purchase reads entry L + 1, so
        /// the last entry is the top level. Entry 0 is left unchanged by InternalInitialize.
        /// </summary>
        [SerializeField] private StaffPrice[] moneyGoldConversion;
        /// <summary>
        /// Every entry is added to staffGrid, but only the first one drives levels, prices,
        /// discounts and metrics.
        /// </summary>
        [SerializeField] private StaffType[] staffElemTypeToShow;
        [SerializeField] private ButtonShop containerAlreadyBuy;

    	[SerializeField] private GameObject discountGO;
        [SerializeField] private UILabel labelDiscount;

        /// <summary>
        /// Level being browsed with the arrows, from 0 up to the owned level; it trails the owned
        /// level until OnTimberFinished runs after a purchase.
        /// </summary>
        private int currLevel = 0;
        /// <summary>
        /// Set while the stamp animation plays, so repeated buy presses are ignored until it
        /// finishes.
        /// </summary>
        private bool buyAnimationPlaying = false;
        /// <summary>
        /// Discount fractions, where 0.2 means 20 percent; zero when no discount applies.
        /// </summary>
        private float moneyDiscount;
        private float goldDiscount;

        protected override bool InternalLoadTextureCondition()
        {
            // Texture loading is requested only when the atlas configuration lists at least one
            // atlas.
            if (atlasConf.GetNumAtlas() > 0)
                return true;
            else
                return false;
        }

        protected override void InternalUnLoadTexture() {
            AtlasLoader.UnloadContent("PageStaffContent");
        }

        protected override void InternalLoadTexture() {
            AtlasLoader.LoadContent("PageStaffContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize() {
            // k and defaultSkillMaxLevel feed ProgressiveMoneyPriceByLevel; Mentor gets the
            // highest factor over a 4-level range, and the other types share an 8-level range.
            StaffType staffTypeToShow = staffElemTypeToShow[0];

            float k = 0.0f;
            int defaultSkillMaxLevel = 10;
            switch (staffTypeToShow)
            {
                case StaffType.Agent: k = 9f;
                    defaultSkillMaxLevel = 8; break;
                case StaffType.PersonalCoach: k = 10f;
                    defaultSkillMaxLevel = 8; break;
                case StaffType.PersonalTrainer: k = 6.7f;
                    defaultSkillMaxLevel = 8; break;
                case StaffType.Physiotherapist: k = 3f;
                    defaultSkillMaxLevel = 8; break;
                case StaffType.Mentor: k = 15f;
                    defaultSkillMaxLevel = 4; break;
            }

            // Money prices are recomputed from the level number alone, starting at index 1.
            // Entries whose money price is 0 stay 0, so gold-only levels keep no money price.
            for (int i = 1; i < moneyGoldConversion.Length; i++)
            {
                int cost = i;
                if (moneyGoldConversion[i].numOfMoney > 0)
                {
                    int moneyPrice = PlayerItemsUtils.ProgressiveMoneyPriceByLevel(k, cost, defaultSkillMaxLevel);
                    moneyGoldConversion[i].numOfMoney = moneyPrice;
                }
            }

            //discount management
            int nextLevelDiscount = staffGrid.GetLevelIntStaffType(staffElemTypeToShow[0]) + 1;
            // The entry registered for discount is the one after the owned level. With 10 entries,
            // owned level 3 registers entry 4; owned level 8 gives 9, and since 10 is not below 10
            // nothing is registered, so the top level gets no discount entry. When this condition
            // holds, the ternary below keeps nextLevelDiscount as it is.
            if (staffElemTypeToShow.Length > 0 && nextLevelDiscount + 1 < moneyGoldConversion.Length)
            {
                List<DiscountManager.ItemInfo> items = new List<DiscountManager.ItemInfo>();
                nextLevelDiscount = nextLevelDiscount + 1 < moneyGoldConversion.Length ? nextLevelDiscount : nextLevelDiscount - 1;
                StaffPrice staffPrice = moneyGoldConversion[nextLevelDiscount];
                items.Add(new DiscountManager.ItemInfo(contentIdName, contentIdName, staffPrice.numOfMoney, staffPrice.numOfGold));
                DiscountManager.GetInstance().AddItems(contentIdName, items);
                SubscribeToDiscount(DiscountManager.GetInstance());
            }

            // Browsing starts at the owned level.
            currLevel = staffGrid.GetLevelIntStaffType(staffElemTypeToShow[0]);

        }

        protected override void OnDiscount(DiscountManager discount)
        {
            // The fractions are stored before the category check, but a non-matching category then
            // zeros them through RemoveDiscount.
            string itemCategoryID = discount.discountInfo.itemCategoryID;
            moneyDiscount = discount.discountInfo.moneyDiscount;
            goldDiscount = discount.discountInfo.goldDiscount;

            if (itemCategoryID == contentIdName)
            {
                SetDiscount(moneyDiscount, goldDiscount);
                ShowDiscount();
            }
            else { RemoveDiscount(); }
        }

        public bool CheckDiscountAvailability()
        {
            // Reads the stored fractions, which RemoveDiscount zeros after a money purchase or a
            // non-matching discount.
            return moneyDiscount > 0 || goldDiscount > 0;
        }

        protected int GetMoneyPriceWithDiscount(int moneyPrice)
        {
            float fMoneyPrice = moneyPrice;
            // The cast truncates toward zero: 999 with a 0.15 discount gives 849.15, which is
            // charged and shown as 849.
            float discountedPrice = fMoneyPrice * (1f - moneyDiscount);
            return (int)discountedPrice;
        }

        protected int GetGoldPriceWithDiscount(int goldPrice)
        {
            float fGoldPrice = goldPrice;
            float discountedPrice = fGoldPrice * (1f - goldDiscount);
            return (int)discountedPrice;
        }
        
        protected override void OnBuyWithMoneyCallback() {
            if (buyAnimationPlaying)
                return;

            // Price of the level after the owned one. The owned level must be below the last index
            // here, which InternalUpdateUI keeps by hiding the buy buttons once the top level is
            // owned.
            StaffPrice staffPrice = moneyGoldConversion[staffGrid.GetLevelIntStaffType(staffElemTypeToShow[0]) + 1];

            //prima di far partire l'animazione controllare se ha i soldi
            if (staffPrice.CanUnlock())
            {
                int priceWithDiscount = GetMoneyPriceWithDiscount(staffPrice.numOfMoney);

                if (GameLogic.GameInfo.HasMoney(priceWithDiscount))
                {
                    // Clearing the discount before committing means the reduced price applies to
                    // this one money purchase only.
                    RemoveDiscount();
                    staffGrid.IncreaseLevel(staffElemTypeToShow[0]);
                    GameLogic.GameInfo.RemoveMoney(priceWithDiscount);
                    // currLevel still holds the level from before the purchase, so currLevel + 1
                    // is the newly owned level; the text is passed to LanguageLabelManager as a
                    // lookup key.
                    shopContent.labelLevelItem.text = LanguageLabelManager.Instance().GetText("Level " + (currLevel+1));
                    //stamp
                    StampAnimation();
                }
                else
                {
					// With too little money, Yes opens the shop and No closes the popup with
					// nothing bought.
					UIController.Menu.ShowPopup ("PopupContentChooseMenu".GetHashCode(), new PopupMessageChooseParam {
						message = LanguageLabelManager.Instance ().GetText ("NoEnoughtMoney") + " " + LanguageLabelManager.Instance ().GetText ("goToShop"),
						callBackYes = OpenShop,
						callBackNo = () => { return; },
						yesEnabled = true, noEnabled = true
					});
                }
            }
        }

        protected override void OnBuyWithGoldCallback() {
            if (buyAnimationPlaying)
                return;

            StaffPrice staffPrice = moneyGoldConversion[staffGrid.GetLevelIntStaffType(staffElemTypeToShow[0]) + 1];
            //prima di far partire l'animazione controllare se ha l'oro
            if (staffPrice.CanUnlock())
            {
                int priceWithDiscount = GetGoldPriceWithDiscount(staffPrice.numOfGold);

                if (GameLogic.GameInfo.HasGold(priceWithDiscount))
                {
                    // Unlike the money path, the discount is not cleared here, so it stays in
                    // effect for later gold purchases.
                    staffGrid.IncreaseLevel(staffElemTypeToShow[0]);
                    GameLogic.GameInfo.RemoveGolds(priceWithDiscount);
                    shopContent.labelLevelItem.text = LanguageLabelManager.Instance().GetText("Level " + (currLevel + 1));
                    //stamp
                    StampAnimation();
                }
                else
                {
					UIController.Menu.ShowPopup ("PopupContentChooseMenu".GetHashCode(), new PopupMessageChooseParam {
						message = LanguageLabelManager.Instance ().GetText ("NoEnoughtMoney") + " " + LanguageLabelManager.Instance ().GetText ("goToShop"),
						callBackYes = OpenShop,
						callBackNo = () => { return; },
						yesEnabled = true, noEnabled = true
					});
                }
            }
        }

        void ShowDiscount()
        {
            discountGO.SetActive(true);
        }

        void SetDiscount(float money, float gold)
        {
            // The label shows the money discount when there is one, else the gold one: 0.25
            // becomes 25%, and 0.333 truncates to 33%.
            float finalDiscount = money > 0 ? money : gold;

            int intDiscount = (int)(finalDiscount * 100);
            labelDiscount.text = intDiscount.ToString() + "%";
        }

        void RemoveDiscount()
        {
            // Zeroing the fractions makes the price helpers return full prices again.
            moneyDiscount = goldDiscount = 0;
            discountGO.SetActive(false);
        }

		protected override void InternalActivate() {
			// The shared shopContent callbacks are rebound on each activation so its buttons act
			// on this page.
			shopContent.onButtonBuyWithGoldPressed = OnBuyWithGoldCallback;
			shopContent.onButtonBuyWithMoneyPressed = OnBuyWithMoneyCallback;
			shopContent.onButtonNextPressed = OnNext;
			shopContent.onButtonPreviousPressed = OnPrevious;
			shopContent.buttonNext.alpha = 0.3f;
			shopContent.buttonPreviouse.alpha = 0.3f;
            
            if (CheckDiscountAvailability())
                ShowDiscount();
            else
                RemoveDiscount();
			

			//chiamare staffgridaddstaffelem
			if (staffGrid.Count <= 0)
			{
				// staffGrid is filled only on the first activation, while it has no elements yet.
				staffGrid.Init ();

				for (int i = 0; i < staffElemTypeToShow.Length; i++)
					staffGrid.AddStaffElem (staffElemTypeToShow[i], null, shopContent.labelCurrentItem, shopContent.labelItemValue, shopContent.labelLevelItem);

			}

			// The field keeps the unclamped owned level; only the local copy below is adjusted.
			int currLevel = staffGrid.GetLevelIntStaffType(staffElemTypeToShow[0]);
            this.currLevel = currLevel;
			// Clamping keeps currLevel + 1 a valid index: with 10 entries, owned level 9 reads
			// entry 9 (the top level), and owned level 4 reads entry 5.
			currLevel = currLevel + 1 < moneyGoldConversion.Length ? currLevel : currLevel - 1;
			
			StaffPrice price = moneyGoldConversion[currLevel + 1];
			
			//set price
			shopContent.buttonBuyMoney.SetLabelText(GetMoneyPriceWithDiscount(price.numOfMoney).ToStringMKVal());
            shopContent.salesTicket.SetOldPrice(price.numOfMoney.ToStringMKVal());
            // The struck-out old price shows only when the discount actually changes the money
            // price.
            shopContent.salesTicket.SetActive(price.numOfMoney != GetMoneyPriceWithDiscount(price.numOfMoney));
            shopContent.buttonBuyGold.SetLabelText(GetGoldPriceWithDiscount(price.numOfGold).ToStringMKVal());
			
			staffGrid.UpdateAllElem (shopContent.labelItemValue, shopContent.labelLevelItem, price, shopContent.labelCurrentItem, this.currLevel, moneyGoldConversion.Length);
			
			UpdateButtonArrow ();
			
			//stamp
			StampContent stampContent = UIController.Menu.GetMenuContent<StampContent>("StampContent".GetHashCode());
		 	// Prepares the shared stamp that is shown after a purchase.
		 	stampContent.SetColor(StaticConf.Game.UIColorPreset.stampGoldColor);
		 	stampContent.SetDescText(LanguageLabelManager.Instance().GetText("StampBoughtKey").ToUpper());

            gameObject.SetActive(true);
            // Runs last so the buy buttons and the level label match the final browsing state.
            InternalUpdateUI();
		}

		protected override void OnNext() {
			PlayClick ();
			// Forward browsing stops at the owned level, since InternalUnlockCondition requires
			// currLevel to be below it.
			if (InternalUnlockCondition ())
			{
				currLevel++;
				InternalUpdateUI ();
				UpdateButtonArrow();
                // At the last table index the label shows MAX instead of a level number.
                shopContent.labelLevelItem.text = currLevel < moneyGoldConversion.Length - 1 ? LanguageLabelManager.Instance().GetText("Level " + (currLevel + 1)) : "MAX";
            }
		}

		protected override void OnPrevious()
        {
			PlayClick ();
			if (currLevel > 0)
			{
				currLevel--;
				InternalUpdateUI ();
				UpdateButtonArrow();
                shopContent.labelLevelItem.text = currLevel < moneyGoldConversion.Length - 1 ? LanguageLabelManager.Instance().GetText("Level " + (currLevel + 1)) : "MAX";
            }
        }

        protected override void InternalDeactivate() {
            // InternalUpdateUI shows this container again whenever the locked view is drawn.
            containerAlreadyBuy.gameObject.SetActive(false);
            base.InternalDeactivate();
        }

        protected override void RegisterMenuContentId() {

            // An empty name falls back to the page name before hashing.
            if (contentIdName == string.Empty)
                contentIdName = "PageStaffContent";

            //->provvisorio contentId will use hashing function
            contentId = contentIdName.GetHashCode();
        }

		protected override void InternalUpdateUI() {
			shopContent.labelItemValue.alpha = 1.0f;
			shopContent.labelItemDesc.alpha = 0.0f;

			int levelStaff = staffGrid.GetLevelIntStaffType(staffElemTypeToShow[0]);

			UpdateButtonArrow();

            // The buyable view appears only while browsing the owned level and a next entry
            // exists. Browsing an earlier level, or owning the top entry, falls to the locked view
            // below, which shows the price of the browsed level.
            if (currLevel == levelStaff  && levelStaff + 1 < moneyGoldConversion.Length)
            {
                levelStaff++;

                ShowNextLevel(levelStaff);

                StaffPrice price = moneyGoldConversion[levelStaff];
                                              
                shopContent.labelLevelItem.text = LanguageLabelManager.Instance().GetText("Level " + (currLevel + 1));
                
                staffGrid.UpdateAllElem(shopContent.labelItemValue, shopContent.labelLevelItem, price, shopContent.labelCurrentItem, currLevel, moneyGoldConversion.Length);
            }
            else
            {
                shopContent.buttonBuyGold.gameObject.SetActive(false);
                shopContent.buttonBuyMoney.gameObject.SetActive(false);
                shopContent.labelOr.gameObject.SetActive(false);

                containerAlreadyBuy.gameObject.SetActive(true);
                containerAlreadyBuy.LockButton();

                StaffPrice price = moneyGoldConversion[currLevel];

                staffGrid.UpdateAllElem(shopContent.labelItemValue, shopContent.labelLevelItem, price, shopContent.labelCurrentItem, currLevel, moneyGoldConversion.Length);

            }

            shopContent.statistic.gameObject.SetActive(false);
		}

        void ShowNextLevel(int lv)
        {
            if (lv < moneyGoldConversion.Length)
            {
                StaffPrice price = moneyGoldConversion[lv];
                UpdateButtonArrow();

                //set price
                shopContent.buttonBuyMoney.SetLabelText(GetMoneyPriceWithDiscount(price.numOfMoney).ToStringMKVal());
                shopContent.buttonBuyGold.SetLabelText(GetGoldPriceWithDiscount(price.numOfGold).ToStringMKVal());
                shopContent.salesTicket.SetOldPrice(price.numOfMoney.ToStringMKVal());
                shopContent.salesTicket.SetActive(price.numOfMoney != GetMoneyPriceWithDiscount(price.numOfMoney));
                
                // The payment type narrows which buttons should show, but the last two lines set
                // both buttons from the amounts alone, so these flags end up deciding only
                // labelOr.
                var showMoneyButton = price.numOfMoney > 0 && price.paymentType != StaffPrice.StaffPaymentType.Gold;

                var showGoldButton = price.numOfGold > 0 && price.paymentType != StaffPrice.StaffPaymentType.Money;

                // Èevidente che bisogna mettere a vista le monete
                shopContent.AdjustSpriteOnLabel(shopContent.buttonBuyMoney.GetLabel() , shopContent.spriteMoney);
                shopContent.buttonBuyMoney.gameObject.SetActive(showMoneyButton);

                shopContent.AdjustSpriteOnLabel(shopContent.buttonBuyGold.GetLabel(), shopContent.spriteGold);
                shopContent.buttonBuyGold.gameObject.SetActive(showGoldButton);
                
                shopContent.labelOr.gameObject.SetActive(showMoneyButton && showGoldButton);
                containerAlreadyBuy.gameObject.SetActive(false);

                shopContent.buttonBuyGold.gameObject.SetActive(price.numOfGold > 0);
                shopContent.buttonBuyMoney.gameObject.SetActive(price.numOfMoney > 0);
            }
        }

		protected override void InternalUpdateAfterBuy() {
			// Brings the browsed level up to the owned level that the purchase raised.
			currLevel++;

            StaffType currSe = staffElemTypeToShow[0];

            // For example, an Agent reaching level 4 posts Agent_4 with level 4.
            MetricsEvents.PostPurchaseItem(currSe.ToString() + "_" + currLevel, currSe.ToString(), currLevel);
            InternalUpdateUI();
		}

		private void UpdateButtonArrow() {
			shopContent.buttonPreviouse.enabled = HasPrev ();
			shopContent.buttonNext.enabled = HasNext ();
			// Next is bright only when a further entry exists and the browsed level is below the
			// owned one.
			shopContent.buttonNext.alpha = InternalUnlockCondition () && HasNext () ? 1.0f : 0.3f;
			shopContent.buttonPreviouse.alpha = currLevel == 0 ? 0.3f : 1.0f;
		}

		private bool HasPrev() {
			return currLevel > 0 ? true : false;

		}
		private bool HasNext() {
			return currLevel + 1 < moneyGoldConversion.Length ? true : false;
		}

		private bool InternalUnlockCondition ( ) {
			int levelStaff = staffGrid.GetLevelIntStaffType(staffElemTypeToShow[0]);
			return currLevel < levelStaff ? true : false;
		}

		protected override void InternalReset() {
		}
		
		//-------------------------------------------------------------------------------------------------
		private void StampAnimation() {

			// Blocks both buy callbacks until OnTimberFinished clears the flag.
			buyAnimationPlaying = true;

			StampContent stampContent = UIController.Menu.GetMenuContent<StampContent>("StampContent".GetHashCode());
			// Completion of the stamp drives the refresh that follows a purchase.
			stampContent.onFinished = OnTimberFinished;
			UIController.Menu.ShowContents(new int[]{"StampContent".GetHashCode()});
		}

		private void OnTimberFinished() {
			buyAnimationPlaying = false;
			InternalUpdateAfterBuy ();
		}

		public override void Dealloc() {
			// Drops the reference to the shared shop content before the base cleanup runs.
			shopContent = null;
			base.Dealloc ();
		}
    }
}
