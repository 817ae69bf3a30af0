/*
 * Keeps a client-side model of a multiplayer match built from a ServerMatch, and a cache that
 * sends match requests and stores the matches that come back. Match rebuilds its profiles, invites
 * and turns from the server object in DecodeObject. Entries it already holds are updated by id and
 * new ones are appended. It then answers questions about joined, resigned, played and last-player
 * state, preferring per-turn data and falling back to profile data. MatchData wraps the match's
 * raw buffer in a reader. MatchesCache forwards each request to a policy object chosen by
 * authorization state, passing both a specific handler and a generic success/error handler.
 */
using UnityEngine;
using System.Collections.Generic;
using Multiplayer;

namespace Multiplayer
{
  /// <summary>
  /// Local view of one match. _profiles, _invites and _turns are created empty in Init and only
  /// filled by DecodeObject, so every lookup returns null until a decode has run.
  /// </summary>
  public class Match : LocalDeepObject<ServerMatch> {

    /// <summary>
    /// Joined profiles, matched to server entries by serverId.
    /// </summary>
    private List<Profile> _profiles;
    /// <summary>
    /// Invited players, matched by facebookId rather than by server id.
    /// </summary>
    private List<Player> _invites;
    /// <summary>
    /// Turns in server order; the last one is treated as the current turn.
    /// </summary>
    private List<Turn> _turns;
    /// <summary>
    /// Created once in Init and re-imported from the server record on each decode.
    /// </summary>
    private MatchData _matchData;

#region BEGIN CONSTRUCTOR
    // To create an existing match.
    public Match(Profile owner, Profile adversary, int matchType = 0)
      : base(new ServerMatch(
        matchType, new ServerProfile[] { owner.Export(), adversary.Export() })) {
    }

    // To create a new match with the http://developer.facebook.com/assets/invite_dialog/ when
    // we logged as a Profile. In this case this profile is the owner of the match
    public Match(Profile owner, Player adversary, int matchType = 0)
      : base(new ServerMatch(
          matchType, new ServerProfile[] { owner.Export() }, new ServerPlayer[] { adversary.Export() })) {
    }

    // This method initialize the match from an exiting ServerMatch object
    public Match(ServerMatch serverMatch)
      : base(serverMatch) {
    }

    /// <summary>
    /// Typed alias for the base class's serverObject; setting it replaces the wrapped server
    /// record.
    /// </summary>
    private ServerMatch serverMatch { get { return this.serverObject; } set { this.serverObject = value; } }

    public static Match Create(ServerMatch serverMatch) {
      return new Match(serverMatch);
    }
#endregion

    #region BEGIN SERVER SYNC
    /// <summary>
    /// Creates the empty collections and the MatchData wrapper. DecodeObject dereferences all four
    /// fields, so this must have run before any decode or it throws NullReferenceException.
    /// </summary>
    protected override void Init(ServerMatch serverMatch) {
      _turns    = new List<Turn>();
      _profiles = new List<Profile>();
      _invites  = new List<Player>();

      _matchData = new MatchData(serverMatch.matchData);
    }
    #endregion

    #region BEGIN SERVER SYNC
    /// <summary>
    /// Refreshes the data buffer first, then profiles, invites and turns. Each list is merged by
    /// id, so objects already held are updated in place and keep their identity across syncs.
    /// </summary>
    public override void DecodeObject() {
      _matchData.Import(this.serverMatch.matchData);

      DecodeProfiles(this.serverMatch);
      DecodeInvites (this.serverMatch);
      DecodeTurns   (this.serverMatch);
    }
    #endregion

    #region BEGIN TURNS
    /// <summary>
    /// Walks server turns in order: a turn whose id is already known is re-imported in place,
    /// otherwise a new Turn is appended. Turns absent from the server list are not removed here.
    /// </summary>
    private void DecodeTurns(ServerMatch serverMatch) {
      for (int i = 0; i < serverMatch.turnsCount; i++) {
        var serverTurn = serverMatch.GetTurnByIndex(i);

        var localTurn = GetTurnByTurnId(serverTurn.id);
        if (localTurn != null) {
          localTurn.Import(serverTurn);
        } else {
          _turns.Add(new Turn(serverTurn));
        }
      }
    }

    /// <summary>
    /// Linear scan; returns null when no turn has that id.
    /// </summary>
    public Turn GetTurnByTurnId(string serverId) {
      for (int i = 0; i < _turns.Count; i++) {
        if (_turns[i].serverId == serverId) {
          return _turns[i];
        }
      }

      return null;
    }

    /// <summary>
    /// Bounds-checked access: any index outside 0..turnsCount-1 gives null instead of throwing.
    /// </summary>
    public Turn GetTurnByIndex(int index) {
      return
        (index >= 0 && index < _turns.Count) ? _turns[index] : null;
    }

    public int turnsCount { get { return _turns.Count; } }
    /// <summary>
    /// Clamped at 0: with 3 turns it is 2, with 0 turns it is 0, and currentTurn then resolves to
    /// null because GetTurnByIndex rejects index 0 on an empty list.
    /// </summary>
    public int lastTurnIndex { get { return Mathf.Max(_turns.Count - 1, 0); } }
    public Turn currentTurn { get { return GetTurnByIndex(this.lastTurnIndex); } }
    #endregion

    #region BEGIN INVITES
    /// <summary>
    /// Merges invites by facebookId the same way as turns. The list is cleared only when the server
    /// reports zero invites; otherwise local invites absent from the server list stay in place.
    /// </summary>
    private void DecodeInvites(ServerMatch serverMatch) {
      if (serverMatch.inviteCount <= 0) {
        _invites.Clear();
      }

      for (int i = 0; i < serverMatch.inviteCount; i++) {
        var serverInvite = serverMatch.GetInviteByIndex(i);
        var localInvite  = GetInviteByFacebookId(serverInvite.facebookId);

        if (localInvite != null) {
          localInvite.Import(serverInvite);
        } else {
          _invites.Add(new Player(serverInvite));
        }
      }
    }

    public Player GetInviteByFacebookId(string facebookId) {
      for (int i = 0; i < _invites.Count; i++) {
        if (_invites[i].facebookId == facebookId) {
          return _invites[i];
        }
      }

      return null;
    }

    public Player GetInviteByIndex(int index) {
      return
        (index >= 0 && index < _invites.Count) ? _invites[index] : null;
    }

    public int invitesCount { get { return _invites.Count; } }
    #endregion

    #region BEGIN PROFILES
    /// <summary>
    /// Merges joined profiles by serverId: existing ones are re-imported in place, and new server
    /// entries become new Profile objects appended at the end.
    /// </summary>
    private void DecodeProfiles(ServerMatch serverMatch) {
      for (int i = 0; i < serverMatch.joinCount; i++) {
        var serverProfile = serverMatch.GetJoinByIndex(i);
        var localProfile  = GetProfileByServerId(serverProfile.id);

        if (localProfile != null) {
          localProfile.Import(serverProfile);
        } else {
          _profiles.Add(new Profile(serverProfile));
        }
      }
    }

    public Profile GetProfileByServerId(string serverId) {
      for (int i = 0; i < _profiles.Count; i++) {
        if (_profiles[i].serverId == serverId) {
          return _profiles[i];
        }
      }

      return null;
    }

    /// <summary>
    /// The Player-based overloads below pass player.serverId here, which turns a Player into its
    /// profile in this match.
    /// </summary>
    public Profile GetProfileByPlayerId(string serverPlayerId) {
      for (int i = 0; i < _profiles.Count; i++) {
        if (_profiles[i].playerId == serverPlayerId) {
          return _profiles[i];
        }
      }

      return null;
    }

    public Profile GetProfileByFacebookId(string facebookId) {
      for (int i = 0; i < _profiles.Count; i++) {
        if (_profiles[i].facebookId == facebookId) {
          return _profiles[i];
        }
      }

      return null;
    }

    public Profile GetProfileByIndex(int index) {
      return
        (index >= 0 && index < _profiles.Count) ? _profiles[index] : null;
    }

    /// <summary>
    /// Returns serverIds of every profile in list order, skipping those in excludeProfilesIds. For
    /// example, profiles A, B, C with B excluded give [A, C]. Calling with no arguments yields all
    /// ids.
    /// </summary>
    public string[] GetProfilesIds(params string[] excludeProfilesIds) {
      List<string> profilesIds = new List<string>();
      for (int i = 0; i < _profiles.Count; i++) {
        bool exclude = false;

        for (int j = 0; j < excludeProfilesIds.Length; j++) {
          if (_profiles[i].serverId == excludeProfilesIds[j]) {
            exclude = true;
            break;
          }
        }

        if (!exclude) {
          profilesIds.Add(_profiles[i].serverId);
        }
      }

      return profilesIds.ToArray();
    }

    /// <summary>
    /// Resolves each id in order and drops ids not in this match, so the result can be shorter than
    /// the input.
    /// </summary>
    public List<Profile> GetProfilesByServerId(string[] profilesIds) {
      List<Profile> profiles = new List<Profile>();
      for (int i = 0; i < profilesIds.Length; i++) {
        var profile = GetProfileByServerId(profilesIds[i]);
        if (profile != null) {
          profiles.Add(profile);
        }
      }

      return profiles;
    }

    /// <summary>
    /// Compares against serverId.GetHashCode(), so playerServerId has to be that hash value for the
    /// player's own profile to be left out.
    /// </summary>
    public List<Profile> GetOpponentsProfiles(int playerServerId) {
      List<Profile> profiles = new List<Profile>();
      for (int i = 0; i < _profiles.Count; i++) {
        if (_profiles[i].serverId.GetHashCode() != playerServerId) profiles.Add(_profiles[i]);
      }
      return profiles;
    }

    public int profilesCount { get { return _profiles.Count; } }
    #endregion

    #region BEGIN JOINED
    /// <summary>
    /// Uses the current turn; with no turns that is null, and the four-argument form falls back to
    /// the profile's freezed flag.
    /// </summary>
    public bool IsJoinedBy(Profile profile) {
      return this.IsJoinedBy(this.currentTurn, profile);
    }

    public bool IsJoinedBy(Player player) {
      return this.IsJoinedBy(this.currentTurn, player);
    }

    /// <summary>
    /// A Player counts only through the profile whose playerId equals player.serverId; with no such
    /// profile the result is false.
    /// </summary>
    public bool IsJoinedBy(Turn turn, Player player) {
      return this.IsJoinedBy(turn, this.GetProfileByPlayerId(player.serverId));
    }

    /// <summary>
    /// Returns false for a null or non-compliant profile. If the turn is known to this match, the
    /// turn decides, queried with the profile as passed. Otherwise the answer is the freezed flag
    /// of this match's own copy of the profile, or false if the profile is not in the match.
    /// </summary>
    public bool IsJoinedBy(Turn turn, Profile profile) {
      if (profile == null || !profile.serverCompliant)
        return false;

      var pAux = this.GetProfileByServerId(profile.serverId);
      var tAux = (turn != null) ? this.GetTurnByTurnId(turn.serverId) : null;
      var b = (pAux != null) ? pAux.freezed : false;

      return (tAux != null) ? tAux.IsJoinedBy(profile) : b;
    }
    #endregion

    #region BEGIN RESIGNED
    public bool IsResignedBy(Profile profile) {
      return this.IsResignedBy(this.currentTurn, profile);
    }

    public bool IsResignedBy(Player player) {
      return this.IsResignedBy(this.currentTurn, player);
    }

    public bool IsResignedBy(Turn turn, Player player) {
      return this.IsResignedBy(turn, this.GetProfileByPlayerId(player.serverId));
    }

    /// <summary>
    /// Same pattern as IsJoinedBy: a known turn decides. Without one, a profile counts as resigned
    /// when this match's copy has status RESIGNED.
    /// </summary>
    public bool IsResignedBy(Turn turn, Profile profile) {
      if (profile == null || !profile.serverCompliant)
        return false;

      var pAux = this.GetProfileByServerId(profile.serverId);
      var tAux = (turn != null) ? this.GetTurnByTurnId(turn.serverId) : null;
      var b = (pAux != null) ? (pAux.status == ServerProfileStatus.RESIGNED) : false;

      return (tAux != null) ? tAux.IsResignedBy(profile) : b;
    }
    #endregion

    #region BEGIN PLAYED
    public bool IsPlayedBy(Profile profile) {
      return this.IsPlayedBy(this.currentTurn, profile);
    }

    public bool IsPlayedBy(Player player) {
      return this.IsPlayedBy(this.currentTurn, this.GetProfileByPlayerId(player.serverId));
    }

    public bool IsPlayedBy(Turn turn, Player player) {
      return this.IsPlayedBy(turn, this.GetProfileByPlayerId(player.serverId));
    }

    /// <summary>
    /// No fallback here: both the turn and the profile must be found in this match. The turn is
    /// then asked with the local profile copy.
    /// </summary>
    public bool IsPlayedBy(Turn turn, Profile profile) {
      if (profile == null || !profile.serverCompliant)
        return false;

      var pAux = this.GetProfileByServerId(profile.serverId);
      var tAux = (turn != null) ? this.GetTurnByTurnId(turn.serverId) : null;

      return (tAux != null && pAux != null) ? tAux.IsPlayedBy(pAux) : false;
    }
    #endregion

    #region BEGIN LAST
    /// <summary>
    /// Uses the current turn, so with no turns the answer is false.
    /// </summary>
    public bool IsLastPlayer(Profile profile) {
      return this.IsLastPlayer(this.currentTurn, profile);
    }

    public bool IsLastPlayer(Player player) {
      return this.IsLastPlayer(this.currentTurn, this.GetProfileByPlayerId(player.serverId));
    }

  public bool IsLastPlayer(Turn turn, Player player) {
      return this.IsLastPlayer(turn, this.GetProfileByPlayerId(player.serverId));
  }

    /// <summary>
    /// Requires a non-null turn. The turn and profile lookups only gate the call; the answer comes
    /// from the turn object passed in, queried with the local profile copy.
    /// </summary>
    public bool IsLastPlayer(Turn turn, Profile profile) {
      if (turn == null || profile == null || !profile.serverCompliant)
        return false;

      var pAux = this.GetProfileByServerId(profile.serverId);
      var tAux = this.GetTurnByTurnId(turn.serverId);

      return (tAux != null && pAux != null) ? turn.IsLastPlayer(pAux) : false;
    }
    #endregion

    #region BEGIN FORFAIT WIN
    /// <summary>
    /// Resolves the Player to its profile via playerId; when none is found, null is passed on.
    /// </summary>
    public bool ForfaitWinBy(Player player) {
      return ForfaitWinBy(this.GetProfileByPlayerId(player.serverId));
    }

  /// <summary>
  /// True only while the status is ACTIVE or RUNNING, a current turn exists, and that turn's
  /// ForfaitWinBy agrees.
  /// </summary>
  public bool ForfaitWinBy(Profile profile) {
    return
      (this.status == ServerMatchStatus.ACTIVE || this.status == ServerMatchStatus.RUNNING) &&
      this.currentTurn != null && this.currentTurn.ForfaitWinBy(profile);
  }
    #endregion

    #region BEGIN PLAYABLE|CLOSEABLE
    /// <summary>
    /// IsPlayable and IsCloseable share the same gate as ForfaitWinBy: status ACTIVE or RUNNING, a
    /// current turn, and then the turn's own verdict.
    /// </summary>
    public bool IsPlayable() {
      return
        (this.status == ServerMatchStatus.ACTIVE || this.status == ServerMatchStatus.RUNNING) &&
        this.currentTurn != null && this.currentTurn.IsPlayable();
    }

    public bool IsCloseable() {
      return
        (this.status == ServerMatchStatus.ACTIVE || this.status == ServerMatchStatus.RUNNING) &&
        this.currentTurn != null && this.currentTurn.IsCloseable();
    }
    #endregion

    #region BEGIN MATCH METHODS
    /// <summary>
    /// Invites are keyed by facebookId, so a Profile or Player counts as invited when an invite
    /// with its facebookId exists.
    /// </summary>
    public bool IsInvited(Profile profile) {
      return IsInvited(profile.facebookId);
    }

    public bool IsInvited(Player player) {
      return IsInvited(player.facebookId);
    }

    public bool IsInvited(string facebookId) {
      return !(this.GetInviteByFacebookId(facebookId) == null);
    }

    /// <summary>
    /// True when the facebookId belongs to a joined profile or to a pending invite.
    /// </summary>
    public bool ExistsInMatch(string facebookId) {
      return (this.GetProfileByFacebookId(facebookId) != null) || (this.GetInviteByFacebookId(facebookId) != null);
    }

    /// <summary>
    /// Read straight from the server record; dates are returned as the server's strings, unparsed.
    /// </summary>
    public string ownerProfileId { get { return serverMatch.ownerProfileId; } }
    public ServerMatchStatus status { get { return serverMatch.status; } }
    public string creationDate { get { return serverMatch.created; } }
    public string lastUpdatedDate { get { return serverMatch.updated; } }
    #endregion

    #region BEGIN PUBLIC ACCESOR
    /// <summary>
    /// Raw integer type on the server record. MatchType below is the same value viewed as
    /// MultiplayerMatchType, so setting either one changes both.
    /// </summary>
    public int type {
      get {
        return this.serverMatch.type;
      }
      set {
        this.serverMatch.type = value;
      }
    }

    public MultiplayerMatchType MatchType {
      get {
        return (MultiplayerMatchType)this.serverMatch.type;
      }
      set {
        this.serverMatch.type = (int)value;
      }
    }

    /// <summary>
    /// Reader over the match data buffer, replaced whenever MatchData decodes.
    /// </summary>
    public MatchDataBufferReader data { get { return this._matchData.buffer; } }
    #endregion
  } // Match : LocalDeepObject

  /// <summary>
  /// Each DecodeObject replaces the reader with a new MatchDataBufferReader_v1 over the current
  /// server buffer, so buffer is null until DecodeObject has run.
  /// </summary>
  public class MatchData : LocalShallowObject<ServerBaseData> {
    private MatchDataBufferReader _bufferReader;

    public MatchData(ServerBaseData serverBaseData)
      : base(serverBaseData) {
    }

    public override void DecodeObject() {
      _bufferReader =  new MatchDataBufferReader_v1(this.serverObject.buffer);
    }

    public MatchDataBufferReader buffer { get { return _bufferReader; } }
  } // MatchData : LocalShallowObject

  /// <summary>
  /// Requests are delegated to policy objects that ConfigureUnauthorizedAuth and
  /// ConfigureAuthorizedAuth swap. Replies are cached by serverId and announced through the events
  /// below.
  /// </summary>
  public class MatchesCache : SessionAuthHolder {
    #region BEGIN EVENTS
    /// <summary>
    /// Each specific event is raised by its own private handler. The two generic events below are
    /// raised by HandleOnMatchResponse according to the reply's error type.
    /// </summary>
    public event System.Action<MultiplayerResponse<Match>> OnMatchesRetrieved;
    public event System.Action<MultiplayerResponse<Match>> OnMatchCreated;
    public event System.Action<MultiplayerResponse<Match>> OnMatchJoined;
    public event System.Action<MultiplayerResponse<Match>> OnMatchResigned;
    public event System.Action<MultiplayerResponse<Match>> OnMatchExpired;
    public event System.Action<MultiplayerResponse<Match>> OnMatchClosed;
    public event System.Action<MultiplayerResponse<Match>> OnTurnClosed;
    public event System.Action<MultiplayerResponse<Match>> OnSlotUpdated;
    /// Generic Callbacks
    public event System.Action<MultiplayerResponse<Match>> OnMatchResponseSuccess;
    public event System.Action<MultiplayerResponse<Match>> OnMatchResponseError;
    #endregion

    /// <summary>
    /// Only StoreInCache adds entries, and it replaces by serverId, so each id appears at most
    /// once.
    /// </summary>
    private List<Match> _matches;

    #region BEGIN POLICIES
    /// <summary>
    /// Query and retrieve share one policy type but are configured separately, so they can behave
    /// differently depending on auth state.
    /// </summary>
    private Multiplayer.Policy.P_QueryMatches _policyQueryMatches;
    private Multiplayer.Policy.P_QueryMatches _policyRetrieveMatches;
    private Multiplayer.Policy.P_CreateMatch _policyCreateMatch;
    private Multiplayer.Policy.P_JoinMatch _policyJoinMatch;
    private Multiplayer.Policy.P_ResignMatch _policyResignMatch;
    private Multiplayer.Policy.P_ExpireMatch _policyExpireMatch;
    private Multiplayer.Policy.P_CloseMatch _policyCloseMatch;
    private Multiplayer.Policy.P_CloseTurn _policyCloseTurn;
    private Multiplayer.Policy.P_UpdateSlot _policyUpdateSlot;
    #endregion

    #region BEGIN CONSTRUCTORS
    /// <summary>
    /// Builds a fresh SessionAuth for this cache.
    /// </summary>
    public MatchesCache()
      : this(new SessionAuth()) {
    }

    public MatchesCache(SessionAuth auth)
      : base(auth) { _matches = new List<Match>(); }
    #endregion

    #region BEGIN AUTH
    /// <summary>
    /// Without authorization only QueryMatches executes; every other policy, including the one for
    /// RetrieveMatches, is a NoExec variant.
    /// </summary>
    protected override void ConfigureUnauthorizedAuth() {
      _policyQueryMatches = new Multiplayer.Policy.P_QueryMatches_Exec();
      _policyRetrieveMatches = new Multiplayer.Policy.P_QueryMatches_NoExec();
      _policyCreateMatch = new Multiplayer.Policy.P_CreateMatch_NoExec();
      _policyJoinMatch = new Multiplayer.Policy.P_JoinMatch_NoExec();
      _policyResignMatch = new Multiplayer.Policy.P_ResignMatch_NoExec();
      _policyExpireMatch = new Multiplayer.Policy.P_ExpireMatch_NoExec();
      _policyCloseMatch = new Multiplayer.Policy.P_CloseMatch_NoExec();
      _policyCloseTurn = new Multiplayer.Policy.P_CloseTurn_NoExec();
      _policyUpdateSlot = new Multiplayer.Policy.P_UpdateSlot_NoExec();
    }

    /// <summary>
    /// Once authorized, every policy is an Exec variant.
    /// </summary>
    protected override void ConfigureAuthorizedAuth() {
      _policyQueryMatches = new Multiplayer.Policy.P_QueryMatches_Exec();
      _policyRetrieveMatches = new Multiplayer.Policy.P_QueryMatches_Exec();
      _policyCreateMatch = new Multiplayer.Policy.P_CreateMatch_Exec();
      _policyJoinMatch = new Multiplayer.Policy.P_JoinMatch_Exec();
      _policyResignMatch = new Multiplayer.Policy.P_ResignMatch_Exec();
      _policyExpireMatch = new Multiplayer.Policy.P_ExpireMatch_Exec();
      _policyCloseMatch = new Multiplayer.Policy.P_CloseMatch_Exec();
      _policyCloseTurn = new Multiplayer.Policy.P_CloseTurn_Exec();
      _policyUpdateSlot = new Multiplayer.Policy.P_UpdateSlot_Exec();
    }
    #endregion

    #region BEGIN PUBLIC METHODS
    /// <summary>
    /// Drops cached matches only; event subscribers and policies stay as they are.
    /// </summary>
    public void Clear() {
      _matches.Clear();
    }

    /// <summary>
    /// Each request hands its policy three callbacks: a private handler for the specific event, the
    /// caller's callback, and HandleOnMatchResponse for the generic events. The requests that
    /// change a match also pass auth.
    /// </summary>
    public void QueryMatches(
        string   matchId       = null,
        string   profileId     = null,
        string   matchType     = null,
        ServerMatchStatus[] statuses        = null,
        ServerMatchStatus[] profileStatuses = null,
        int      page          = 1,
        int      rows          = 10,
        System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyQueryMatches.GetMatches(
        matchId, profileId, matchType, statuses, profileStatuses, page, rows,
        HandleOnRetrieveMatches,
        callback,
        HandleOnMatchResponse
      );
    }

    /// <summary>
    /// Profile-based variant of QueryMatches. Its replies go through the same handler, so they also
    /// land in the cache and raise OnMatchesRetrieved.
    /// </summary>
    public void RetrieveMatches(
        Profile  profile,
        ServerMatchStatus[] statuses        = null,
        ServerMatchStatus[] profileStatuses = null,
        int      page          = 1,
        int      rows          = 10,
        System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyRetrieveMatches.GetMatches(
        profile, statuses, profileStatuses, page, rows,
        HandleOnRetrieveMatches,
        callback,
        HandleOnMatchResponse
      );
    }

    /// <summary>
    /// Created matches are stored in the cache when the reply is handled. Join, resign, expire,
    /// close, turn and slot replies are not cached; they only raise events.
    /// </summary>
    public void CreateMatch(
        Match    match,
        Profile  profile,
      System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyCreateMatch.CreateMatch(
        auth, match, profile,
        HandleOnCreateMatch,
        callback,
        HandleOnMatchResponse
      );
    }

    public void JoinMatch(
        Match    match,
        Profile  profile,
      System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyJoinMatch.JoinMatch(
        auth, match, profile,
        HandleOnJoinMatch,
        callback,
        HandleOnMatchResponse
      );
    }

    public void ResignMatch(
        Match    match,
        Profile  profile,
      System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyResignMatch.ResignMatch(
        auth, match, profile,
        HandleOnResignMatch,
        callback,
        HandleOnMatchResponse
      );
    }

    public void ExpireMatch(
        Match    match,
        Profile  profile,
      System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyExpireMatch.ExpireMatch(
        auth, match, profile,
        HandleOnExpireMatch,
        callback,
        HandleOnMatchResponse
      );
    }

    public void CloseMatch(
        Match    match,
        Profile  profile,
      System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyCloseMatch.CloseMatch(
        auth, match, profile,
        HandleOnCloseMatch,
        callback,
        HandleOnMatchResponse
      );
    }

    /// <summary>
    /// closeMatch, and for UpdateSlot also closeTurn, are forwarded unchanged to the policy.
    /// </summary>
    public void CloseTurn(
        Match    match,
        Profile  profile,
        bool     closeMatch = false,
        System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyCloseTurn.CloseTurn(
        auth, match, profile, closeMatch,
        HandleOnCloseTurn,
        callback,
        HandleOnMatchResponse
      );
    }

    public void UpdateSlot(
        Match    match,
        Profile  profile,
        bool     closeTurn  = false,
        bool     closeMatch = false,
      System.Action<MultiplayerResponse<Match>> callback = null
    ) {
      _policyUpdateSlot.UpdateSlot(
        auth, match, profile, closeTurn, closeMatch,
        HandleOnUpdateSlot,
        callback,
        HandleOnMatchResponse
      );
    }
    #endregion

    #region BEGIN PRIVATE EVENT HANDLERS
    /// <summary>
    /// Caches every returned record before raising the event, so subscribers can already find the
    /// matches through GetMatchByServerId.
    /// </summary>
    private void HandleOnRetrieveMatches(MultiplayerResponse<Match> response) {
      StoreInCache(response.records);
      Utils.Raise(this.OnMatchesRetrieved, response);
    }

    private void HandleOnCreateMatch(MultiplayerResponse<Match> response) {
      StoreInCache(response.records);
      Utils.Raise(this.OnMatchCreated, response);
    }

    private void HandleOnJoinMatch(MultiplayerResponse<Match> response) {
      Utils.Raise(this.OnMatchJoined, response);
    }

    private void HandleOnResignMatch(MultiplayerResponse<Match> response) {
      Utils.Raise(this.OnMatchResigned, response);
    }

    private void HandleOnExpireMatch(MultiplayerResponse<Match> response) {
      Utils.Raise(this.OnMatchExpired, response);
    }

    private void HandleOnCloseMatch(MultiplayerResponse<Match> response) {
      Utils.Raise(this.OnMatchClosed, response);
    }

    private void HandleOnCloseTurn(MultiplayerResponse<Match> response) {
      Utils.Raise(this.OnTurnClosed, response);
    }

    private void HandleOnUpdateSlot(MultiplayerResponse<Match> response) {
      Utils.Raise(this.OnSlotUpdated, response);
    }

    /// <summary>
    /// Routes by error type: NoError raises OnMatchResponseSuccess, and anything else raises
    /// OnMatchResponseError.
    /// </summary>
    private void HandleOnMatchResponse(MultiplayerResponse<Match> response) {
      if (response.error.errorType == ErrorType.NoError) {
        Utils.Raise(this.OnMatchResponseSuccess, response);
      } else {
        Utils.Raise(this.OnMatchResponseError, response);
      }
    }
    #endregion

    #region BEGIN PRIVATE UTIL METHODS
    private void StoreInCache(List<Match> matches) {
      for (int i = 0; i < matches.Count; i++) {
        StoreInCache(matches[i]);
      }
    }

    /// <summary>
    /// An entry with the same serverId is replaced by the new object, otherwise the match is
    /// appended. For example, a re-fetched match X takes X's old slot, so list order is kept.
    /// </summary>
    private void StoreInCache(Match match) {
      var index = GetMatchIndexByServerId(match.serverId);

      if (index > -1) {
        _matches[index] = match;
      } else {
        _matches.Add(match);
      }
    }

    /// <summary>
    /// Returns null when the id is absent, since index -1 fails the bounds check in
    /// GetMatchByIndex.
    /// </summary>
    public Match GetMatchByServerId(string serverId) {
      return GetMatchByIndex(GetMatchIndexByServerId(serverId));
    }

    public Match GetMatchByIndex(int index) {
      return
        (index >= 0 && index < _matches.Count) ? _matches[index] : null;
    }

    private int GetMatchIndexByServerId(string serverId) {
      for (int i = 0; i < _matches.Count; i++) {
        if (_matches[i].serverId == serverId) {
          return i;
        }
      }

      return -1;
    }

    private int GetMatchIndexByUid(ulong uid) {
      for (int i = 0; i < _matches.Count; i++) {
        if (_matches[i].uid == uid) {
          return i;
        }
      }

      return -1;
    }

    public int matchesCount { get { return _matches.Count; } }
    #endregion
  } // MatchesCache : SessionAuthHolder
}
