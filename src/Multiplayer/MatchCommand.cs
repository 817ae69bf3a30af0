/*
 * Builds match API requests, either for one match or for a paged match query. Each constructor
 * stores a mask from MatchResourcePresets. The query constructor always uses QueryMatches with GET
 * and takes its ids and statuses directly. The match constructor instead derives ids, type and an
 * exported server match from a Match and a Profile. OnCommunicationEncoding walks the mask in a
 * fixed order to emit path parts, queries and JSON body fields. The response is decoded into Match
 * objects and delivered through instance and static events.
 */
namespace Multiplayer {
    using System;

    public class MatchCommand : APICommand {
        /// <summary>
        /// One bit per request part, from bit 1 to bit 22; the prefix tells where the part goes:
        /// path, json body or query.
        /// </summary>
        [Flags]
        public enum MatchResourceFields {
            path_match_id = (1 << 1),
            path_turn_id = (1 << 2),
            path_close = (1 << 3),
            path_join = (1 << 4),
            path_resign = (1 << 5),
            path_expire = (1 << 6),

            path_match = (1 << 7),
            path_matches = (1 << 8),

            json_profiles_list = (1 << 9),
            json_invite_list = (1 << 10),
            json_match_data = (1 << 11),
            json_match_type = (1 << 12),
            json_slot_data = (1 << 13),

            query_profile_id = (1 << 14),
            query_close_match = (1 << 15),
            query_close_turn = (1 << 16),

            query_match_id = (1 << 17),
            query_match_type = (1 << 18),
            query_match_statuses = (1 << 19),
            query_profile_statuses = (1 << 20),

            query_page = (1 << 21),
            query_rows = (1 << 22),
        }

        /// <summary>
        /// Each preset ORs the parts one endpoint needs. JoinMatch is path_match 128 | path_join 16
        /// | path_match_id 2 | query_profile_id 16384 = 16530, which encodes /match, the match's
        /// server id, /join and a profile_id query.
        /// </summary>
        public enum MatchResourcePresets {
            RetrieveMatch = MatchResourceFields.path_match | MatchResourceFields.path_match_id,

            CreateMatch = MatchResourceFields.path_match
                        | MatchResourceFields.json_match_type
                        | MatchResourceFields.json_profiles_list
                        | MatchResourceFields.json_invite_list
                        | MatchResourceFields.json_match_data
                        | MatchResourceFields.query_profile_id,

            JoinMatch = MatchResourceFields.path_match
                      | MatchResourceFields.path_join
                      | MatchResourceFields.path_match_id
                      | MatchResourceFields.query_profile_id,

            ResignMatch = MatchResourceFields.path_match
                        | MatchResourceFields.path_resign
                        | MatchResourceFields.path_match_id
                        | MatchResourceFields.query_profile_id,

            ExpireMatch = MatchResourceFields.path_match
                        | MatchResourceFields.path_expire
                        | MatchResourceFields.path_match_id
                        | MatchResourceFields.query_profile_id,

            CloseMatch = MatchResourceFields.path_match
                       | MatchResourceFields.path_close
                       | MatchResourceFields.path_match_id
                       | MatchResourceFields.query_profile_id,

            /// <summary>
            /// CloseTurn is CloseMatch plus path_turn_id. The encoder emits turn parts before
            /// /close, so the path reads /match, the match id, /turn, the last turn's id, then
            /// /close.
            /// </summary>
            CloseTurn = MatchResourceFields.path_match
                      | MatchResourceFields.path_close
                      | MatchResourceFields.path_turn_id
                      | MatchResourceFields.path_match_id
                      | MatchResourceFields.query_profile_id,

            /// <summary>
            /// UpdateTurn sends the last turn's path plus this profile's slot data from that turn
            /// as the body, so the profile must not be null and must have a slot in that turn.
            /// </summary>
            UpdateTurn = MatchResourceFields.path_match
                       | MatchResourceFields.path_turn_id
                       | MatchResourceFields.path_match_id
                       | MatchResourceFields.query_profile_id
                       | MatchResourceFields.json_slot_data,

            /// <summary>
            /// QueryMatches is the only preset with /matches and with the id, type, status and
            /// paging queries; it sets no match id path part, so it needs no Match.
            /// </summary>
            QueryMatches = MatchResourceFields.path_matches
                         | MatchResourceFields.query_profile_id
                         | MatchResourceFields.query_match_id
                         | MatchResourceFields.query_match_type
                         | MatchResourceFields.query_match_statuses
                         | MatchResourceFields.query_profile_statuses
                         | MatchResourceFields.query_page
                         | MatchResourceFields.query_rows
        }

        /// <summary>
        /// Static events fire for every match command that completes, each after the per-instance
        /// event of the same kind.
        /// </summary>
        public static event Action<MatchCommand> OnMatchCommandCompleteBroadcast;
        public static event Action<MultiplayerResponse<Match>> OnMatchResponseBroadcast;

        public event Action<MultiplayerResponse<Match>> OnMatchResponse;
        public event Action<MatchCommand> OnMatchCommandComplete;

        private const string PublicID = "MatchCommand";

        /// <summary>
        /// Mask of MatchResourceFields that decides what OnCommunicationEncoding emits; it is set
        /// once by a constructor.
        /// </summary>
        protected int _encMask = 0;

        /// <summary>
        /// Only the match constructor sets these; path and body encoders read them directly, so
        /// presets that use them need non-null values.
        /// </summary>
        private Profile _profile = null;
        private Match _match = null;

        private string _matchId = null;
        private string _profileId = null;
        private string _matchType = null;
        /// <summary>
        /// Comma-separated status names, which are an empty string, not null, when no statuses are
        /// given.
        /// </summary>
        private string _matchStatuses = null;
        private string _profileStatuses = null;

        /// <summary>
        /// Query strings for paging, null when the given number is zero or negative.
        /// </summary>
        private string _page = null;
        private string _rows = null;

        /// <summary>
        /// Server form of _match, exported at construction; the body encoders read it rather than
        /// _match.
        /// </summary>
        private ServerMatch _serverMatch = null;

        private MultiplayerResponse<Match> _response = null;

        /// <summary>
        /// Query constructor: it takes no SessionAuth, and the request is always a GET with
        /// QueryMatches.
        /// </summary>
        public MatchCommand(string matchId, string profileId, string matchType,
                            ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses,
                            int page, int rows)
            : this(PublicID, 
                   matchId, profileId, matchType, 
                   statuses, profileStatuses, 
                   page, rows) {

        }

        protected MatchCommand(string commandID, string matchId, string profileId, string matchType,
                            ServerMatchStatus[] statuses, ServerMatchStatus[] profileStatuses,
                            int page, int rows) 
            : base(commandID, "https://server-test.game-server.example/api", RequestMethod.Get) { 

            _encMask = (int)MatchResourcePresets.QueryMatches;

            _matchId = matchId;
            _profileId = profileId;
            _matchType = matchType;
            _matchStatuses = GetStatusesQueryValue(statuses);
            _profileStatuses = GetStatusesQueryValue(profileStatuses);

            _page = (page > 0) ? page.ToString() : null;
            _rows = (rows > 0) ? rows.ToString() : null;
        }

        /// <summary>
        /// Single-match constructor: the preset and HTTP method choose the endpoint, and subclasses
        /// pass their own preset through the protected overload.
        /// </summary>
        public MatchCommand(SessionAuth auth, Match match, Profile profile,
                            int page, int rows,
                            MatchResourcePresets encoding,
                            RequestMethod method)
            : this(PublicID, auth, match, profile, page, rows, encoding, method) {
        }

        protected MatchCommand(string commandId, SessionAuth auth, Match match, Profile profile,
                            int page, int rows,
                            MatchResourcePresets encoding,
                            RequestMethod method)
            : base(commandId, "https://server-test.game-server.example/api", method) {

            _encMask = (int)encoding;

            _profile = profile;
            _match = match;

            // Ids, type and the exported match are taken from the objects once, here; a null match
            // or profile leaves the matching values null.
            _matchId = (_match != null) ? _match.serverId : null;
            _profileId = (profile != null) ? _profile.serverId : null;
            _matchType = (_match != null) ? _match.type.ToString() : null;
            _serverMatch = (_match != null) ? _match.Export() : null;

            _page = (page > 0) ? page.ToString() : null;
            _rows = (rows > 0) ? rows.ToString() : null;
        }

        public static MatchCommand Create(SessionAuth auth, Match match, Profile profile, 
                                          int page, int rows,
                                          MatchResourcePresets encoding, RequestMethod method) {
            return new MatchCommand(auth, match, profile, page, rows, encoding, method);
        }

        /// <summary>
        /// ORs the given fields into one int; with no fields the result is 0.
        /// </summary>
        public static int GetEncodingMask(params MatchResourceFields[] elements) {
            int value = 0;

            for (int i = 0; i < elements.Length; i++) {
                value |= (int)elements[i];
            }

            return value;
        }

        /// <summary>
        /// True only when all the given bits are in mask. CheckMask(16530, path_join) is 16530
        /// &amp; 16 = 16, which is true; CheckMask(16530, path_close) is 16530 &amp; 8 = 0, which
        /// is false. An empty field list always passes.
        /// </summary>
        public static bool CheckMask(int mask, params MatchResourceFields[] elements) {
            int presetsMask = GetEncodingMask(elements);

            return ((mask & presetsMask) == presetsMask) ? true : false;
        }

        /// <summary>
        /// Joins status names with commas: each name is followed by a comma and the last comma is
        /// trimmed, so statuses A and B give "A,B". Null or empty input gives an empty string.
        /// </summary>
        public static string GetStatusesQueryValue(ServerMatchStatus[] statuses) {
            string value = string.Empty;

            if (statuses != null && statuses.Length > 0) {
                for (int i = 0; i < statuses.Length; i++) {
                    value += statuses[i].ToString() + ",";
                }

                value = value.TrimEnd(',');
            }

            return value;
        }

        /// <summary>
        /// Emits parts in the order of these checks, not bit order: first the path parts (/match or
        /// /matches, the match id, the turn, then the action segment), then the queries, then the
        /// body fields. That path order is what makes CloseTurn read /match, id, /turn, turn id,
        /// /close. Always returns NoError.
        /// </summary>
        protected override ConverterError OnCommunicationEncoding(MultiplayerRequest request) {

            if (CheckMask(_encMask, MatchResourceFields.path_match)) {
                Encode_Match(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.path_matches)) {
                Encode_Matches(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.path_match_id)) {
                Encode_MatchId(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.path_turn_id)) {
                Encode_TurnId(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.path_close)) {
                Encode_Close(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.path_join)) {
                Encode_Join(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.path_resign)) {
                Encode_Resign(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.path_expire)) {
                Encode_Expire(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_profile_id)) {
                Encode_ProfileId(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_close_turn)) {
                Encode_CloseTurn(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_close_match)) {
                Encode_CloseMatch(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_page)) {
                Encode_Page(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_rows)) {
                Encode_Rows(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_match_id)) {
                Encode_QueryMatchId(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_match_type)) {
                Encode_QueryMatchType(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_match_statuses)) {
                Encode_QueryMatchStatuses(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.query_profile_statuses)) {
                Encode_QueryProfileStatuses(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.json_profiles_list)) {
                Encode_ProfilesList(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.json_invite_list)) {
                Encode_InviteList(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.json_match_data)) {
                Encode_MatchData(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.json_match_type)) {
                Encode_MatchType(request);
            }

            if (CheckMask(_encMask, MatchResourceFields.json_slot_data)) {
                Encode_SlotData(request);
            }

            return ConverterError.NoError;
        }

        private void Encode_Match(MultiplayerRequest request) {
            request.AppendPath("/match");
        }

        private void Encode_Matches(MultiplayerRequest request) {
            request.AppendPath("/matches");
        }

        /// <summary>
        /// Reads the id from _match rather than _matchId, so any preset with path_match_id needs a
        /// non-null match.
        /// </summary>
        private void Encode_MatchId(MultiplayerRequest request) {
            request.AppendPath(_match.serverId);
        }

        /// <summary>
        /// Body parts read _serverMatch, so they need the match constructor with a non-null match.
        /// </summary>
        private void Encode_ProfilesList(MultiplayerRequest request) {

            object profileJoinList = Utils.EncodeJoinListObject(_serverMatch.joinList);

            request.AddBodyField("profiles_list", profileJoinList);
        }

        private void Encode_InviteList(MultiplayerRequest request) {

            object profileList = Utils.EncodeInviteListObject(_serverMatch.inviteList);

            request.AddBodyField("invite_list", profileList);
        }

        private void Encode_MatchData(MultiplayerRequest request) {

            object dataObject = Utils.EncodeDataObject(_serverMatch.matchData);

            request.AddBodyField("match_data", dataObject);
        }

        /// <summary>
        /// Uses the last turn, so with turnsCount 3 it reads index 2; the match needs at least one
        /// turn.
        /// </summary>
        private void Encode_TurnId(MultiplayerRequest request) {
            request.AppendPath("/turn");
            request.AppendPath(_match.GetTurnByIndex(_match.turnsCount - 1).serverId);
        }

        private void Encode_ProfileId(MultiplayerRequest request) {
            request.AppendQuery("profile_id", _profileId);
        }

        private void Encode_Close(MultiplayerRequest request) {
            request.AppendPath("/close");
        }

        /// <summary>
        /// Sends a fixed value of 1 as a flag.
        /// </summary>
        private void Encode_CloseMatch(MultiplayerRequest request) {
            request.AppendQuery("close_match", "1");
        }

        private void Encode_CloseTurn(MultiplayerRequest request) {
            request.AppendQuery("close_turn", "1");
        }

        private void Encode_Join(MultiplayerRequest request) {
            request.AppendPath("/join");
        }

        private void Encode_Resign(MultiplayerRequest request) {
            request.AppendPath("/resign");
        }

        private void Encode_Expire(MultiplayerRequest request) {
            request.AppendPath("/expire");
        }
        
        /// <summary>
        /// Finds this profile's slot in the last turn of the exported match and sends its slotData;
        /// _profile and that slot must exist.
        /// </summary>
        private void Encode_SlotData(MultiplayerRequest request) {

            var turn = _serverMatch.GetTurnByIndex(_serverMatch.turnsCount - 1);
            var slot = turn.GetSlotByProfileId(_profile.serverId);

            object dataObject = Utils.EncodeDataObject(slot.slotData);

            request.AddBodyField("slot_data", dataObject);
        }

        /// <summary>
        /// Sends the exported match's type value itself, while the type query uses the string form
        /// kept in _matchType.
        /// </summary>
        private void Encode_MatchType(MultiplayerRequest request) {
            request.AddBodyField("type", (object)_serverMatch.type);
        }

        private void Encode_Page(MultiplayerRequest request) {
            request.AppendQuery("page", _page);
        }

        private void Encode_Rows(MultiplayerRequest request) {
            request.AppendQuery("rows_per_page", _rows);
        }

        /// <summary>
        /// Query filters read the stored strings, which come from the match in the match
        /// constructor and from the arguments in the query constructor.
        /// </summary>
        private void Encode_QueryMatchId(MultiplayerRequest request) {
            request.AppendQuery("id", _matchId);
        }

        private void Encode_QueryMatchType(MultiplayerRequest request) {
            request.AppendQuery("type", _matchType);
        }

        private void Encode_QueryMatchStatuses(MultiplayerRequest request) {
            request.AppendQuery("statuses", _matchStatuses);
        }

        private void Encode_QueryProfileStatuses(MultiplayerRequest request) {
            request.AppendQuery("profile_statuses", _profileStatuses);
        }

        /// <summary>
        /// Hands the response, Utils.DecodeMatchObject and Match.Create to the list decoder, which
        /// fills _response by reference; the decoder's error is returned unchanged.
        /// </summary>
        protected override ConverterError OnCommunicationDecoding(MultiplayerResponse<object> response) {

            var convertError = 
                Converters.HTTPJSON.ObjectDecoding.DecodeObjectList<Match, ServerMatch>(response, ref _response,
                                                                                         Utils.DecodeMatchObject,
                                                                                         Match.Create);

            return convertError;
        }

        /// <summary>
        /// Response events run before completion events, and instance events before static ones, so
        /// completion handlers run after response handlers.
        /// </summary>
        protected override void OnCommunicationComplete() {

            this.RaiseEvent<MultiplayerResponse<Match>>(OnMatchResponse, _response);
            this.RaiseEvent<MultiplayerResponse<Match>>(OnMatchResponseBroadcast, _response);
            this.RaiseEvent<MatchCommand>(OnMatchCommandComplete, this);
            this.RaiseEvent<MatchCommand>(OnMatchCommandCompleteBroadcast, this);
        }
    }
}
