/*
 * Shared base for player and profile commands. Each constructor stores the IDs, exported objects
 * and paging values for one kind of call and picks a bit mask of ResourceFields.
 * OnCommunicationEncoding then tests the mask bit by bit in a fixed order (paths first, then query
 * strings, then JSON body fields) and calls the matching private encoder, which reads the fields
 * the constructor filled. Subclasses pick a preset through a constructor, or edit the protected
 * mask after the base constructor has set it.
 */
using System.Collections.Generic;

namespace Multiplayer {

    public abstract class PlayerProfileCommand : APICommand {

        /// <summary>
        /// Each member is a single power-of-two bit, from 2 up to 4194304, so a set of fields is
        /// stored as their bitwise OR in one int; the value 1 is not used.
        /// </summary>
        public enum ResourceFields {
            path_auth = 2,
            path_player = 4,
            path_players = 8,
            path_player_id = 16,
            path_push = 32,
            path_profile = 64,
            path_profiles = 128,
            path_profile_id = 256,
            json_profile_object = 512,
            json_player_object = 1024,
            json_player_data = 2048,
            json_auth_data = 4096,
            json_notifications_data = 8192,
            query_id = 16384,
            query_player_id = 32768,
            query_profile_id = 65536,
            query_profile_ids = 131072,
            query_facebook_id = 262144,
            query_level = 524288,
            query_disable_already_invited = 1048576,
            query_page = 2097152,
            query_rows = 4194304
        }

        /// <summary>
        /// Each preset is an OR of ResourceFields bits. For example, UpdatePlayer 1044 = 1024 + 16
        /// + 4 gives path_player, path_player_id and json_player_object, and QueryPlayers 278536 =
        /// 262144 + 16384 + 8 gives path_players plus the id and facebook_id queries.
        /// </summary>
        public enum PlayerResourcePresets {
            CreatePlayer = 1028,
            UpdatePlayer = 1044,
            RetrievePlayer = 20,
            AuthPlayer = 6146,
            UpdatePlayerPush = 8244,
            QueryPlayers = 278536
        }

        /// <summary>
        /// CreateProfile 596 = 512 + 64 + 16 + 4 gives path_player, path_player_id, path_profile
        /// and the profile JSON, and UpdateProfile 852 is that plus path_profile_id (256).
        /// QueryProfiles 8355968 is path_profiles (128) plus every query bit from query_player_id
        /// to query_rows, leaving out query_id.
        /// </summary>
        public enum ProfileResourcePresets {
            CreateProfile = 596,
            UpdateProfile = 852,
            RetrieveProfile = 340,
            RetrieveProfiles = 6291604,
            QueryProfiles = 8355968
        }

        /// <summary>
        /// Decides which encoders run; it is protected so subclasses can add or replace bits after
        /// the base constructor has assigned a preset.
        /// </summary>
        protected int _encMask;

        /// <summary>
        /// Read directly by the player-ID path encoder and by the auth JSON encoder, so presets
        /// that use those bits need it non-null.
        /// </summary>
        private SessionAuth _auth;
        private Profile _profile;
        private Player _player;

        /// <summary>
        /// Sent by the id and player_id query encoders; the player-ID path encoder uses
        /// _auth.playerId instead.
        /// </summary>
        private string _playerId;
        private string _iosToken;
        private string _androidToken;
        private string _pushLanguage;
        private string _profileId;
        /// <summary>
        /// Comma-joined list of IDs, or null when none were given.
        /// </summary>
        private string _profileIds;
        private string _facebookId;
        private string _level;
        private string _disableAlreadyInvited;
        /// <summary>
        /// Paging values held as strings, null when the caller passed zero or less.
        /// </summary>
        private string _page;
        private string _rows;

        /// <summary>
        /// Result of profile.Export(), read for the profile-ID path and the profile JSON body; null
        /// when no profile was given.
        /// </summary>
        private ServerProfile _serverProfile;
        private ServerPlayer _serverPlayer;

        /// <summary>
        /// Player query sent as GET with the QueryPlayers mask; a page of 0 becomes null, and a
        /// page of 3 becomes "3".
        /// </summary>
        protected PlayerProfileCommand(string commandId, string playerId, string facebookId, int page, int rows) :
            base(commandId, "http://server-test.example/api", RequestMethod.Get) {
            
            _encMask = (int)PlayerResourcePresets.QueryPlayers;
            
            _playerId = playerId;
            _facebookId = facebookId;
            _page = (page > 0) ? page.ToString() : null;
            _rows = (rows > 0) ? rows.ToString() : null;
        }

        /// <summary>
        /// Push-token update sent as POST. The player ID falls back from the player's serverId to a
        /// valid auth's playerId, and then to null.
        /// </summary>
        protected PlayerProfileCommand(string commandId, SessionAuth auth, Player player, string iosToken, string androidToken, string pushLanguage) : 
            base(commandId, "http://server-test.example/api", RequestMethod.Post) {
            
            _encMask = (int)PlayerResourcePresets.UpdatePlayerPush;
            
            _auth = auth;
            _player = player;
            _playerId = (player != null) ? player.serverId : ((auth != null && auth.valid) ? auth.playerId : null);
            _serverPlayer = (player != null) ? player.Export() : null;
            _iosToken = iosToken;
            _androidToken = androidToken;
            _pushLanguage = pushLanguage;
            _page = null;
            _rows = null;

        }

        /// <summary>
        /// Player call whose preset and HTTP method come from the caller; the player ID and paging
        /// are resolved by the same rules as the constructors above.
        /// </summary>
        protected PlayerProfileCommand(string commandId, SessionAuth auth, Player player, int page, int rows, PlayerResourcePresets encoding, RequestMethod method) : 
            base(commandId, "http://server-test.example/api", method) {
            
            _encMask = (int)encoding;
            
            _auth = auth;
            _player = player;
            _playerId = (player != null) ? player.serverId : ((auth != null && auth.valid) ? auth.playerId : null);
            _serverPlayer = (player != null) ? player.Export() : null;
            _page = (page > 0) ? page.ToString() : null;
            _rows = (rows > 0) ? rows.ToString() : null;
        }
        
        /// <summary>
        /// Profile query sent as GET with the QueryProfiles mask. The IDs {"a", "b"} become "a,b",
        /// while a null or empty array becomes null.
        /// </summary>
        protected PlayerProfileCommand(string commandId, string playerId, string profileId, string[] profileIds, string facebookId, string level, string disableAlreadyInvited, int page, int rows) : 
            base(commandId, "http://server-test.example/api", RequestMethod.Get) {
            
            _encMask = (int)ProfileResourcePresets.QueryProfiles;
            
            _playerId = playerId;
            _profileId = profileId;
            _profileIds = (profileIds != null && profileIds.Length > 0) ? string.Join(",", profileIds) : null;
            _facebookId = facebookId;
            _level = level;
            _disableAlreadyInvited = disableAlreadyInvited;
            _page = (page > 0) ? page.ToString() : null;
            _rows = (rows > 0) ? rows.ToString() : null;
        }

        /// <summary>
        /// Profile call with a preset and method chosen by the caller. The player ID comes from the
        /// profile, or else from a valid auth; the Facebook ID is taken only from an auth that is
        /// not anonymous.
        /// </summary>
        protected PlayerProfileCommand(string commandId, SessionAuth auth, Profile profile, int page, int rows, ProfileResourcePresets encoding, RequestMethod method) : 
            base(commandId, "http://server-test.example/api", method) {
            
            _encMask = (int)encoding;
            
            _auth = auth;
            _playerId = (profile != null) ? profile.playerId : ((auth != null && auth.valid) ? auth.playerId : null);
            _profileId = (profile != null) ? profile.serverId : null;
            _profileIds = null;
            _facebookId = (auth != null && !auth.anonymous) ? auth.facebookId : null;
            _level = (profile != null) ? profile.level.ToString() : null;
            _disableAlreadyInvited = null;
            _serverProfile = (profile != null) ? profile.Export() : null;
            _page = (page > 0) ? page.ToString() : null;
            _rows = (rows > 0) ? rows.ToString() : null;
        }

        /// <summary>
        /// ORs the given bits together; with no arguments the mask is 0.
        /// </summary>
        public static int GetEncodingMask(params ResourceFields[] elements) {
            int mask = 0;
            for (int i = 0; i < elements.Length; i++) {
                mask |= (int)elements[i];
            }
            return mask;
        }
        
        /// <summary>
        /// True only when every listed bit is set. For example, CheckMask(852, path_profile_id)
        /// gives 852 &amp; 256 = 256, so true. With no fields listed, the expected mask is 0 and
        /// the result is always true.
        /// </summary>
        public static bool CheckMask(int mask, params ResourceFields[] elements) {
            int expectedMask = GetEncodingMask(elements);
            return ((mask & expectedMask) == expectedMask);
        }

        /// <summary>
        /// The order of the checks fixes the order of the appended path segments. UpdateProfile
        /// (852) appends /player, the auth player ID, /profile and the profile ID, then merges the
        /// profile JSON into the body.
        /// </summary>
        protected override ConverterError OnCommunicationEncoding(MultiplayerRequest request) {
            // Paths
            if (CheckMask(_encMask, ResourceFields.path_auth)) { Encode_Path_Auth(request); }
            if (CheckMask(_encMask, ResourceFields.path_player)) { Encode_Path_Player(request); }
            if (CheckMask(_encMask, ResourceFields.path_players)) { Encode_Path_Players(request); }
            if (CheckMask(_encMask, ResourceFields.path_player_id)) { Encode_Path_PlayerId(request); }
            if (CheckMask(_encMask, ResourceFields.path_push)) { Encode_Path_Push(request); }
            if (CheckMask(_encMask, ResourceFields.path_profile)) { Encode_Path_Profile(request); }
            if (CheckMask(_encMask, ResourceFields.path_profiles)) { Encode_Path_Profiles(request); }
            if (CheckMask(_encMask, ResourceFields.path_profile_id)) { Encode_Path_ProfileId(request); }
            // Queries
            if (CheckMask(_encMask, ResourceFields.query_id)) { Encode_Query_Id(request); }
            if (CheckMask(_encMask, ResourceFields.query_player_id)) { Encode_Query_PlayerId(request); }
            if (CheckMask(_encMask, ResourceFields.query_profile_id)) { Encode_Query_ProfileId(request); }
            if (CheckMask(_encMask, ResourceFields.query_profile_ids)) { Encode_Query_ProfileIds(request); }
            if (CheckMask(_encMask, ResourceFields.query_facebook_id)) { Encode_Query_FacebookId(request); }
            if (CheckMask(_encMask, ResourceFields.query_level)) { Encode_Query_Level(request); }
            if (CheckMask(_encMask, ResourceFields.query_disable_already_invited)) { Encode_Query_DisableInvited(request); }
            if (CheckMask(_encMask, ResourceFields.query_page)) { Encode_Query_Page(request); }
            if (CheckMask(_encMask, ResourceFields.query_rows)) { Encode_Query_Rows(request); }
            // Json
            if (CheckMask(_encMask, ResourceFields.json_profile_object)) { Encode_Json_ProfileObject(request); }
            if (CheckMask(_encMask, ResourceFields.json_player_object)) { Encode_Json_PlayerObject(request); }
            if (CheckMask(_encMask, ResourceFields.json_player_data)) { Encode_Json_PlayerData(request); }
            if (CheckMask(_encMask, ResourceFields.json_auth_data)) { Encode_Json_AuthData(request); }
            if (CheckMask(_encMask, ResourceFields.json_notifications_data)) { Encode_Json_NotificationsData(request); }
            // Always NoError, since no encoder reports failure.
            return ConverterError.NoError;
        }

        // ////////
        // PATHS //
        // ////////

        private void Encode_Path_Auth(MultiplayerRequest request) {
            request.AppendPath("/auth");
        }

        private void Encode_Path_Player(MultiplayerRequest request) {
            request.AppendPath("/player");
        }

        private void Encode_Path_Players(MultiplayerRequest request) {
            request.AppendPath("/players");
        }

        private void Encode_Path_PlayerId(MultiplayerRequest request) {
            // Reads _auth rather than _playerId, so it needs _auth to be non-null.
            request.AppendPath(_auth.playerId);
        }

        private void Encode_Path_Push(MultiplayerRequest request) {
            request.AppendPath("/push");
        }

        private void Encode_Path_Profile(MultiplayerRequest request) {
            request.AppendPath("/profile");
        }

        private void Encode_Path_Profiles(MultiplayerRequest request) {
            request.AppendPath("/profiles");
        }

        private void Encode_Path_ProfileId(MultiplayerRequest request) {
            // Needs _serverProfile, which is null when the command was built without a profile.
            request.AppendPath(_serverProfile.id);
        }

        // ///////
        // JSON //
        // ///////

        private void Encode_Json_ProfileObject(MultiplayerRequest request) {
            Dictionary<string, object> json = Utils.EncodeProfileObject(_serverProfile);
            // The profile fields are merged at the top level of the body, not nested under a key.
            request.AddBodyFields(json);
        }

        private void Encode_Json_PlayerObject(MultiplayerRequest request) {
            Dictionary<string, object> json = Utils.EncodePlayerObject(_serverPlayer);
            request.AddBodyFields(json);
        }

        private void Encode_Json_PlayerData(MultiplayerRequest request) {
            // Same player JSON as the object encoder, but nested under the "player" key instead of
            // merged into the body.
            object json = Utils.EncodePlayerObject(_serverPlayer);
            request.AddBodyField("player", json);
        }
        
        private void Encode_Json_AuthData(MultiplayerRequest request) {
            // Nested under "auth_data"; AuthPlayer (6146) sends it together with the nested player
            // JSON.
            object json = Utils.EncodeAuthObject(_auth);
            request.AddBodyField("auth_data", json);
        }

        private void Encode_Json_NotificationsData(MultiplayerRequest request) {
            object json = Utils.EncodeNotificationsObject(_iosToken, _androidToken, _pushLanguage);
            request.AddBodyField("notifications", json);
        }

        // ///////////////
        // QUERY STRINGS //
        // ///////////////
        
        private void Encode_Query_Id(MultiplayerRequest request) {
            // The "id" query carries the same player ID as player_id.
            request.AppendQuery("id", _playerId);
        }

        private void Encode_Query_PlayerId(MultiplayerRequest request) {
            request.AppendQuery("player_id", _playerId);
        }

        private void Encode_Query_ProfileId(MultiplayerRequest request) {
            request.AppendQuery("profile_id", _profileId);
        }

        private void Encode_Query_ProfileIds(MultiplayerRequest request) {
            request.AppendQuery("profile_ids", _profileIds);
        }
        
        private void Encode_Query_FacebookId(MultiplayerRequest request) {
            request.AppendQuery("facebook_id", _facebookId);
        }
        
        private void Encode_Query_Level(MultiplayerRequest request) {
            request.AppendQuery("level", _level);
        }
        
        private void Encode_Query_DisableInvited(MultiplayerRequest request) {
            request.AppendQuery("disable_already_invited", _disableAlreadyInvited);
        }

        private void Encode_Query_Page(MultiplayerRequest request) {
            request.AppendQuery("page", _page);
        }

        private void Encode_Query_Rows(MultiplayerRequest request) {
            // The row count is sent under the name rows_per_page.
            request.AppendQuery("rows_per_page", _rows);
        }

    }

}
