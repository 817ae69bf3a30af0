/*
 * Keeps a local list of player profiles, filled from the responses of server requests that are run
 * through swappable policy objects. Each public request method hands its policy three handlers:
 * one that stores the returned records and raises a specific event, the caller's optional
 * callback, and a shared handler that raises a success or error event. The Configure overrides
 * pick an executing or non-executing variant of each policy for anonymous, unauthorized and
 * authorized auth states. Cached profiles are matched by serverId, so a returned profile replaces
 * an older entry with the same id instead of adding a second one.
 */
using System;
using System.Collections.Generic;

using Multiplayer.Policy;

namespace Multiplayer
{
	public class ProfilesCache : SessionAuthHolder
	{
		public event Action<MultiplayerResponse<Profile>> OnProfilesRetrieved;
		public event Action<MultiplayerResponse<Profile>> OnProfileSynced;

		public event Action<MultiplayerResponse<Profile>> OnProfileResponseSuccess;
		public event Action<MultiplayerResponse<Profile>> OnProfileResponseError;

		/// <summary>
		/// Only StoreInCache adds entries, so at most one entry per serverId, unless one batch or
		/// list holds two profiles with the same serverId; Clear empties it.
		/// </summary>
		private List<Profile> _profiles;
		
		protected P_QueryProfiles _policyQueryProfiles;
		protected P_QueryRandomProfiles _policyQueryRandomProfiles;
		protected P_RetrieveProfiles _policyRetrieveProfiles;
		protected P_SyncProfile _policySyncProfile;

		public ProfilesCache() : this(new SessionAuth()) { }
		public ProfilesCache(Player player) : this(new SessionAuth(player.facebookId)) { }
		public ProfilesCache(SessionAuth auth) : base(auth)
		{
			_profiles = new List<Profile>();
		}

		/// <summary>
		/// Anonymous: only the two query policies execute; sync and retrieve use no-exec variants.
		/// </summary>
		protected override void ConfigureAnonymousAuth()
		{
			_policySyncProfile = new P_SyncProfile_NoExec();
			_policyQueryProfiles = new P_QueryProfiles_Exec();
			_policyQueryRandomProfiles = new P_QueryRandomProfiles_Exec();
			_policyRetrieveProfiles = new P_RetrieveProfiles_NoExec();
		}

		/// <summary>
		/// Unauthorized: retrieving is allowed as well, but syncing still uses the no-exec variant.
		/// </summary>
		protected override void ConfigureUnauthorizedAuth()
		{
			_policySyncProfile = new P_SyncProfile_NoExec();
			_policyQueryProfiles = new P_QueryProfiles_Exec();
			_policyQueryRandomProfiles = new P_QueryRandomProfiles_Exec();
			_policyRetrieveProfiles = new P_RetrieveProfiles_Exec();
		}

		/// <summary>
		/// Authorized: all four policies use their executing variants.
		/// </summary>
		protected override void ConfigureAuthorizedAuth()
		{
			_policySyncProfile = new P_SyncProfile_Exec();
			_policyQueryProfiles = new P_QueryProfiles_Exec();
			_policyQueryRandomProfiles = new P_QueryRandomProfiles_Exec();
			_policyRetrieveProfiles = new P_RetrieveProfiles_Exec();
		}

		public void Clear()
		{
			_profiles.Clear();
		}

		public void QueryRandomProfiles(string excludeProfileId = null, string level = null, bool disableAlreadyInvited = false, int page = 1, int rows = 10, Action<MultiplayerResponse<Profile>> callback = null)
		{
			// Results go through HandleOnRetrieveProfiles, so random profiles are cached and raise
			// OnProfilesRetrieved just like retrieved ones.
			_policyQueryRandomProfiles.GetProfiles(excludeProfileId, level, disableAlreadyInvited, page, rows, HandleOnRetrieveProfiles, callback, HandleOnProfileResponse);
		}

		public void QueryProfiles(string playerId = null, string profileId = null, string[] profileIds = null, string facebookId = null, string level = null, int page = 1, int rows = 10, Action<MultiplayerResponse<Profile>> callback = null)
		{
			_policyQueryProfiles.GetProfiles(playerId, profileId, profileIds, facebookId, level, page, rows, HandleOnRetrieveProfiles, callback, HandleOnProfileResponse);
		}

		public void RetrieveProfiles(int page = 1, int rows = 10, Action<MultiplayerResponse<Profile>> callback = null)
		{
			// Without valid auth, the player's own profiles are looked up by facebookId through
			// the query policy instead, which executes in every auth configuration.
			if (auth.valid)
				_policyRetrieveProfiles.GetProfiles(auth, page, rows, HandleOnRetrieveProfiles, callback, HandleOnProfileResponse);
			else
				_policyQueryProfiles.GetProfiles(null, null, null, auth.facebookId, null, page, rows, HandleOnRetrieveProfiles, callback, HandleOnProfileResponse);
		}

		public void SyncProfile(Profile profile, Action<MultiplayerResponse<Profile>> callback = null)
		{
			_policySyncProfile.SyncProfile(auth, profile, HandleOnSyncProfile, callback, HandleOnProfileResponse);
		}

		protected void HandleOnRetrieveProfiles(MultiplayerResponse<Profile> response)
		{
			StoreInCache(response.records);
			Utils.Raise(OnProfilesRetrieved, response);
		}

		protected void HandleOnSyncProfile(MultiplayerResponse<Profile> response)
		{
			StoreInCache(response.records);
			Utils.Raise(OnProfileSynced, response);
		}

		private void HandleOnProfileResponse(MultiplayerResponse<Profile> response)
		{
			// Every request routes its response here too, so OnProfileResponseSuccess or
			// OnProfileResponseError is raised according to the error type, besides the
			// request-specific event.
			if (response.error.errorType == ErrorType.NoError)
				Utils.Raise(OnProfileResponseSuccess, response);
			else
				Utils.Raise(OnProfileResponseError, response);
		}

		/// <summary>
		/// Expects a non-null list; entries are stored in order, so if two share a serverId the
		/// later one wins.
		/// </summary>
		private void StoreInCache(List<Profile> profiles)
		{
			for (int i = 0; i < profiles.Count; i++)
				StoreInCache(profiles[i]);
		}

		private void StoreInCache(Profile profile)
		{
			// For example, with cache [A(s1), B(s2)], an incoming profile with serverId s2 gets
			// index 1 and replaces B; one with s3 gets -1 and is appended at index 2.
			int index = GetProfileIndexByServerId(profile.serverId);
			
			if (index > -1)
				_profiles[index] = profile;
			else
				_profiles.Add(profile);
		}

		public Profile GetProfileByServerId(string serverId)
		{
			return GetProfileByIndex(GetProfileIndexByServerId(serverId));
		}

		public Profile GetProfileByLocalId(int localId)
		{
			return GetProfileByIndex(GetProfileIndexByLocalId(localId));
		}

		public Profile GetProfileByIndex(int index)
		{
			// Any index out of range, including the -1 returned by the lookups, gives null instead
			// of throwing.
			return index >= 0 && index < profilesCount ? _profiles[index] : null;
		}

		/// <summary>
		/// Linear scan with string value equality; the first match wins, and -1 means not cached.
		/// </summary>
		protected int GetProfileIndexByServerId(string serverId)
		{
			for(int i = 0; i < _profiles.Count; i++)
			{
				if (_profiles[i].serverId == serverId)
					return i;
			}
			return -1;
		}

		protected int GetProfileIndexByLocalId(int localId)
		{
			for (int i = 0; i < _profiles.Count; i++)
			{
				if (_profiles[i].data.localId == localId)
					return i;
			}
			return -1;
		}

		protected int GetProfileIndexByUid(ulong uid)
		{
			for (int i = 0; i < _profiles.Count; i++)
			{
				if (_profiles[i].uid == uid)
					return i;
			}
			return -1;
		}

		public int profilesCount
		{
			get { return _profiles.Count; }
		}
	}
}
