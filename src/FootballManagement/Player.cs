using System;
using System.Collections.Generic;

namespace FootballManagement {
public class FootballSkillsData {
  public int power;
  public int control;
  public int technique;
  public int endurance;
  public int vision;
}

public class PlayerStats {
  public int Level;
  /// <summary>0..100.</summary>
  public int energy;
  /// <summary>Weeks out; 0 is fit.</summary>
  public int injuryLevel;
  public int money;
  public int credits;
  /// <summary>Focus charges: each minigame focus spends one.</summary>
  public int focus;
  public int gold;
  /// <summary>Single-use power shots and curve shots won with items.</summary>
  public int powerShots;
  public int curveShots;
  /// <summary>Extra chances in the next matches, won with items.</summary>
  public int opportunitiesAttack;
  public int opportunitiesDefense;
  public int opportunitiesOverall;
}

/// <summary>
/// How a completed match was decided: played by the user or simulated.
/// </summary>
public enum MatchSimulationType {
  Played,
  Simulated
}

/// <summary>
/// The main player's record in one competition, for the team he played it with.
/// </summary>
public class PlayerCompetitionStatistics {
  public TeamId teamId;
}

public class PlayerData {
  public event Action OnEnergyUpdate;
  /// <summary>Raised with the staff type name and its new level.</summary>
  public event Action<string, int> OnStaffLevelUpdate;
  public string Name;
  public string Surname;
  public PlayerStats Stats = new PlayerStats();
  /// <summary>Owned item ids (product ids), kept as strings.</summary>
  internal List<string> items = new List<string>();
  /// <summary>Owned consumables: consumable id to count.</summary>
  internal Dictionary<string, int> consumables = new Dictionary<string, int>();
  /// <summary>Hired staff: staff type name to level (0: not hired).</summary>
  internal Dictionary<string, int> staffLevels = new Dictionary<string, int>();
  List<PlayerCompetitionStatistics> competitionsStatistics = new List<PlayerCompetitionStatistics>();
  string onlineName;
  string onlineSurname;
  /// <summary>True while a multiplayer game is played with the online profile's data.</summary>
  public bool UseOnlineData;
  /// <summary>
  /// Names of the online profile the next multiplayer game is played with; the career names stay.
  /// </summary>
  public void SetOnlineNames(string name, string surname) {
    onlineName = name;
    onlineSurname = surname;
  }
  /// <summary>
  /// The competitions played so far (none at the start of the career).
  /// </summary>
  public List<PlayerCompetitionStatistics> GetCompetitionsStatistics() {
    return competitionsStatistics;
  }
  internal void SetStaffLevel(string staff, int level) {
    staffLevels[staff] = level;
    if(OnStaffLevelUpdate != null) { OnStaffLevelUpdate(staff, level); }
  }
  internal void RaiseEnergyUpdate() {
    if(OnEnergyUpdate != null) { OnEnergyUpdate(); }
  }
  /// <summary>
  /// The callers pass the hash of the item id; the hash is compared in this process only.
  /// </summary>
  public bool HasItem(int itemHash) {
    for(int i = 0; i < items.Count; ++i) {
      if(items[i].GetHashCode() == itemHash) { return true; }
    }
    return false;
  }
}

public class ContractData {
  /// <summary>Coach relation, 0..100.</summary>
  public int relation;
  /// <summary>Team-mates relation, 0..100.</summary>
  public int auxiliaryRelation;
  /// <summary>Fans relation, 0..100.</summary>
  public int auxiliaryRelation2;
}

public class Contract {
  public ContractData Data = new ContractData();
}

/// <summary>
/// The career player (not Multiplayer.Player).
/// </summary>
public class Player {
  internal const int MAX_ENERGY = 100;
  FootballSkillsData skills;
  FootballSkillsData onlineSkills;

  public event Action OnEnergyUpdate;
  public event Action OnInjuryLevelUpdate;
  /// <summary>Raised once for every match the main player completes.</summary>
  public event Action<MatchSimulationType, Match> OnCompletedMatch;

  public PlayerData Data { get; private set; }
  public Team Club { get; private set; }
  /// <summary>Null while the player has not been called up by a national team.</summary>
  public Team NationalTeam { get; private set; }
  public Contract SignedClubContract { get; private set; }

  public Player(PlayerData data, FootballSkillsData skills, Team club, Contract contract) {
    Data = data;
    this.skills = skills;
    Club = club;
    SignedClubContract = contract;
  }

  /// <summary>
  /// The career data holds no equipment or temporary modifiers, so these are the player's own skills.
  /// </summary>
  public FootballSkillsData FootballSkillsWithEquipAndTempMod {
    get { return skills; }
  }

  /// <summary>
  /// Skills of the online profile the next multiplayer game is played with; the career skills stay.
  /// </summary>
  public void SetOnlineSkills(FootballSkillsData onlineSkills) {
    this.onlineSkills = onlineSkills;
  }

  public bool HasFocus {
    get { return Data.Stats.focus > 0; }
  }

  /// <summary>
  /// Every focus charge is spent by one use.
  /// </summary>
  public bool HasSingleUseFocus {
    get { return HasFocus; }
  }

  public void UseFocus() {
    if(HasFocus) { Data.Stats.focus--; }
  }

  internal void CompleteMatch(MatchSimulationType simulationType, Match match) {
    if(OnCompletedMatch != null) { OnCompletedMatch(simulationType, match); }
  }

  #region Item prizes
  public void GrantControlBonus(int amount) { skills.control += amount; }
  public void GrantEnduranceBonus(int amount) { skills.endurance += amount; }
  public void GrantPowerBonus(int amount) { skills.power += amount; }
  public void GrantTechniqueBonus(int amount) { skills.technique += amount; }
  public void GrantVisionBonus(int amount) { skills.vision += amount; }
  public void GrantSingleUsePowerShot(int uses) { Data.Stats.powerShots += uses; }
  public void GrantSingleUseFocus(int uses) { Data.Stats.focus += uses; }
  public void GrantSingleUseCurveShot(int uses) { Data.Stats.curveShots += uses; }
  public void GrantOpportunitiesAttack(int amount) { Data.Stats.opportunitiesAttack += amount; }
  public void GrantOpportunitiesDefense(int amount) { Data.Stats.opportunitiesDefense += amount; }
  public void GrantOpportunitiesOverall(int amount) { Data.Stats.opportunitiesOverall += amount; }
  #endregion

  internal void AddEnergy(int amount) {
    Data.Stats.energy = Math.Max(0, Math.Min(MAX_ENERGY, Data.Stats.energy + amount));
    Data.RaiseEnergyUpdate();
    if(OnEnergyUpdate != null) { OnEnergyUpdate(); }
  }

  internal void Heal(int weeks) {
    Data.Stats.injuryLevel = Math.Max(0, Data.Stats.injuryLevel - weeks);
    if(OnInjuryLevelUpdate != null) { OnInjuryLevelUpdate(); }
  }
}
}
