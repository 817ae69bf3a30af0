using System;

namespace FootballManagement {
/// <summary>
/// A match of the career calendar: a competition match with its two teams.
/// </summary>
public class ScheduledMatch : Match {
  public Team HomeTeam;
  public Team AwayTeam;
  public Team TeamPlayerPlaysIn(Player player) {
    return HomeTeam.PlayerPlaysHere(player) ? HomeTeam : AwayTeam;
  }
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
  public MatchInPlayManagementData ActiveMatchInPlay {
    get { return activeMatchInPlay; }
    internal set {
      if(activeMatchInPlay != null) { PreviousActiveMatchInPlay = activeMatchInPlay.match; }
      activeMatchInPlay = value;
      if(OnActiveMatchUpdate != null) { OnActiveMatchUpdate(value.match.matchNum); }
    }
  }
  MatchInPlayManagementData activeMatchInPlay;
  /// <summary>
  /// The match that was in play before the active one.
  /// </summary>
  public Match PreviousActiveMatchInPlay { get; internal set; }
  /// <summary>
  /// Raised with the match number when another match becomes the match in play.
  /// </summary>
  public event Action<int> OnActiveMatchUpdate;
  /// <summary>
  /// The match in play when the player's club plays it, else null.
  /// </summary>
  public MatchInPlayManagementData GetPlayerNextMatch(Player player) {
    if(activeMatchInPlay == null) { return null; }
    ScheduledMatch match = activeMatchInPlay.match;
    return match.HomeTeam.PlayerPlaysHere(player) || match.AwayTeam.PlayerPlaysHere(player) ? activeMatchInPlay : null;
  }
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
