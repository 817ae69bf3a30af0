using System;

namespace FootballManagement {
public enum CompetitionType {
  League,
  StreetLeague
}

/// <summary>
/// A competition of the career world: its kind and its level (1 is the top division).
/// </summary>
public class CompetitionData {
  public CompetitionType Type;
  public int Level;
  public string Name;
  public CompetitionMacroType MacroType;
}
}
