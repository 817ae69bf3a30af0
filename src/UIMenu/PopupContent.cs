using System;
using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// Popup shown through UIController.Menu.ShowPopup(id, param): SetParam fills it before it is
    /// shown. This one is the plain message popup (PopupMessageParam).
    /// </summary>
    public class PopupContent : IMenuContent
    {
        [SerializeField] protected UILabel messageLabel;
        [SerializeField] protected UILabel infoLabel;
        [SerializeField] protected UISprite icon;

        public virtual void SetParam(object param)
        {
            PopupMessageParam p = (PopupMessageParam)param;
            Fill(p.message, p.result, p.spriteName);
        }

        protected void Fill(string message, string info, string spriteName)
        {
            messageLabel.text = message;
            infoLabel.text = info;
            icon.spriteName = spriteName;
            icon.gameObject.SetActive(spriteName != null);
        }

        /// <summary>
        /// A button of the popup: a label on the button object, pressing runs the method.
        /// </summary>
        protected UILabel WireButton(UIButton button, EventDelegate.Callback onPressed)
        {
            EventDelegate.Add(button.onClick, onPressed);
            return button.gameObject.AddComponent<UILabel>();
        }

        /// <summary>
        /// Removes the popup first, so a callback may show it again.
        /// </summary>
        protected void Close(Action callBack)
        {
            PlayClick();
            UIController.Menu.RemovePopup(contentId);
            if (callBack != null) callBack();
        }
    }

    /// <summary>
    /// Message popup with an OK button that closes it (PopupMessageOkParam).
    /// </summary>
    public class PopupContentOk : PopupContent
    {
        [SerializeField] UIButton okButton;

        protected override void InternalInitialize()
        {
            WireButton(okButton, OnOkPressed).text = LanguageLabelManager.Instance().GetText("OkMessage");
        }

        public override void SetParam(object param)
        {
            Fill(((PopupMessageOkParam)param).message, null, null);
        }

        public void OnOkPressed()
        {
            Close(null);
        }
    }

    /// <summary>
    /// Yes/no popup (PopupMessageChooseParam): only the enabled buttons show.
    /// </summary>
    public class PopupContentChooseMenu : PopupContent
    {
        [SerializeField] UIButton yesButton;
        [SerializeField] UIButton noButton;

        UILabel yesLabel;
        Action callBackYes;
        Action callBackNo;

        protected override void InternalInitialize()
        {
            yesLabel = WireButton(yesButton, OnYesPressed);
            WireButton(noButton, OnNoPressed).text = LanguageLabelManager.Instance().GetText("No");
        }

        public override void SetParam(object param)
        {
            PopupMessageChooseParam p = (PopupMessageChooseParam)param;
            Fill(p.message, p.labelName, p.iconName);
            yesLabel.text = p.yesLabel ?? LanguageLabelManager.Instance().GetText("Yes");
            yesButton.gameObject.SetActive(p.yesEnabled);
            noButton.gameObject.SetActive(p.noEnabled);
            callBackYes = p.callBackYes;
            callBackNo = p.callBackNo;
        }

        public void OnYesPressed()
        {
            Close(callBackYes);
        }

        public void OnNoPressed()
        {
            Close(callBackNo);
        }
    }

    /// <summary>
    /// Yes/no popup with a big icon; disableLittleIcon hides the small one.
    /// </summary>
    public class PopupContentChooseWithIconMenu : PopupContentChooseMenu
    {
        [SerializeField] UISprite littleIcon;

        public override void SetParam(object param)
        {
            base.SetParam(param);
            PopupMessageChooseWithIconParam p = param as PopupMessageChooseWithIconParam;
            littleIcon.gameObject.SetActive(p == null || !p.disableLittleIcon);
        }
    }

    /// <summary>
    /// Yes/no popup where the icon is a character and the label its name.
    /// </summary>
    public class PopupContentChooseWithCharaMenu : PopupContentChooseMenu
    {
    }
}
