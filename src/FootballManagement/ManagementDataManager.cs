/*
 * Builds the career state once from the Career/StartData JSON asset and keeps it in one shared
 * instance. Load reads the credits cost, the shop consumables and items, and the main player with
 * his skills and contract. It then finds his club, which fills the team table, reads the league
 * and hands the previous and next matches to MatchPlayer. Later team lookups can read the teams
 * asset again when an id is not yet known.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement {
/// <summary>
/// The career data: the main player, the teams and the consumables, loaded from Career/StartData on
/// first access. Changes (energy, money, credits, consumables) are kept in memory.
/// </summary>
public class ManagementDataManager {
  const string START_DATA = "Career/StartData";
  /// <summary>
  /// Set before Load runs, so any call to GetInstance made during loading gets this same object and
  /// does not start a second load.
  /// </summary>
  static ManagementDataManager instance;

  /// <summary>
  /// Keyed by team id; LoadTeamsAsset only adds ids not yet present, so Team objects already handed
  /// out are never replaced.
  /// </summary>
  Dictionary<TeamId, Team> teams = new Dictionary<TeamId, Team>();
  List<ConsumableData> consumables = new List<ConsumableData>();
  List<PlayerItemData> playerItems = new List<PlayerItemData>();

  public static ManagementDataManager GetInstance() {
    if(instance == null) {
      instance = new ManagementDataManager();
      instance.Load();
    }
    return instance;
  }

  public Player MainPlayer { get; private set; }

  /// <summary>
  /// Raised when another player becomes the main player.
  /// </summary>
  public event Action OnMainPlayerChange;

  /// <summary>
  /// Credits one single-player game costs (0: free).
  /// </summary>
  internal int CreditsPerPlay { get; private set; }

  /// <summary>
  /// Hands out the loaded list itself, so a caller's changes change the career data.
  /// </summary>
  internal List<ConsumableData> Consumables { get { return consumables; } }

  /// <summary>
  /// Null when the id is in neither the loaded teams nor (with LoadTeamsAsset) the teams asset.
  /// </summary>
  public Team GetTeamById(TeamId id, TeamNotFoundReaction reaction) {
    Team team;
    // With any other reaction a missing id is not searched for again; team stays null and the
    // warning below is logged.
    if(!teams.TryGetValue(id, out team) && reaction == TeamNotFoundReaction.LoadTeamsAsset) {
      LoadTeamsAsset();
      teams.TryGetValue(id, out team);
    }
    if(team == null) { Debug.LogWarning("ManagementDataManager: no team " + id.teamId + "/" + id.countryId); }
    return team;
  }

  public List<ConsumableData> GetConsumablesByType(ConsumableType type) {
    // FindAll returns a new list, empty when no consumable has that type.
    return consumables.FindAll(c => c.Type == type);
  }

  /// <summary>
  /// The items of that type the shops sell.
  /// </summary>
  public List<PlayerItemData> GetPlayerItemsByType(ItemType type) {
    return playerItems.FindAll(i => i.Type == type);
  }

  #region Loading
  /// <summary>
  /// Each call loads and parses the whole asset again; LoadTeamsAsset relies on this to read the
  /// teams.
  /// </summary>
  static Dictionary<string, object> ReadStartData() {
    TextAsset asset = Resources.Load<TextAsset>(START_DATA);
    return MiniJSON.Json.Deserialize(asset.text) as Dictionary<string, object>;
  }

  static Dictionary<string, object> Dict(Dictionary<string, object> d, string key) {
    return (Dictionary<string, object>) d[key];
  }

  static int Int(Dictionary<string, object> d, string key) {
    // Convert.ToInt32 accepts whichever numeric type the parser produced; a missing key throws
    // KeyNotFoundException.
    return Convert.ToInt32(d[key]);
  }

  static TeamId ReadTeamId(Dictionary<string, object> d) {
    return new TeamId(Int(d, "teamId"), Int(d, "countryId"));
  }

  static Color HexColor(string hex) {
    // Example: "FF8000" gives 16744448; the shifts and masks give 255, 128 and 0, so red 1, green
    // about 0.502 and blue 0, with alpha left at 1.
    int rgb = Convert.ToInt32(hex, 16);
    return new Color((rgb >> 16) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f);
  }

  /// <summary>
  /// The league the main player's club plays: its phases, their groups with the table (best first)
  /// and the matches.
  /// </summary>
  CompetitionInstance ReadCompetition(Dictionary<string, object> d) {
    // The competition type is always League, whatever the data holds; macroType must match an enum
    // name exactly or Enum.Parse throws.
    CompetitionInstance competition = new CompetitionInstance { Competition = new CompetitionData { Name = (string) d["name"],
      Type = CompetitionType.League, Level = Int(d, "level"), MacroType = (CompetitionMacroType) Enum.Parse(typeof(CompetitionMacroType), (string) d["macroType"]) } };
    foreach(object o in (List<object>) d["phases"]) {
      Dictionary<string, object> ph = (Dictionary<string, object>) o;
      CompetitionInstancePhaseData phase = new CompetitionInstancePhaseData { name = (string) ph["name"],
        type = (CompetitionPhaseType) Enum.Parse(typeof(CompetitionPhaseType), (string) ph["type"]) };
      foreach(object g in (List<object>) ph["groups"]) {
        CompetitionInstanceGroup group = new CompetitionInstanceGroup();
        // Ranking entries are kept in file order, so the file must list the best team first for
        // TeamRankingPosition to be right.
        foreach(object r in (List<object>) ((Dictionary<string, object>) g)["ranking"]) {
          group.ranking.Add(new RankingData { teamId = ReadTeamId((Dictionary<string, object>) r) });
        }
        foreach(object m in (List<object>) ((Dictionary<string, object>) g)["matches"]) {
          Dictionary<string, object> md = (Dictionary<string, object>) m;
          group.matches.Add(new MatchData { calendarTime = new WeekOfYear { week = Int(md, "week"), year = Int(md, "year") },
            leg = (CompetitionLeg) Enum.Parse(typeof(CompetitionLeg), (string) md["leg"]) });
        }
        phase.groups.Add(group);
      }
      competition.phases.Add(phase);
    }
    return competition;
  }

  /// <summary>
  /// Places a match in the competition from its 1-based phase, group and match numbers.
  /// </summary>
  static T PlaceMatch<T>(T match, CompetitionInstance competition, Dictionary<string, object> d) where T : Match {
    match.competition = competition;
    match.phaseNum = Int(d, "phase");
    match.groupNum = Int(d, "group");
    match.matchNum = Int(d, "match");
    // The JSON numbers are 1-based, hence the minus ones; phase 2, group 1, match 3 reads
    // phases[1].groups[0].matches[2], and a 0 or too large number throws
    // ArgumentOutOfRangeException.
    match.matchData = competition.GetPhase(match.phaseNum).groups[match.groupNum - 1].matches[match.matchNum - 1];
    return match;
  }

  void LoadTeamsAsset() {
    foreach(object o in (List<object>) ReadStartData()["teams"]) {
      Dictionary<string, object> t = (Dictionary<string, object>) o;
      TeamId id = ReadTeamId(t);
      // When an id appears twice in the asset, the first entry wins.
      if(!teams.ContainsKey(id)) {
        teams.Add(id, new Team(new TeamData { Name = (string) t["name"], CompleteId = id, Type = (TeamType) Enum.Parse(typeof(TeamType), (string) t["type"]),
          Colors = ((List<object>) t["colors"]).ConvertAll(c => HexColor((string) c)).ToArray() }) {
          // Only the league level is filled in; the other CompetitionData fields keep their
          // defaults.
          InitialLeague = new CompetitionData { Level = Int(t, "league") } });
      }
    }
  }

  void Load() {
    Dictionary<string, object> data = ReadStartData();
    CreditsPerPlay = Int(data, "creditsPerPlay");

    foreach(object o in (List<object>) data["consumables"]) {
      Dictionary<string, object> c = (Dictionary<string, object>) o;
      consumables.Add(new ConsumableData { ID = (string) c["id"], Type = (ConsumableType) Enum.Parse(typeof(ConsumableType), (string) c["type"]),
        MoneyPrice = Int(c, "moneyPrice"), GoldPrice = Int(c, "goldPrice"), Value = Int(c, "value") });
    }
    foreach(object o in (List<object>) data["playerItems"]) {
      Dictionary<string, object> i = (Dictionary<string, object>) o;
      playerItems.Add(new PlayerItemData { ID = (string) i["id"], Type = (ItemType) Enum.Parse(typeof(ItemType), (string) i["type"]),
        MoneyPrice = Int(i, "moneyPrice"), GoldPrice = Int(i, "goldPrice") });
    }

    Dictionary<string, object> p = Dict(data, "mainPlayer");
    PlayerData playerData = new PlayerData { Name = (string) p["name"], Surname = (string) p["surname"] };
    playerData.Stats.Level = Int(p, "level");
    playerData.Stats.energy = Int(p, "energy");
    playerData.Stats.injuryLevel = Int(p, "injuryLevel");
    playerData.Stats.money = Int(p, "money");
    playerData.Stats.credits = Int(p, "credits");
    playerData.Stats.gold = Int(p, "gold");
    playerData.Stats.focus = Int(p, "focus");
    foreach(object item in (List<object>) p["items"]) { playerData.items.Add((string) item); }
    // Counts are keyed by consumable id; the JSON object gives each id once.
    foreach(KeyValuePair<string, object> c in Dict(p, "consumables")) { playerData.consumables[c.Key] = Convert.ToInt32(c.Value); }

    Dictionary<string, object> s = Dict(p, "skills");
    FootballSkillsData skills = new FootballSkillsData { power = Int(s, "power"), control = Int(s, "control"),
      technique = Int(s, "technique"), endurance = Int(s, "endurance"), vision = Int(s, "vision") };

    Dictionary<string, object> r = Dict(p, "contract");
    Contract contract = new Contract();
    contract.Data.relation = Int(r, "relation");
    contract.Data.auxiliaryRelation = Int(r, "auxiliaryRelation");
    contract.Data.auxiliaryRelation2 = Int(r, "auxiliaryRelation2");

    // The club lookup is the first team lookup, so it loads the teams asset.
    Team club = GetTeamById(ReadTeamId(Dict(p, "club")), TeamNotFoundReaction.LoadTeamsAsset);
    MainPlayer = new Player(playerData, skills, club, contract);

    CompetitionInstance league = ReadCompetition(Dict(data, "league"));
    // Must be set before ActiveMatchInPlay: that setter moves an existing active match into
    // PreviousActiveMatchInPlay, and on first load there is none, so this value stays.
    MatchPlayer.GetInstance().PreviousActiveMatchInPlay = PlaceMatch(new Match(), league, Dict(data, "previousMatch"));
    Dictionary<string, object> m = Dict(data, "nextMatch");
    // Setting the active match raises OnActiveMatchUpdate with the next match's matchNum.
    MatchPlayer.GetInstance().ActiveMatchInPlay = new MatchInPlayManagementData(PlaceMatch(new ScheduledMatch {
      HomeTeam = GetTeamById(ReadTeamId(Dict(m, "home")), TeamNotFoundReaction.LoadTeamsAsset),
      AwayTeam = GetTeamById(ReadTeamId(Dict(m, "away")), TeamNotFoundReaction.LoadTeamsAsset) }, league, m));
    Debug.Log("Career data loaded: " + playerData.Name + " " + playerData.Surname + ", " + club.Data.Name);
  }
  #endregion
}
}
