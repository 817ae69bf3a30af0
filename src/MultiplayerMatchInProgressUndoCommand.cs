using System;

/// <summary>
/// The back button's command while an older match list is shown: back first runs the list's own
/// back (it closes the match detail or clears the list); with no detail open it then goes back
/// one undo step, as the button does without a command.
/// </summary>
public class MultiplayerMatchInProgressUndoCommand : GameCommand
{
    Action onBack;
    bool alternateBackButton;

    public void Initialize(Action onBack)
    {
        this.onBack = onBack;
        alternateBackButton = false;
    }

    /// <summary>
    /// The next back closes the match detail and stays on the list.
    /// </summary>
    public void ActivateAlternateBackButton()
    {
        alternateBackButton = true;
    }

    public override void Execute()
    {
        if (onBack != null)
        {
            onBack();
        }
        if (alternateBackButton)
        {
            alternateBackButton = false;
            return;
        }
        UIController.Menu.UndoContents();
    }
}
