/*
 * Holds one float, a home-team overall bonus of 0.03, which is 3 percent when read as a fraction.
 */
namespace MatchSimulator.StaticConf
{
    public static class QuickSimulation
    {
        public const float HomeTeamOverallBonus = 0.03f;
    }
}
