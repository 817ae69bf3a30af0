using System.Collections.Generic;

namespace MatchDataConverter
{
    /// <summary>
    /// A player as the simulation sees him: name, skills and who controls him.
    /// </summary>
    public class FootballPlayerData
    {
        public string Name;
        public FootballPlayerType PlayerType;
        public int Power;
        public int Control;
        public int Technique;
        public int Endurance;
        public int Vision;
    }

    public class FootballTeamData
    {
        public string Name;
        public List<FootballPlayerData> Players = new List<FootballPlayerData>();
    }

    /// <summary>
    /// What the simulation plays: the kind of game and the teams (home first).
    /// </summary>
    public class FootballMatchData
    {
        public FootballMatchType matchType;
        public FootballTeamData[] Teams;
    }
}
