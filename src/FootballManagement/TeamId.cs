using System;

namespace FootballManagement {
/// <summary>
/// Complete id of a team: the team number inside its country and the country number, as the career
/// data writes them. Both are plain data ints, never string hashes.
/// </summary>
public struct TeamId {
  public int teamId;
  public int countryId;
  public TeamId(int teamId, int countryId) {
    this.teamId = teamId;
    this.countryId = countryId;
  }
  #region Overrides
  public override bool Equals(object obj) {
    // Null or any other type returns false.
    if(obj is TeamId) {
      TeamId another = (TeamId) obj;
      return Equals(another);
    }
    return false;
  }
  public bool Equals(TeamId id) {
    return teamId.Equals(id.teamId) && countryId.Equals(id.countryId);
  }
  public static bool operator ==(TeamId a, TeamId b) { return a.Equals(b); }
  public static bool operator !=(TeamId a, TeamId b) { return !a.Equals(b); }
  /// <summary>
  /// Equal ids always give equal sums, as Equals requires; for example, (3, 1) hashes to 4.
  /// </summary>
  public override int GetHashCode() {
    return teamId + countryId;
  }
	#endregion
}

/// <summary>
/// What ManagementDataManager.GetTeamById does with an id it has not loaded: LoadTeamsAsset loads the
/// teams asset and looks again.
/// </summary>
public enum TeamNotFoundReaction {
  LoadTeamsAsset
}
}
