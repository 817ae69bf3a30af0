/// <summary>
/// Leaves multiplayer: back to the first screen, the match selector.
/// </summary>
public class MultiplayerMatchCommand : GameCommand
{
    public override void Execute()
    {
        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
    }
}
