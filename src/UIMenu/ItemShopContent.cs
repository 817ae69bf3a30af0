using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// Base of the shop pages: the shared shop widgets (shopContent), the buy and browse hooks the
    /// pages fill in, the way to the money shop, and the discount offers, which reach a page that
    /// subscribed through OnDiscount.
    /// </summary>
    public abstract class ItemShopContent : IMenuContent, IObserver<DiscountManager>
    {
        [SerializeField] protected UIShopContent shopContent;
        [SerializeField] protected AtlasConf atlasConf = new AtlasConf();

        IDisposable discountSubscription;

        protected virtual void OnBuyWithMoneyCallback() { }
        protected virtual void OnBuyWithGoldCallback() { }
        protected virtual void OnNext() { }
        protected virtual void OnPrevious() { }
        protected virtual void InternalUpdateUI() { }
        protected virtual void InternalUpdateAfterBuy() { }
        protected virtual void InternalReset() { }
        protected virtual void OnDiscount(DiscountManager discount) { }

        protected override void InternalDeactivate()
        {
            InternalReset();
            gameObject.SetActive(false);
        }

        protected void SubscribeToDiscount(DiscountManager discount)
        {
            if (discountSubscription == null) discountSubscription = discount.Subscribe(this);
        }

        #region IObserver<DiscountManager>
        public void OnNext(DiscountManager discount)
        {
            OnDiscount(discount);
        }

        public void OnError(Exception error) { }

        public void OnCompleted() { }
        #endregion

        /// <summary>
        /// The money shop, with an undo step back to this page.
        /// </summary>
        protected void OpenShop()
        {
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
            GameFXManager.Instance.Play("moneyShop");
        }

        /// <summary>
        /// This page's id when one of the pending item ids is an item of this page (its content id
        /// name), otherwise -1.
        /// </summary>
        public int GetContentIdFromItemId(List<string> itemIds)
        {
            return itemIds.Contains(contentIdName) ? contentId : -1;
        }

        public override void Dealloc()
        {
            if (discountSubscription != null) discountSubscription.Dispose();
            discountSubscription = null;
            base.Dealloc();
        }
    }

    /// <summary>
    /// The atlases a content loads with it (none: it needs no texture load).
    /// </summary>
    [Serializable]
    public class AtlasConf
    {
        public string[] atlasNames = new string[0];

        public int GetNumAtlas()
        {
            return atlasNames.Length;
        }
    }
}
