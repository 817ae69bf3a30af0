/*
 * Empty configuration type, used only as the type argument of ConfigurableGameMode in
 * SoccerHeroBaseGameMode.
 */
namespace GameModes
{
    public class LanveDorModeConf
    {
    }
}
