namespace Multiplayer
{
	/// <summary>
	/// Who the client is for the game server. Three states: anonymous (no facebook id),
	/// unauthorized (facebook id, no server player id yet) and valid (the server player id given
	/// back by /auth).
	/// </summary>
	public class SessionAuth
	{
		private string _playerId;
		private string _facebookId;
		private string _facebookToken;

		/// <summary>
		/// Anonymous: no facebook id, no server player id.
		/// </summary>
		public SessionAuth()
			: this(null, null)
		{
		}

		/// <summary>
		/// Unauthorized, with no token: enough to look up the profiles of that facebook id.
		/// </summary>
		public SessionAuth(string facebookId)
			: this(facebookId, null)
		{
		}

		public SessionAuth(string facebookId, string facebookToken)
		{
			_playerId = null;
			_facebookId = facebookId;
			_facebookToken = facebookToken;
		}

		/// <summary>
		/// Authorized: the facebook data of from plus the server player id. The first argument is
		/// passed as 0 by its callers and is not read.
		/// </summary>
		public SessionAuth(int unused, string playerId, SessionAuth from)
			: this(from != null ? from.facebookId : null, from != null ? from.facebookToken : null)
		{
			_playerId = playerId;
		}

		public string playerId
		{
			get { return _playerId; }
		}

		public string facebookId
		{
			get { return _facebookId; }
		}

		public string facebookToken
		{
			get { return _facebookToken; }
		}

		/// <summary>
		/// True once the server has given a player id.
		/// </summary>
		public bool valid
		{
			get { return !string.IsNullOrEmpty(_playerId); }
		}

		public bool anonymous
		{
			get { return string.IsNullOrEmpty(_facebookId); }
		}
	}
}
