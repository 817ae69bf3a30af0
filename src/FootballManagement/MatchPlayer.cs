using System;

namespace FootballManagement {
/// <summary>
/// A match of the career calendar. (Not named Match: files with both `using Multiplayer;` and
/// `using FootballManagement;` write Match for Multiplayer.Match.)
/// </summary>
public class ScheduledMatch {
  public Team HomeTeam;
  public Team AwayTeam;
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
}
}
