using System;

namespace UIMenu
{
    /// <summary>
    /// Message popup ("PopupContent"): a message, a result line and a sprite from an atlas.
    /// </summary>
    public class PopupMessageParam
    {
        public string message;
        public string result;
        public string atlasName;
        public string spriteName;
    }

    /// <summary>
    /// Message popup with one OK button ("PopupContentOk").
    /// </summary>
    public class PopupMessageOkParam
    {
        public string message;
    }

    /// <summary>
    /// Choice popups: a message, an icon with its label, and the yes/no buttons that are enabled;
    /// each button runs its callback (if any) after the popup is removed. yesLabel replaces the
    /// yes button's text.
    /// </summary>
    public class PopupMessageChooseParam
    {
        public string message;
        public string atlasName;
        public string iconName;
        public string labelName;
        public string yesLabel;
        public Action callBackYes;
        public Action callBackNo;
        public bool yesEnabled;
        public bool noEnabled;
    }

    public class PopupMessageChooseWithIconParam : PopupMessageChooseParam
    {
        public bool disableLittleIcon;
    }
}
