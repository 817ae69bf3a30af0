/// <summary>
/// The training HUD's exit: the training ends at once, through the FSM's end state of the game.
/// </summary>
public class TrainSkipCommand : GameCommand
{
    readonly string endState;

    public TrainSkipCommand(string endState)
    {
        this.endState = endState;
    }

    public override void Execute()
    {
        FSM.Instance.ChangeState(endState);
    }
}
