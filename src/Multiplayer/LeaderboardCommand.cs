/*
 * Builds leaderboard API requests. The preset chosen at construction becomes a bit mask, and that
 * mask decides which path, query and JSON body parts OnCommunicationEncoding writes. The
 * constructor turns its arguments into strings and exported server records up front, so encoding
 * only reads stored fields. Responses are decoded into a list of LeaderboardRecord objects held in
 * _response. On completion the instance and static events are raised, first with that response and
 * then with the command itself.
 */
namespace Multiplayer {

    using System;
    using System.Collections.Generic;

    public class LeaderboardCommand : APICommand {
        /// <summary>
        /// Each field is one bit, starting at bit 1, so fields can be combined with OR and tested
        /// one at a time with CheckMask.
        /// </summary>
        [Flags]
        public enum LeaderboardResourceFields {

            Leaderboard = (1 << 1),
            ProfileId = (1 << 2),
            Rank = (1 << 3),
            MatchType = (1 << 4),
            UpdateLBObjects = (1 << 5),
            MatchIdObj = (1 << 6),
            MatchTypeObj = (1 << 7),
            query_profile_ids = (1 << 8),
            Page = (1 << 9),
            Rows = (1 << 10),
        }

        /// <summary>
        /// Each preset is the OR of the fields one request needs. UploadLeaderboard is
        /// 2|4|32|64|128 = 230, and QueryLeaderboard is 2|4|16|256|512|1024 = 1814.
        /// </summary>
        public enum LeaderboardResourcePresets {
            UploadLeaderboard = LeaderboardResourceFields.Leaderboard
                                | LeaderboardResourceFields.ProfileId
                                | LeaderboardResourceFields.UpdateLBObjects
                                | LeaderboardResourceFields.MatchTypeObj
                                | LeaderboardResourceFields.MatchIdObj,

            QueryLeaderboard = LeaderboardResourceFields.Leaderboard
                                | LeaderboardResourceFields.ProfileId
                                | LeaderboardResourceFields.query_profile_ids
                                | LeaderboardResourceFields.MatchType
                                | LeaderboardResourceFields.Page
                                | LeaderboardResourceFields.Rows
        }

        /// <summary>
        /// Static events fire for every leaderboard command that completes, each after the matching
        /// per-instance event.
        /// </summary>
        public static event Action<LeaderboardCommand> OnLeaderboardCommandCompleteBroadcast;
        public static event Action<MultiplayerResponse<LeaderboardRecord>> OnLeaderboardResponseBroadcast;

        public event Action<MultiplayerResponse<LeaderboardRecord>> OnLeaderboardResponse;
        public event Action<LeaderboardCommand> OnLeaderboardCommandComplete;

        private const string PublicID = "LeaderboardCommand";

        /// <summary>
        /// Holds the preset's bits; OnCommunicationEncoding tests it to choose the request parts.
        /// </summary>
        protected int _encMask = 0;

        /// <summary>
        /// Page and rows are kept as query strings and are null when the given number is zero or
        /// negative.
        /// </summary>
        private string _page = null;
        private string _rows = null;
        private string _matchId = null;
        private string _matchType = null;
        private string _profileId = null;
        private string _profileIds = null;
        private string _rank = null;
        /// <summary>
        /// Records in their server form, filled from the caller's list at construction; the list is
        /// empty, never null, when none are given.
        /// </summary>
        private List<ServerLeaderboardRecord> _records = null;

        private MultiplayerResponse<LeaderboardRecord> _response = null;

        public LeaderboardCommand(SessionAuth auth,
                                  string matchId, string matchType,
                                  string profileId, string[] profileIds, string rank,
                                  List<LeaderboardRecord> records, int page, int rows,
                                  LeaderboardResourcePresets encoding,
                                  RequestMethod method)
            : this(PublicID, auth, matchId, matchType, profileId, profileIds, rank, records, page, rows, encoding, method) {
        }

        /// <summary>
        /// Subclasses reach this overload to supply their own command id; the public constructor
        /// fixes it to PublicID.
        /// </summary>
        protected LeaderboardCommand(string commandId, SessionAuth auth,
                                     string matchId, string matchType,
                                     string profileId, string[] profileIds, string rank,
                                     List<LeaderboardRecord> records, int page, int rows,
                                     LeaderboardResourcePresets encoding,
                                     RequestMethod method)
            : base(commandId, "https://server-test.game-server.example/api", method) {

            _encMask = (int)encoding;

            _matchId = matchId;
            _matchType = matchType;
            _profileId = profileId;
            // Profile ids are sent as one comma-separated value, so {"a","b"} gives "a,b"; a null
            // or empty array gives null.
            _profileIds = (profileIds != null && profileIds.Length > 0) ? string.Join(",", profileIds) : null;
            _rank = rank;

            // A positive page such as 3 becomes "3", while 0 becomes null.
            _page = (page > 0) ? page.ToString() : null;
            _rows = (rows > 0) ? rows.ToString() : null;

            _records = new List<ServerLeaderboardRecord>();
            if (records != null) {
                for (int i = 0; i < records.Count; i++) {
                    _records.Add(records[i].Export());
                }
            }
        }

        public static int GetEncodingMask(params LeaderboardResourceFields[] elements) {
            int value = 0;

            for (int i = 0; i < elements.Length; i++) {
                value |= (int)elements[i];
            }

            return value;
        }

        /// <summary>
        /// True only when every bit of the given fields is set in mask. CheckMask(230, ProfileId)
        /// gives 230 &amp; 4 = 4, which is true; CheckMask(230, Page) gives 230 &amp; 512 = 0,
        /// which is false. With no fields the required mask is 0, so the result is true.
        /// </summary>
        public static bool CheckMask(int mask, params LeaderboardResourceFields[] elements) {
            int presetsMask = GetEncodingMask(elements);

            return ((mask & presetsMask) == presetsMask) ? true : false;
        }

        public static LeaderboardCommand Create(SessionAuth auth,
                                                string matchId, string matchType,
                                                string profileId, string[] profileIds, string rank,
                                                List<LeaderboardRecord> records, int page, int rows,
                                                LeaderboardResourcePresets encoding,
                                                RequestMethod method) {
            return new LeaderboardCommand(auth, matchId, matchType, profileId, profileIds, rank, 
                                          records, page, rows, encoding, method);
        }

        /// <summary>
        /// Emits parts in the order of these checks rather than bit order: the /leaderboard path,
        /// then the queries, then the body fields. For QueryLeaderboard (1814) that gives the path
        /// followed by profile_id, profile_ids, match_type, page and rows_per_page. Always returns
        /// NoError.
        /// </summary>
        protected override ConverterError OnCommunicationEncoding(MultiplayerRequest request) {

            if (CheckMask(_encMask, LeaderboardResourceFields.Leaderboard)) {
                Encode_Path_Leaderboard(request);
            }

            if (CheckMask(_encMask, LeaderboardResourceFields.ProfileId)) {
                Encode_Query_ProfileId(request);
            }

            if (CheckMask(_encMask, LeaderboardResourceFields.query_profile_ids)) {
                Encode_Query_ProfileIds(request);
            }

            if (CheckMask(_encMask, LeaderboardResourceFields.Rank)) {
                Encode_Query_Rank(request);
            }

            if (CheckMask(_encMask, LeaderboardResourceFields.MatchType)) {
                Encode_Query_MatchType(request);
            }

            if (CheckMask(_encMask, LeaderboardResourceFields.Page)) {
                Encode_Query_Page(request);
            }

            if (CheckMask(_encMask, LeaderboardResourceFields.Rows)) {
                Encode_Query_Rows(request);
            }

            if (CheckMask(_encMask, LeaderboardResourceFields.UpdateLBObjects)) {
                Encode_Json_LbObjects(request);
            }
            
            if (CheckMask(_encMask, LeaderboardResourceFields.MatchIdObj)) {
                Encode_Json_MatchId(request);
            }
            
            if (CheckMask(_encMask, LeaderboardResourceFields.MatchTypeObj)) {
                Encode_Json_MatchType(request);
            }

            return ConverterError.NoError;
        }

        private void Encode_Path_Leaderboard(MultiplayerRequest request) {
            request.AppendPath("/leaderboard");
        }

        private void Encode_Query_ProfileId(MultiplayerRequest request) {
            request.AppendQuery("profile_id", _profileId);
        }

        private void Encode_Query_ProfileIds(MultiplayerRequest request) {
            request.AppendQuery("profile_ids", _profileIds);
        }

        private void Encode_Query_Rank(MultiplayerRequest request) {
            request.AppendQuery("rank", _rank);
        }

        /// <summary>
        /// Unlike the other query parts, match type is left out when no type was given.
        /// </summary>
        private void Encode_Query_MatchType(MultiplayerRequest request) {
            if (_matchType != null) {
                request.AppendQuery("match_type", _matchType);
            }
        }

        /// <summary>
        /// Sends the exported records as the updatedLeaderboard body field; with no input records
        /// this is an empty list.
        /// </summary>
        private void Encode_Json_LbObjects(MultiplayerRequest request) {

            object recordList = Utils.EncodeLeaderboardRecordsList(_records);

            request.AddBodyField("updatedLeaderboard", recordList);
        }

        private void Encode_Json_MatchId(MultiplayerRequest request) {
            if (_matchId != null) {
                request.AddBodyField("match_id", _matchId);
            }
        }

        /// <summary>
        /// Match id and type go into the body only when set; MatchType and MatchTypeObj both read
        /// _matchType, one as a query and one as a body field.
        /// </summary>
        private void Encode_Json_MatchType(MultiplayerRequest request) {
            if (_matchType != null) {
                request.AddBodyField("match_type", _matchType);
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how paging is sent; the stored value is null when page
        /// was not positive.
        /// </summary>
        protected virtual void Encode_Query_Page(MultiplayerRequest request) {
            request.AppendQuery("page", _page);
        }

        protected virtual void Encode_Query_Rows(MultiplayerRequest request) {
            request.AppendQuery("rows_per_page", _rows);
        }

        /// <summary>
        /// Hands the response, Utils.DecodeLeaderboardRecord and LeaderboardRecord.Create to the
        /// list decoder, which fills _response by reference; its error is returned unchanged.
        /// </summary>
        protected override ConverterError OnCommunicationDecoding(MultiplayerResponse<object> response) {

            var convertError =
                Converters.HTTPJSON.ObjectDecoding.DecodeObjectList<LeaderboardRecord, ServerLeaderboardRecord>(response, ref _response,
                                                                                      Utils.DecodeLeaderboardRecord,
                                                                                      LeaderboardRecord.Create);

            return convertError;
        }

        /// <summary>
        /// Response events run before completion events, and instance events before static ones, so
        /// completion handlers run after response handlers.
        /// </summary>
        protected override void OnCommunicationComplete() {

            this.RaiseEvent<MultiplayerResponse<LeaderboardRecord>>(OnLeaderboardResponse, _response);
            this.RaiseEvent<MultiplayerResponse<LeaderboardRecord>>(OnLeaderboardResponseBroadcast, _response);
            this.RaiseEvent<LeaderboardCommand>(OnLeaderboardCommandComplete, this);
            this.RaiseEvent<LeaderboardCommand>(OnLeaderboardCommandCompleteBroadcast, this);
        }
    }
}
