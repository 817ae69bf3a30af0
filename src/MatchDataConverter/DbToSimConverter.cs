/*
 * Builds the simulation's match data from career data for three kinds of game: a managed match, a
 * scheduled training and a tutorial. Each path converts the teams involved into name-only team
 * data with an empty player list, then adds one player as the local human. His skills come from
 * the values that include equipment and temporary modifiers. A match seats him in the team he
 * plays for, while training and tutorial put his team first.
 */
using FootballManagement;
using ScheduledTraining;

namespace MatchDataConverter
{
    /// <summary>
    /// Turns the career data of a game into the simulation's match data: the teams, the main
    /// player in his.
    /// </summary>
    public static class DbToSimConverter
    {
        public static FootballMatchData ConvertManagementData(MatchInPlayManagementData data)
        {
            Player player = ManagementDataManager.GetInstance().MainPlayer;
            FootballTeamData home = ConvertTeam(data.HomeTeamData.Team);
            FootballTeamData away = ConvertTeam(data.AwayTeamData.Team);
            (data.HomeTeamData.Team.PlayerPlaysHere(player) ? home : away).Players.Add(ConvertMainPlayer(player));
            return new FootballMatchData { Teams = new FootballTeamData[] { home, away } };
        }

        public static FootballMatchData ConvertTrainingData(ScheduledTrainingData data)
        {
            // A training may name its own player and team; each missing one falls back to the main
            // player and that player's club.
            Player player = data.player != null ? data.player : ManagementDataManager.GetInstance().MainPlayer;
            FootballTeamData team = ConvertTeam(data.team != null ? data.team : player.Club);
            team.Players.Add(ConvertMainPlayer(player));
            // Without an opponent, Teams holds a single team instead of two.
            if (data.opponentTeam == null)
            {
                return new FootballMatchData { Teams = new FootballTeamData[] { team } };
            }
            return new FootballMatchData { Teams = new FootballTeamData[] { team, ConvertTeam(data.opponentTeam) } };
        }

        public static FootballMatchData ConvertTutorialData(ScheduledTutorial.ScheduledTutorialData data)
        {
            Player player = ManagementDataManager.GetInstance().MainPlayer;
            FootballTeamData team = ConvertTeam(player.Club);
            team.Players.Add(ConvertMainPlayer(player));
            return new FootballMatchData { Teams = new FootballTeamData[] { team } };
        }

        static FootballTeamData ConvertTeam(Team team)
        {
            return new FootballTeamData { Name = team.Data.Name };
        }

        static FootballPlayerData ConvertMainPlayer(Player player)
        {
            FootballSkillsData skills = player.FootballSkillsWithEquipAndTempMod;
            // The name joins Data.Name and Data.Surname with one space, so "A" and "B" give "A B".
            return new FootballPlayerData { Name = player.Data.Name + " " + player.Data.Surname, PlayerType = FootballPlayerType.LocalHuman,
                Power = skills.power, Control = skills.control, Technique = skills.technique, Endurance = skills.endurance, Vision = skills.vision };
        }
    }
}
