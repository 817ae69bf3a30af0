/*
 * Identifies one competition in one year, with value equality over both fields, so instances can
 * serve as dictionary or set keys.
 */
using System;

namespace FootballManagement {
public struct CompetitionInstanceId {
  public int competitionId;
  public int year;
  public CompetitionInstanceId(int competitionId, int year)	{
    this.competitionId = competitionId;
    this.year = year;
  }
  #region Overrides
  public override bool Equals(object obj) {
    if(obj is CompetitionInstanceId) {
      CompetitionInstanceId another = (CompetitionInstanceId) obj;
      return Equals(another);
    }
    return false;
  }
  public bool Equals(CompetitionInstanceId id) {
    return competitionId.Equals(id.competitionId) && year.Equals(id.year);
  }
  public override int GetHashCode() {
    // The hash is the sum of the two fields, so (1, 2020) and (2, 2019) both give 2021, and Equals
    // then tells them apart.
    return competitionId + year;
  }
	#endregion
}
}
