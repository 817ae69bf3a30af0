using System;

namespace FootballManagement {
public class TeamData {
  public string Name;
  public TeamId CompleteId;
}

/// <summary>
/// A team of the career world; the main player's club is one of them.
/// </summary>
public class Team {
  public TeamData Data { get; private set; }
  public Team(TeamData data) {
    Data = data;
  }
  public bool PlayerPlaysHere(Player player) {
    return player != null && player.Club != null && player.Club.Data.CompleteId.Equals(Data.CompleteId);
  }
}
}
