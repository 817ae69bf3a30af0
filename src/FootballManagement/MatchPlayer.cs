using System;

namespace FootballManagement {
/// <summary>
/// A match of the career calendar. (Not named Match: files with both `using Multiplayer;` and
/// `using FootballManagement;` write Match for Multiplayer.Match.)
/// </summary>
public class ScheduledMatch {
  public Team HomeTeam;
  public Team AwayTeam;
  public Team TeamPlayerNotPlaysIn(Player player) {
    return HomeTeam.PlayerPlaysHere(player) ? AwayTeam : HomeTeam;
  }
}

public class TeamInPlayManagementData {
  public Team Team;
}

/// <summary>
/// The match about to be played, with its two sides.
/// </summary>
public class MatchInPlayManagementData {
  public ScheduledMatch match;
  public TeamInPlayManagementData HomeTeamData;
  public TeamInPlayManagementData AwayTeamData;
  public MatchInPlayManagementData(ScheduledMatch match) {
    this.match = match;
    HomeTeamData = new TeamInPlayManagementData { Team = match.HomeTeam };
    AwayTeamData = new TeamInPlayManagementData { Team = match.AwayTeam };
  }
  public TeamInPlayManagementData TeamPlayerPlaysIn(Player player) {
    return HomeTeamData.Team.PlayerPlaysHere(player) ? HomeTeamData : AwayTeamData;
  }
  public TeamInPlayManagementData TeamPlayerNotPlaysIn(Player player) {
    return HomeTeamData.Team.PlayerPlaysHere(player) ? AwayTeamData : HomeTeamData;
  }
}

public class MatchPlayer {
  static MatchPlayer instance;
  public static MatchPlayer GetInstance() {
    if(instance == null) { instance = new MatchPlayer(); }
    return instance;
  }
  /// <summary>
  /// The main player's next match, from the career data.
  /// </summary>
  public MatchInPlayManagementData ActiveMatchInPlay { get; internal set; }
  /// <summary>
  /// The online friendly between the two teams (the player's first) becomes the match in play.
  /// </summary>
  public void PlayOnlineMatch(TeamId playerTeamId, TeamId adversaryTeamId) {
    ManagementDataManager data = ManagementDataManager.GetInstance();
    ActiveMatchInPlay = new MatchInPlayManagementData(new ScheduledMatch {
      HomeTeam = data.GetTeamById(playerTeamId, TeamNotFoundReaction.LoadTeamsAsset),
      AwayTeam = data.GetTeamById(adversaryTeamId, TeamNotFoundReaction.LoadTeamsAsset) });
    UnityEngine.Debug.Log("MatchPlayer: online match " + ActiveMatchInPlay.match.HomeTeam.Data.Name + " - " + ActiveMatchInPlay.match.AwayTeam.Data.Name);
  }
}
}
