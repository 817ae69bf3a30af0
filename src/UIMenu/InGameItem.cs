using System;
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
    /// <summary>
    /// Base of the in-game item contents (drink, medikit): a consumable button (elems) whose press
    /// offers the item in a popup. Yes uses an owned one, or buys one with money first; no discards.
    /// OnDrinkPressed tells the energy bars that a drink was used.
    /// </summary>
    public abstract class InGameItem : IMenuContent
    {
        public static event Action OnDrinkPressed;

        [SerializeField] protected UIConsumableWithCountGrid elems;

        ConsumableData selected;

        protected abstract void InternalInit();
        protected virtual void InternalActionBeforOpenPopUp() { }
        protected virtual void InternalOnDiscardCallback() { }
        protected virtual void InternalOnBuy() { }
        protected virtual void InternalUseElem() { }

        protected override void InternalInitialize()
        {
            InternalInit();
        }

        protected override void InternalActivate()
        {
            base.InternalActivate();
            elems.UpdateAllCount();
            EnableUI();
        }

        protected void EnableUI()
        {
            elems.gameObject.SetActive(true);
        }

        protected void DisableUI()
        {
            elems.gameObject.SetActive(false);
        }

        /// <summary>
        /// The elems' press: the popup offers to use the item, or to buy one when none is owned.
        /// </summary>
        protected void OnElemPressed(ConsumableData data)
        {
            PlayClick();
            selected = data;
            InternalActionBeforOpenPopUp();
            string message = OwnedCount(data) > 0 ? LanguageLabelManager.Instance().GetText("InGameItemUse")
                : LanguageLabelManager.Instance().GetText("InGameItemBuy") + " " + data.MoneyPrice.ToStringMKVal();
            UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(), new PopupMessageChooseParam
            {
                message = message,
                yesEnabled = true,
                noEnabled = true,
                callBackYes = OnUseConfirmed,
                callBackNo = InternalOnDiscardCallback
            });
        }

        /// <summary>
        /// Nothing is bought or spent when the item can't act now (full energy, no injury).
        /// </summary>
        void OnUseConfirmed()
        {
            bool drink = selected.Type == ConsumableType.Drink;
            if (drink ? GameLogic.GameInfo.CanAddEnergy() : GameLogic.GameInfo.CanUseMedikit())
            {
                if (OwnedCount(selected) == 0)
                {
                    if (!GameLogic.GameInfo.HasMoney(selected.MoneyPrice))
                    {
                        UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(), new PopupMessageOkParam { message = LanguageLabelManager.Instance().GetText("NoEnoughtMoney") });
                        InternalOnDiscardCallback();
                        return;
                    }
                    GameFXManager.Instance.Play("moneySpend");
                    GameLogic.GameInfo.RemoveMoney(selected.MoneyPrice);
                    GameLogic.GameInfo.AddConsumable(selected, 1);
                    InternalOnBuy();
                }
                if (GameLogic.GameInfo.UseConsumable(selected.ID.GetHashCode()))
                {
                    elems.UpdateCount(selected.ID);
                    InternalUseElem();
                    if (drink && OnDrinkPressed != null) OnDrinkPressed();
                }
            }
            // The popup is gone either way.
            InternalOnDiscardCallback();
        }

        static int OwnedCount(ConsumableData data)
        {
            int count;
            ManagementDataManager.GetInstance().MainPlayer.Data.consumables.TryGetValue(data.ID, out count);
            return count;
        }
    }
}
