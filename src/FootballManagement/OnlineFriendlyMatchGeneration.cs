using System;

namespace FootballManagement {
/// <summary>
/// The teams of an online friendly: copies of the two career teams, so the game can change them
/// (the online profiles' data) without touching the career.
/// </summary>
public static class OnlineFriendlyMatchGeneration {
  public static void LoadOnlineTeams(Team playerTeam, Team adversaryTeam, ref Team onlinePlayerTeam, ref Team onlineAdversaryTeam) {
    onlinePlayerTeam = Copy(playerTeam);
    onlineAdversaryTeam = Copy(adversaryTeam);
  }
  static Team Copy(Team team) {
    if(team == null) { return null; }
    return new Team(new TeamData { Name = team.Data.Name, CompleteId = team.Data.CompleteId, Type = team.Data.Type });
  }
}
}
