/*
 * Profile tied to a player id, carrying status, level, a freezed flag, the facebookId,
 * facebookName and facebookPicUrl values, timestamps and its own ServerBaseData. Constructors that
 * take only player details set the profile id to INVALID_PROFILE_ID, ACTIVE status, freezed false
 * and a fresh version 1, 32-byte data block. Such a profile is not compliant until its id is set.
 * The copy constructor, which DeepClone uses, also carries over level and copies the profile data.
 */
using System;

namespace Multiplayer
{
	public class ServerProfile : ServerObject<ServerProfile>
	{
		/// <summary>
		/// Both constants hold the same string, so compliant, which compares against
		/// INVALID_PLAYER_ID, also rejects the INVALID_PROFILE_ID placeholder that the constructors
		/// use.
		/// </summary>
		public const string	INVALID_PLAYER_ID 	= "invalid-id";
        public const string INVALID_PROFILE_ID  = "invalid-id";

        private string _playerId;
        private ServerProfileStatus _status;
        private ServerBaseData _profileData;
        private int _level;

        private string _facebookId;
        private string _facebookName;
        private string _facebookPicUrl;
        private bool _freezed;
        private string _created;
        private string _updated;

        /// <summary>
        /// The player's id goes into playerId, not into the profile id; the player's facebookId,
        /// facebookName and facebookPicUrl are taken over.
        /// </summary>
        public ServerProfile(ServerPlayer serverPlayer)
            : this(serverPlayer.id, INVALID_PROFILE_ID, ServerProfileStatus.ACTIVE, null, 
                   serverPlayer.facebookId, serverPlayer.facebookName, serverPlayer.facebookPicUrl,
                   false, 
                   string.Empty, string.Empty)
        {
        }

        public ServerProfile(string playerId)
            : this(playerId, INVALID_PROFILE_ID, ServerProfileStatus.ACTIVE, null,
                   string.Empty, string.Empty, string.Empty, false, 
                   string.Empty, string.Empty)
        {
        }

        public ServerProfile(string playerId, string facebookId, string facebookName, string facebookPicUrl)
            : this(playerId, INVALID_PROFILE_ID, ServerProfileStatus.ACTIVE, null,
                   facebookId, facebookName, facebookPicUrl, false,
                   string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// The only constructor that sets the profile id; level is not a parameter and starts at 0,
		/// whereas the copy constructor carries it over.
		/// </summary>
		public ServerProfile(string playerId, string profileId, ServerProfileStatus status, ServerBaseData profileData,
                             string facebookId, string facebookName, string facebookPicUrl, bool freezed,
                             string created, string updated)
			: base(profileId)
		{
            _playerId = playerId;
            _status = status;
            _facebookId = facebookId;
            _facebookName = facebookName;
            _facebookPicUrl = facebookPicUrl;
            _freezed = freezed;
            _created = !string.IsNullOrEmpty(created) ? created : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _updated = !string.IsNullOrEmpty(updated) ? updated : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Given data is copied rather than shared; null gets version 1 with a 32-byte buffer.
            _profileData = profileData != null ? new ServerBaseData(profileData) : new ServerBaseData(1, 32);
		}

        public ServerProfile(ServerProfile other)
            : base(other.id)
        {
            _playerId = other.playerId;
            _level = other.level;
            _status = other.status;
            _facebookId = other.facebookId;
            _facebookName = other.facebookName;
            _facebookPicUrl = other.facebookPicUrl;
            _freezed = other.freezed;
            _created = other.created;
            _updated = other.updated;
            // The profile data gets its own field dictionary, so SetField on the clone's data does
            // not touch other's.
            _profileData = new ServerBaseData(other.profileData);
        }

        public override bool compliant
        {
            // Any id other than the placeholder passes, including null or empty.
            get { return id != INVALID_PLAYER_ID; }
        }

        public string playerId
        {
            get { return _playerId; }
        }

        public ServerProfileStatus status
        {
            get { return _status; }
			set { _status = value; }
        }

        public string facebookId
        {
            get { return _facebookId; }
        }

        public string facebookName
        {
            get { return _facebookName; }
        }

        public string facebookPicUrl
        {
            get { return _facebookPicUrl; }
        }

        public bool freezed
        {
            get { return _freezed; }
        }

        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        public string created
        {
            get { return _created; }
        }

        public string updated
        {
            get { return _updated; }
        }

        public ServerBaseData profileData
        {
            get { return _profileData; }
        }

        public override ServerProfile DeepClone()
        {
            return new ServerProfile(this);
        }
    }
}
