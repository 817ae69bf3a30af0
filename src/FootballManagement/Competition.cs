using System;
using System.Collections.Generic;

namespace FootballManagement {
public enum CompetitionMacroType {
  League
}

public enum CompetitionPhaseType {
  RoundRobin
}

public enum CompetitionLeg {
  First
}

/// <summary>
/// A calendar week of the career; two weeks are equal when week and year are.
/// </summary>
public struct WeekOfYear {
  public int week;
  public int year;
  public static bool operator ==(WeekOfYear a, WeekOfYear b) { return a.week == b.week && a.year == b.year; }
  public static bool operator !=(WeekOfYear a, WeekOfYear b) { return !(a == b); }
  public override bool Equals(object obj) { return obj is WeekOfYear && this == (WeekOfYear) obj; }
  public override int GetHashCode() { return week + year; }
}

public class MatchData {
  public WeekOfYear calendarTime;
  public CompetitionLeg leg;
}

public class RankingData {
  public TeamId teamId;
}

/// <summary>
/// A group of a phase: its matches and its table, best team first.
/// </summary>
public class CompetitionInstanceGroup {
  public List<MatchData> matches = new List<MatchData>();
  public List<RankingData> ranking = new List<RankingData>();
  /// <summary>1-based position of the team in the table, -1 when it is not in the group.</summary>
  public int TeamRankingPosition(TeamId teamId) {
    int index = ranking.FindIndex(r => r.teamId == teamId);
    return index < 0 ? -1 : index + 1;
  }
}

public class CompetitionPhaseData {
  public string name;
  public CompetitionPhaseType type;
}

/// <summary>
/// A phase as played in one season: the phase with its groups.
/// </summary>
public class CompetitionInstancePhaseData : CompetitionPhaseData {
  public List<CompetitionInstanceGroup> groups = new List<CompetitionInstanceGroup>();
}

/// <summary>
/// One season of a competition: its phases in order, the last one being the final phase.
/// </summary>
public class CompetitionInstance {
  public CompetitionData Competition;
  public List<CompetitionInstancePhaseData> phases = new List<CompetitionInstancePhaseData>();
  public CompetitionInstancePhaseData FinalPhase { get { return phases[phases.Count - 1]; } }
  /// <summary>phaseNum is 1-based, as Match.phaseNum.</summary>
  public CompetitionInstancePhaseData GetPhase(int phaseNum) {
    return phases[phaseNum - 1];
  }
}

/// <summary>
/// A match of a competition: its data and where it stands (1-based phase, group and match numbers).
/// </summary>
public class Match {
  public MatchData matchData;
  public int matchNum;
  public int phaseNum;
  public int groupNum;
  public CompetitionInstance competition;
  public CompetitionPhaseData CompetitionPhase { get { return competition.GetPhase(phaseNum); } }
  public CompetitionInstanceGroup CompetitionInstanceGroup { get { return competition.GetPhase(phaseNum).groups[groupNum - 1]; } }
}
}
