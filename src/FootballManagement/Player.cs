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
}

public class PlayerData {
  public event Action OnEnergyUpdate;
  public string Name;
  public string Surname;
  public PlayerStats Stats = new PlayerStats();
  /// <summary>Owned item ids (product ids), kept as strings.</summary>
  internal List<string> items = new List<string>();
  /// <summary>Owned consumables: consumable id to count.</summary>
  internal Dictionary<string, int> consumables = new Dictionary<string, int>();
  string onlineName;
  string onlineSurname;
  /// <summary>
  /// Names of the online profile the next multiplayer game is played with; the career names stay.
  /// </summary>
  public void SetOnlineNames(string name, string surname) {
    onlineName = name;
    onlineSurname = surname;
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

  public PlayerData Data { get; private set; }
  public Team Club { get; private set; }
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
