using System;

namespace FootballManagement {
public enum TeamType {
  Casual,
  Club,
  National
}

public class TeamData {
  public string Name;
  public TeamId CompleteId;
  public TeamType Type;
  /// <summary>The club colours: first, second and third.</summary>
  public UnityEngine.Color[] Colors;
}

/// <summary>
/// A team of the career world; the main player's club is one of them.
/// </summary>
public class Team {
  public TeamData Data { get; private set; }
  /// <summary>The league the team starts the career in (level 1 is the top division).</summary>
  public CompetitionData InitialLeague { get; internal set; }
  /// <summary>Bonuses won with items, added to the club's attack and defense.</summary>
  public int AttackBonus { get; private set; }
  public int DefenseBonus { get; private set; }
  public Team(TeamData data) {
    Data = data;
  }
  public void GrantAttackBonus(int amount) {
    AttackBonus += amount;
  }
  public void GrantDefenseBonus(int amount) {
    DefenseBonus += amount;
  }
  public bool PlayerPlaysHere(Player player) {
    return player != null && player.Club != null && player.Club.Data.CompleteId.Equals(Data.CompleteId);
  }
}
}
