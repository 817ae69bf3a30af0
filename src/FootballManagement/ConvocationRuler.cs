using System;
using System.Collections.Generic;

namespace FootballManagement {
public enum PlayerConvocability {
  Unconvocable,
  ConvocableRegular,
  ConvocableReserve
}

public enum PlayerUnconvocabilityReason {
  UnconvocableLowEnergy,
  UnconvocableInjuried,
  UnconvocableLowCoachRelation
}

public enum PlayerReserveReason {
  LowCoachRelation
}

/// <summary>
/// Whether the coach picks the player for a match: an injury, energy below MIN_ENERGY or a coach
/// relation below MIN_COACH_RELATION leave him out; a coach relation below REGULAR_COACH_RELATION
/// puts him in reserve; otherwise he plays as a regular.
/// </summary>
public static class ConvocationRuler {
  public const int MIN_ENERGY = 30;
  public const int MIN_COACH_RELATION = 20;
  public const int REGULAR_COACH_RELATION = 50;

  public static PlayerConvocability GetPlayerConvocability(Player player, Team team, ScheduledMatch match,
    out List<PlayerUnconvocabilityReason> unconvocabilityReasons, out List<PlayerReserveReason> reserveReasons) {
    unconvocabilityReasons = new List<PlayerUnconvocabilityReason>();
    reserveReasons = new List<PlayerReserveReason>();
    int coachRelation = player.SignedClubContract.Data.relation;
    if(player.Data.Stats.energy < MIN_ENERGY) { unconvocabilityReasons.Add(PlayerUnconvocabilityReason.UnconvocableLowEnergy); }
    if(player.Data.Stats.injuryLevel > 0) { unconvocabilityReasons.Add(PlayerUnconvocabilityReason.UnconvocableInjuried); }
    if(coachRelation < MIN_COACH_RELATION) { unconvocabilityReasons.Add(PlayerUnconvocabilityReason.UnconvocableLowCoachRelation); }
    else if(coachRelation < REGULAR_COACH_RELATION) { reserveReasons.Add(PlayerReserveReason.LowCoachRelation); }

    if(unconvocabilityReasons.Count > 0) { return PlayerConvocability.Unconvocable; }
    return reserveReasons.Count > 0 ? PlayerConvocability.ConvocableReserve : PlayerConvocability.ConvocableRegular;
  }
}
}
