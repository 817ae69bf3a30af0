using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// The shared back button: runs the ExitCommand the shown page set, or goes back one undo step
    /// when none is set.
    /// </summary>
    public class StatBarBackButtonMenuContent : IMenuContent
    {
        [SerializeField] UIButton backButton;

        GameCommand exitCommand;

        public GameCommand ExitCommand
        {
            set
            {
                exitCommand = value;
            }
        }

        protected override void InternalInitialize()
        {
            EventDelegate.Add(backButton.onClick, OnBackPressed);
            backButton.gameObject.AddComponent<UILabel>().text = LanguageLabelManager.Instance().GetText("Back");
        }

        public void OnBackPressed()
        {
            PlayClick();
            if (exitCommand != null)
            {
                exitCommand.Execute();
            }
            else
            {
                UIController.Menu.UndoContents();
            }
        }
    }
}
