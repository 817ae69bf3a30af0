/*
 * Empty base type for the per-mode data objects that SoccerHeroBaseGameMode stores, swaps and
 * returns.
 */
namespace GameModes
{
    public class LanveDorModeData
    {
    }
}
