using System;
using System.Collections.Generic;

using Multiplayer.Policy;

namespace Multiplayer
{
	/// <summary>
	/// One player's connection to the game server. Connect signs in through /auth; its reply turns
	/// the facebook auth into an authorized one and moves the profile and match caches to their
	/// authorized policies. Push registration and leaderboard upload run only while connected.
	/// </summary>
	public class Session : SessionAuthHolder
	{
		private Player _player;
		private ProfilesCache _profiles;
		private MatchesCache _matches;
		private bool _connected;
		private bool _pushRegistered;

		private P_Connect _policyConnect;
		private P_PushRegistration _policyPushRegistration;
		private P_QueryLeaderboard _policyQueryLeaderboard;
		private P_UploadLeaderboard _policyUploadLeaderboard;

		/// <summary>
		/// The caches share the session's auth; they start unauthorized, like the session.
		/// </summary>
		public Session(SessionAuth auth, Player player)
			: base(auth)
		{
			_player = player;
			_profiles = new ProfilesCache(this.auth);
			_matches = new MatchesCache(this.auth);
			_connected = false;
			_pushRegistered = false;
		}

		#region Auth
		protected override void ConfigureUnauthorizedAuth()
		{
			_policyConnect = new P_Connect_Exec();
			_policyPushRegistration = new P_PushRegistration_NoExec();
			_policyQueryLeaderboard = new P_QueryLeaderboard_Exec();
			_policyUploadLeaderboard = new P_UploadLeaderboard_NoExec();
		}

		/// <summary>
		/// Once authorized, Connect is dropped until Disconnect.
		/// </summary>
		protected override void ConfigureAuthorizedAuth()
		{
			_policyConnect = new P_Connect_NoExec();
			_policyPushRegistration = new P_PushRegistration_Exec();
			_policyQueryLeaderboard = new P_QueryLeaderboard_Exec();
			_policyUploadLeaderboard = new P_UploadLeaderboard_Exec();
		}
		#endregion

		#region Public methods
		/// <summary>
		/// The session's own handler runs before callback, so callback already sees connected,
		/// playerId and the authorized caches. callback is called on failure too.
		/// </summary>
		public void Connect(Action<MultiplayerResponse<Player>> callback = null)
		{
			_policyConnect.Connect(_player, auth, HandleOnConnect, callback);
		}

		/// <summary>
		/// Back to the facebook-only auth: the caches return to their unauthorized policies and
		/// keep what they hold.
		/// </summary>
		public void Disconnect()
		{
			_connected = false;
			_pushRegistered = false;
			SetAuth(new SessionAuth(auth.facebookId, auth.facebookToken));
			_profiles.SetAuth(auth);
			_matches.SetAuth(auth);
		}

		public void RegisterPush(string token, string countryCode, Action<MultiplayerResponse<Player>> callback)
		{
			_policyPushRegistration.Register(_player, auth, token, countryCode, HandleOnPushRegistration, callback);
		}

		/// <summary>
		/// page and rows of 0 are left out of the query.
		/// </summary>
		public void DownloadLeaderboard(string matchType, string profileId, string[] profileIds, string rank, int page, int rows, Action<MultiplayerResponse<LeaderboardRecord>> callback)
		{
			_policyQueryLeaderboard.Query(matchType, profileId, profileIds, rank, page, rows, callback);
		}

		/// <summary>
		/// The records are uploaded for the match as the given profile; an offline match's
		/// invalid id is left out of the request by the policy.
		/// </summary>
		public void UploadLeaderboard(Profile profile, Match match, List<LeaderboardRecord> records, Action<MultiplayerResponse<LeaderboardRecord>> callback)
		{
			_policyUploadLeaderboard.Upload(auth, profile.serverId, match.serverId, match.type.ToString(), records, callback);
		}
		#endregion

		#region Public properties
		public bool connected
		{
			get { return _connected; }
		}

		/// <summary>
		/// The server player id; null until connected.
		/// </summary>
		public string playerId
		{
			get { return auth.playerId; }
		}

		public Player player
		{
			get { return _player; }
		}

		public ProfilesCache profiles
		{
			get { return _profiles; }
		}

		public MatchesCache matches
		{
			get { return _matches; }
		}

		public bool pushRegistered
		{
			get { return _pushRegistered; }
		}
		#endregion

		#region Private event handlers
		/// <summary>
		/// The first row is the server player: its id becomes the session's player id, as in
		/// SessionAuthConverter.Decode.
		/// </summary>
		private void HandleOnConnect(MultiplayerResponse<Player> response)
		{
			if (response == null || response.hasError || response.records.Count <= 0)
				return;

			_player = response.records[0];
			SetAuth(new SessionAuth(0, _player.serverId, auth));
			_profiles.SetAuth(auth);
			_matches.SetAuth(auth);
			_connected = true;
		}

		private void HandleOnPushRegistration(MultiplayerResponse<Player> response)
		{
			if (response != null && !response.hasError)
				_pushRegistered = true;
		}
		#endregion
	}
}
