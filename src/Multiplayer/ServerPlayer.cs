/*
 * Player account record with a player id, the facebookId, facebookName and facebookPicUrl values,
 * and created and updated timestamps. Every field is settable, and DeepClone copies them through
 * the copy constructor.
 */
using System;

namespace Multiplayer
{
	public class ServerPlayer : ServerObject<ServerPlayer>
	{
        private string _facebookId;
        private string _facebookName;
        private string _facebookPicUrl;
        private string _created;
        private string _updated;

		public ServerPlayer(string playerId, string facebookId, string facebookName, string facebookPicUrl)
			: this(playerId, facebookId, facebookName, facebookPicUrl, string.Empty, string.Empty)
		{
		}
		
		public ServerPlayer(string playerId, string facebookId, string facebookName, string facebookPicUrl, 
                            string created, string updated)
			: base(playerId)
		{
            _facebookId = facebookId;
            _facebookName = facebookName;
            _facebookPicUrl = facebookPicUrl;
            // A null or empty timestamp becomes the current local time at construction.
            _created = !string.IsNullOrEmpty(created) ? created : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _updated = !string.IsNullOrEmpty(updated) ? updated : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		
		/// <summary>
		/// Takes the strings as they are, so the clone keeps other's timestamps instead of stamping
		/// new ones.
		/// </summary>
		public ServerPlayer(ServerPlayer other)
			: base(other.id)
		{
            _facebookId = other.facebookId;
            _facebookName = other.facebookName;
            _facebookPicUrl = other.facebookPicUrl;
            _created = other.created;
            _updated = other.updated;
		}

        public string facebookId
        {
            get { return _facebookId; }
            set { _facebookId = value; }
        }

        public string facebookName
        {
            get { return _facebookName; }
            set { _facebookName = value; }
        }

        public string facebookPicUrl
        {
            get { return _facebookPicUrl; }
            set { _facebookPicUrl = value; }
        }

        public string created
        {
            get { return _created; }
            set { _created = value; }
        }

        public string updated
        {
            get { return _updated; }
            set { _updated = value; }
        }

		public override ServerPlayer DeepClone()
		{
			return new ServerPlayer(this);
		}

		public override bool compliant 
		{
			// Null, the empty string and INVALID_SERVER_OBJECT_ID give false; any other id gives
			// true.
			get { return !string.IsNullOrEmpty(id) && id != INVALID_SERVER_OBJECT_ID; }
		}
	}
}
