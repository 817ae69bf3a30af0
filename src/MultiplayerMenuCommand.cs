/// <summary>
/// Back to the multiplayer match list with its sidebar.
/// </summary>
public class MultiplayerMenuCommand : GameCommand
{
    public override void Execute()
    {
        UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfBar, "PageMultiplayerMenuContent".GetHashCode(), "PageMultiplayerSideBarMC".GetHashCode());
    }
}
