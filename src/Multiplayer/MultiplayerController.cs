/*
 * Keeps one lazily created controller that sits between the game's menus and a multiplayer
 * session: it connects, fills the player's server profile from local career data, reads and writes
 * leaderboards, and drives matches from creation through turns to results. CreateSession must run
 * first because nearly every other call goes through the session it builds, and most also need the
 * profile set by SyncWithGameServer. Server calls are asynchronous: most show a shared refresh
 * overlay and lock UI colliders, then hide or unlock them in the response delegate before handing
 * records to the caller's callback. Besides server matches, it can build one match locally against
 * a random opponent, hold it in offlineMatchInfo, and keep a short queue of finished ones.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Multiplayer;
using FootballManagement;
using calveTec.Multiplayer;

namespace Multiplayer
{
	public class MultiplayerController
	{
		/// <summary>
		/// Used both as the page size for leaderboard requests and as the divisor that turns a rank
		/// into a page number in GetPlayerLeaderboardPage, so the two stay consistent.
		/// </summary>
		private const int LEADERBOARD_DEFAULT_PAGE_SIZE = 10;

		private static MultiplayerController instance;
		
		private MultiplayerPlayerInfo m_playerInfo;
		/// <summary>
		/// Registered each time CreateSession runs, before the session connects.
		/// </summary>
		private MultiplayerConnectionErrorHandler m_multiplayerErrorHandler;

		private Player m_currentOpponentPlayer;
		
		private Session m_session;
		private Profile m_profile;

		/// <summary>
		/// Latest match list from the server. It stays null until CreateSession sets it to an empty
		/// list, and is replaced after each successful match query or creation.
		/// </summary>
		private List<Match> matchList;
		
		/// <summary>
		/// Match shown in the match screens. It is set from outside through CurrentMatchInfo;
		/// JoinMatch and the current-match getters dereference it without a null check, so it must
		/// be assigned first.
		/// </summary>
		private MultiplayerMatchInfo currentMatchInfo;

		/// <summary>
		/// At most one locally built match at a time. CreateMatchWithRandomOpponent refuses to
		/// build another while it is non-null, and SendOfflineMatchResults clears it.
		/// </summary>
		private MultiplayerMatchInfo offlineMatchInfo;

		private Queue<Match> offlineCompletedMatch;

		/// <summary>
		/// Capacity of offlineCompletedMatch. SendOfflineMatchResults drops the oldest entry once
		/// the queue holds this many.
		/// </summary>
		private int offlineMatchQueuelength = 3;

		private MultiplayerController (){
			m_multiplayerErrorHandler = new MultiplayerConnectionErrorHandler();
			offlineCompletedMatch = new Queue<Match>();
		}
		
		public static MultiplayerController Instance {
			// Created on first access; there is no other way to construct the controller.
			get {
				if (instance == null)
					instance = new MultiplayerController ();
				return instance;
			}
		}

		public Profile profile {
			set {	m_profile=value;
				}
			get {	return m_profile;}
		}
		
		public Session session {
			set {	m_session=value;
				}
			get {	return m_session;}
		}
		
		public Player currentOpponentPlayer {
			set {	m_currentOpponentPlayer=value;
				}
			get {	return m_currentOpponentPlayer;}
		}

		public MultiplayerMatchInfo CurrentMatchInfo{
			set {currentMatchInfo = value;}
			get {return currentMatchInfo;}
		}

		public MultiplayerMatchInfo OfflineMatchInfo{
			get {return offlineMatchInfo;}
		}

		public Queue<Match> OfflineCompletedMatch{
			get {return offlineCompletedMatch;}
		}

		public void CreateSession( string facebookUserID,      string facebookAccessToken, string facebookUserName,
									string facebookUserPicUrl,
									Action <MultiplayerResponse<Player>> connectCallback ) 
		{
			// Shows the refresh overlay. On failure ErrorMessageHandler hides it and re-enables
			// colliders; on success it stays up for the caller's next step.
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			Player client = new Player( facebookUserID, facebookUserName, facebookUserPicUrl );
			SessionAuth sAuth = new SessionAuth( facebookUserID, facebookAccessToken);
			// Resetting to an empty list gives UpdateMatchList a non-null fallback if its first
			// query fails.
			matchList = new List<Match>();

			m_multiplayerErrorHandler.Register();
			session = new Session( sAuth, client);

			this.session.Connect( delegate ( MultiplayerResponse<Player> response ) 
			{
				if (response.error.errorType == ErrorType.NO_ERROR)
				{
					// Push registration is attempted only once per session, and only when the
					// device already has a push token. The null callback means its result is
					// ignored.
					if (!session.pushRegistered && PushNotification.Instance.registered)
					{
						session.RegisterPush( PushNotification.Instance.clientHexToken, Utils.PushLanguage.GetCountryCode(), null);
					}
					if (connectCallback != null)
						connectCallback( response );
				}
				else
				{
					// On failure the caller sees the response before the overlay is hidden and
					// colliders are re-enabled.
					if (connectCallback != null)
						connectCallback (response);
					ErrorMessageHandler(response.error.errorType, response.error.errorMessage);
				}
			});
		}

		void OnConnectError( MultiplayerCommandError i_retriveErrorEnum, String i_errorString ) 
		{
			ErrorMessageHandler(i_retriveErrorEnum,i_errorString);
		}

		/// <summary>
		/// Overload for ErrorType from session responses. It logs the error, then always hides the
		/// refresh overlay and re-enables UI colliders.
		/// </summary>
		private void ErrorMessageHandler(ErrorType i_retriveErrorEnum, String i_errorString)
		{
			Debug.Log ("Error " + i_retriveErrorEnum.ToString() + " " +i_errorString);


			UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.EnableUIColliders();
		}

		/// <summary>
		/// Overload for MultiplayerCommandError. It logs only protocol, malformed-response,
		/// encoding and decoding errors; NoError and TransportError are silent. Every case still
		/// ends by hiding the overlay and re-enabling colliders.
		/// </summary>
		private void ErrorMessageHandler( MultiplayerCommandError i_retriveErrorEnum, String i_errorString )
		{
			switch ( i_retriveErrorEnum ) 
			{
			case MultiplayerCommandError.NoError:
				break;
			case MultiplayerCommandError.TransportError:
				break;
			case MultiplayerCommandError.ProtocolError:
				Debug.Log ("Profile retrive error: " + i_retriveErrorEnum + "  - "+ i_errorString);
				break;
			case MultiplayerCommandError.MalformedResponse:
				Debug.Log ("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
				break;
			case MultiplayerCommandError.EncodingError:
				Debug.Log ("Profile retrive error: " + i_retriveErrorEnum + " " + i_errorString );
				break;
			case MultiplayerCommandError.DecodingError:
				Debug.Log ("Profile retrive error: " +  i_retriveErrorEnum + " " + i_errorString );
				break;
			}
			UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.EnableUIColliders();
		}

		/// <summary>
		/// Fetches the server profiles and, depending on how many the profiles cache then holds,
		/// creates or updates the single profile. onSyncFinished runs only after a successful sync.
		/// If retrieval fails or more than one profile exists, it is never called; in the second
		/// case only the overlay is hidden.
		/// </summary>
		public void SyncWithGameServer(Action onSyncFinished){
			session.profiles.RetrieveProfiles( 1,10, 
			delegate(MultiplayerResponse<Profile> response) 
			{
				if (response.error.errorType == ErrorType.NO_ERROR) 
				{
					// The count is read from session.profiles, the cache the retrieval just
					// filled, not from response.records.
					switch( session.profiles.profilesCount )
					{
						case 0:		// --------------------------------------------- No profiles >> Create the local player profile and sync
								CreateProfile(onSyncFinished);
						break;
						case 1:		// --------------------------------------------- One profile >> Update the local player profile and sync
								UpdateProfile(onSyncFinished);
						break;
						default:	// --------------------------------------------- Found more than 1 profiles
								UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
						break;
					}
				}
			});
		}

		/// <summary>
		/// Overwrites the profile's relations, name, skills, team id pair and level with the
		/// current values of the local main player, so the server copy mirrors the local career at
		/// sync time. The byte casts keep only what fits in a byte, so values outside 0..255 do not
		/// survive unchanged.
		/// </summary>
		private void ProfileFiller(Profile ow_profile){
			// -------- coachRel
			ow_profile.data.coachRel = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.relation;
			
			// -------- teamRel
			ow_profile.data.teamRel = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.auxiliaryRelation;
			
			// -------- fansRel
			ow_profile.data.fansRel = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.auxiliaryRelation2;
			
			// -------- localId
			ow_profile.data.localId = 69;
			
			// -------- name
			ow_profile.name = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Name;
			
			// -------- surname
			ow_profile.surname = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Surname;
			
			// -------- SkillPower
			ow_profile.data.power = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.power; 
			
			// -------- SkillControl
			ow_profile.data.control = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.control; 
			
			// -------- SkillEndurance
			ow_profile.data.endurance = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.endurance; 
			
			// -------- SkillTechnique
			ow_profile.data.technique = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.technique; 
			
			// -------- SkillVision
			ow_profile.data.vision = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquipAndTempMod.vision; 
			
			// -------- teamId.teamId
			ow_profile.data.teamId1 = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club.Data.CompleteId.teamId; 
			
			// -------- teamId.countryId
			ow_profile.data.teamId2 = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club.Data.CompleteId.countryId; 
			
			// -------- level
			ow_profile.level = (byte)FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Stats.Level; 
		}

		void OnProfilesRetrieveError( MultiplayerCommandError i_retriveErrorEnum, String i_errorString ) 
		{
			ErrorMessageHandler(i_retriveErrorEnum,i_errorString);
		}
		
		/// <summary>
		/// Replaces the stored profile with the first record the server returned, so
		/// server-assigned fields such as serverId become available. An empty list would throw
		/// here.
		/// </summary>
		void OnProfileSynced( List<Profile> i_profile ) 
		{
			profile = i_profile[ 0 ];
			UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
		}
		
		void OnProfileSyncError( MultiplayerCommandError i_retriveErrorEnum, String i_errorString ) 
		{
			ErrorMessageHandler(i_retriveErrorEnum,i_errorString);
		}

		/// <summary>
		/// Used when the server has no profile yet. The profile field is assigned before the sync
		/// so ProfileFiller has an object to fill, then replaced by the server's copy in
		/// OnProfileSynced.
		/// </summary>
		private void CreateProfile(Action onSyncFinished){
			profile = new Profile();
			ProfileFiller(profile);
			session.profiles.SyncProfile( profile, delegate(MultiplayerResponse<Profile> syncProfileResponse){ 
				if( syncProfileResponse.error.errorType == ErrorType.NO_ERROR )
				{
					OnProfileSynced(syncProfileResponse.records);
					if(onSyncFinished!=null)
						onSyncFinished();
				}
			});
		}

		/// <summary>
		/// Used when exactly one server profile exists: it refreshes that cached profile in place
		/// with local data and syncs it back.
		/// </summary>
		private void UpdateProfile(Action onSyncFinished){
			profile = session.profiles.GetProfileByIndex(0);
			ProfileFiller(profile);
			session.profiles.SyncProfile( profile, delegate(MultiplayerResponse<Profile> syncProfileResponse){ 
				if( syncProfileResponse.error.errorType == ErrorType.NO_ERROR )
				{
					OnProfileSynced(syncProfileResponse.records);
					if(onSyncFinished!=null)
						onSyncFinished();
				}
				});
		}

		/// <summary>
		/// The level passed to MultiplayerPlayerInfo comes from the controller's own profile, not
		/// from i_level, so profile must be set before this is called.
		/// </summary>
		public void CreatePlayerInfo (out MultiplayerPlayerInfo multiplayerInfo,
		                                string i_userID, 
		                                string i_facebookName, 
		                                string i_profileId, 
		                                string iuserName, 
		                                int teamId, 
		                                int countryId, 
		                                string facebookPictureUrl, 
		                                int i_level, 
		                                string iuserSurname) {
			multiplayerInfo = new MultiplayerPlayerInfo(i_userID, i_facebookName, i_profileId, GetTeamNameByID(teamId,countryId), Instance.profile.level, iuserName, iuserSurname, facebookPictureUrl, 0);
		}

		/// <summary>
		/// Returns an empty string if either id is 0. Otherwise the team is looked up with
		/// LoadTeamsAsset as the not-found reaction, and the name of whatever team comes back is
		/// returned.
		/// </summary>
		public string GetTeamNameByID(int teamID, int countryID){
			if(teamID!=0 && countryID!=0){
				return ManagementDataManager.GetInstance().GetTeamById(new TeamId(teamID, countryID),TeamNotFoundReaction.LoadTeamsAsset).Data.Name;
			}else{
				return String.Empty;
			}
		}
		
		/// <summary>
		/// Downloads leaderboard records for the given profile ids in one match type, using the
		/// type's number as the board name. On failure the callback receives null, which
		/// SendLeaderboard relies on to stop early. The overlay is hidden only on success.
		/// </summary>
		public void GetPlayerLeaderboardRecord (int matchType,string[]profileIds, Action<List<LeaderboardRecord>> onRecordDownload=null ) {
			session.DownloadLeaderboard(matchType.ToString(),null,profileIds,null,0, 0, 
			delegate(MultiplayerResponse<LeaderboardRecord> response) {
				if(response.error.errorType == ErrorType.NO_ERROR){
					if(onRecordDownload!=null)
						onRecordDownload.Invoke(response.records);
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}else{
					if(onRecordDownload!=null)
						onRecordDownload.Invoke(null);
				}
			});
		}
		
		/// <summary>
		/// Shortcut that asks only for the local profile's record, so profile must already be
		/// synced.
		/// </summary>
		public void GetPlayerLeaderboardRecord (int matchType,Action<List<LeaderboardRecord>>onRecordDownload=null ) {
			GetPlayerLeaderboardRecord(matchType,new[]{profile.serverId},onRecordDownload);
		}

		/// <summary>
		/// First fetches the local player's own record to learn their rank, then asks
		/// GetLeaderboardPage for the page containing it. If the player has no record yet, it
		/// requests page 1. Nothing further happens if the first request fails.
		/// </summary>
		public void GetPlayerLeaderboardPage(int matchType, Action<List<LeaderboardRecord>, PaginationInfo>onPageDownload=null){
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());

			session.DownloadLeaderboard(matchType.ToString(),profile.serverId,null,null,0, 0, 
			delegate(MultiplayerResponse<LeaderboardRecord> response) {
				if(response.error.errorType == ErrorType.NO_ERROR){
					if(response.records.Count>0){
							// One-based rank to one-based page: rank 23 gives (22/10)+1 = 3, and
							// rank 10 gives (9/10)+1 = 1, matching pages of
							// LEADERBOARD_DEFAULT_PAGE_SIZE.
							int page = (response.records[0].rank-1)/LEADERBOARD_DEFAULT_PAGE_SIZE+1;
							GetLeaderboardPage(matchType,page,onPageDownload);
					}else{
						GetLeaderboardPage(matchType,1,onPageDownload);
					}
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}
			});
		}

		/// <summary>
		/// The callback receives the page records together with the server's pagination info, and
		/// only on success. On failure the overlay stays visible.
		/// </summary>
		public void GetLeaderboardPage(int matchType, int page, Action<List<LeaderboardRecord>, PaginationInfo>onPageDownload=null){
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			
			session.DownloadLeaderboard(matchType.ToString(),null,null,null,page, LEADERBOARD_DEFAULT_PAGE_SIZE, 
			delegate(MultiplayerResponse<LeaderboardRecord> response) {
				if(response.error.errorType == ErrorType.NO_ERROR){
					if(onPageDownload!=null)
						onPageDownload.Invoke(response.records,response.pagination);
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}
			});
		}
		
		public void UploadLeaderboard (Match match, List<LeaderboardRecord> leaderboardRecords, Action<List<LeaderboardRecord>, PaginationInfo> onLeaderboardUpload=null) {
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			
			session.UploadLeaderboard( m_profile, match,leaderboardRecords, 
			delegate(MultiplayerResponse<LeaderboardRecord> response) {
				if(response.error.errorType == ErrorType.NO_ERROR)
				{
					if(onLeaderboardUpload!=null)
							onLeaderboardUpload.Invoke(response.records,response.pagination);
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}
			});
		}

		/// <summary>
		/// Invites by social account. A temporary ProfilesCache keyed only by the opponent's social
		/// id checks whether they already have a game profile. If they don't, the match is built
		/// from the Player, presumably as an invite; otherwise it uses their first profile.
		/// Colliders are disabled up front and re-enabled only when creation succeeds.
		/// </summary>
		public void CreateMatch( int matchType, Player opponentInfo, Action<List<Match>> onMatchUpdated=null ) {
			UIController.Menu.DisableUIColliders();
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());

			ProfilesCache opponentProfileCache = new ProfilesCache(new SessionAuth(opponentInfo.facebookId));

			opponentProfileCache.RetrieveProfiles(1,10,
			delegate(MultiplayerResponse<Profile> response){
				if(response.error.errorType == ErrorType.NO_ERROR){
					Match newMatch = null;
					if(response.records.Count==0){
						newMatch = new Match(m_profile,opponentInfo,matchType);
					}else{
						newMatch = new Match(m_profile,response.records[0],matchType);
					}
					
					this.session.matches.CreateMatch(newMatch, 
					                                 m_profile, delegate( MultiplayerResponse<Match> m ) 
					                                 {
						if ( m.error.errorType == ErrorType.NO_ERROR ) {
							matchList = m.records;
							UIController.Menu.EnableUIColliders();
							UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
							if(onMatchUpdated!=null)
								onMatchUpdated (matchList);
						}
					});
				}
			});
		}
		
		/// <summary>
		/// Unlike the Player overload, this first runs CheckCanInviteOpponent. When inviting is not
		/// allowed, no match is created and onMatchUpdated is not called.
		/// </summary>
		public void CreateMatch( int matchType, Profile opponentProfile, Action<List<Match>> onMatchUpdated=null ) {
			Match newMatch = new Match(m_profile,opponentProfile,matchType);
			CheckCanInviteOpponent(opponentProfile, delegate(bool canInvite) {
				if(canInvite){
					this.session.matches.CreateMatch(newMatch, 
				                                 	 m_profile, delegate( MultiplayerResponse<Match> response ) 
						{
							if ( response.error.errorType == ErrorType.NO_ERROR ) {
								matchList = response.records;
								UIController.Menu.EnableUIColliders();
								UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
								if(onMatchUpdated!=null)
									onMatchUpdated (response.records);
							}
						});
				}
			});
		}

		/// <summary>
		/// Starts a new match of the same type against the first opponent of an existing one,
		/// subject to the same invite check as CreateMatch. If inviting is refused, the overlay and
		/// colliders are restored and the callback is skipped.
		/// </summary>
		public void RenewMatch(Match match, Action<Match> onMatchUpdated){
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.DisableUIColliders();

			Profile opponentProfile = match.GetOpponentsProfiles(profile.serverId.GetHashCode())[0];
			Match newMatch = new Match(m_profile, opponentProfile, match.type);

			CheckCanInviteOpponent(opponentProfile, delegate(bool canInvite) {
				if(canInvite){
					session.matches.CreateMatch(newMatch, m_profile, 
					delegate(MultiplayerResponse<Match> response) {
						if( response.error.errorType == ErrorType.NO_ERROR ){
							matchList = response.records;
							UIController.Menu.EnableUIColliders();
							UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
							if(onMatchUpdated!=null)
								onMatchUpdated(response.records[0]);
						}
					});
				}else{
					UIController.Menu.EnableUIColliders();
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}
			});
		}

		/// <summary>
		/// Queries the local player's running, active and waiting matches. It refuses the invite if
		/// the opponent appears in any of them, or in the pending offline match. The callback runs
		/// only when the query succeeds, so on a failed query the caller's continuation never runs.
		/// </summary>
		private void CheckCanInviteOpponent(Profile opponentProfile,Action<bool> callback) {
			session.matches.QueryMatches(null, m_profile.serverId, null,
			                             new[]{ServerMatchStatus.RUNNING, ServerMatchStatus.ACTIVE, ServerMatchStatus.WAITING} 
			                             ,null, 1,10, 
			                             delegate( MultiplayerResponse<Match> response ) {
				if ( response.error.errorType == ErrorType.NO_ERROR ) {
					bool canInvite = true;
					for(int index = 0; index< response.records.Count;index++) {
						if(response.records[index].ExistsInMatch(opponentProfile.facebookId)) 
						{
							canInvite = false;
							break;
						}
					}
					if(offlineMatchInfo != null && offlineMatchInfo.Match.ExistsInMatch(opponentProfile.facebookId)){
						canInvite = false;
					}
					callback (canInvite);
				}
			});
		}

		private void OnErrorRetrievingProfiles( MultiplayerCommandError error, string boh ) {
			UIController.Menu.EnableUIColliders();
		}
		
		/// <summary>
		/// Always reports a list: on success the fresh server records, which also replace
		/// matchList; on failure, after the error handler, the previously cached list. That cached
		/// list is empty right after CreateSession and null before it. onUpdateFinished is invoked
		/// without a null check.
		/// </summary>
		public void UpdateMatchList(Action<List<Match>> onUpdateFinished) {
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.DisableUIColliders();

			// Requests matches in all five listed statuses, so finished matches are included
			// alongside active, running, updated and waiting ones.
			ServerMatchStatus[] serverMatchStatuses = new ServerMatchStatus[5]{ServerMatchStatus.ACTIVE,ServerMatchStatus.CLOSED,ServerMatchStatus.RUNNING,ServerMatchStatus.UPDATED,ServerMatchStatus.WAITING};
			
			session.matches.RetrieveMatches(m_profile, serverMatchStatuses, null, 1, 15,
			                                delegate( MultiplayerResponse<Match> response ) {
				if ( response.error.errorType == ErrorType.NO_ERROR ) {
					matchList = response.records;
					onUpdateFinished( response.records );
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}else{
					ErrorMessageHandler(response.error.errorType,response.error.errorMessage);
					onUpdateFinished( GetCurrentMatchList() );
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}
			});
		}

		public List<Match> GetCurrentMatchList() {
			return matchList;
		}

		public void JoinMatch(Match currentMatch, Action<List<Match>>callback) {
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.DisableUIColliders();

			session.matches.JoinMatch(currentMatch, m_profile,
			                          delegate(MultiplayerResponse<Match> response){
				if(response.error.errorType == ErrorType.NO_ERROR){
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
					// Writes the joined match into currentMatchInfo, which must already exist.
					currentMatchInfo.Match = response.records[0];
					callback(response.records);
				}
			});
		}

		/// <summary>
		/// Submits the local slot, then lets CloseTurn decide whether the match also needs its turn
		/// closed. If the update returns no records, the overlay is hidden and callback is never
		/// called.
		/// </summary>
		public void PlayTurn(Match currentMatch, Action<Match>callback) {
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.DisableUIColliders();

			session.matches.UpdateSlot(currentMatch, m_profile, true, true,
			                                         delegate(MultiplayerResponse<Match> response){
				if(response.error.errorType == ErrorType.NO_ERROR){
					if(response.records.Count>0)
						CloseTurn(response.records[0],callback);
					else
						UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
					
				}
			});
		}

		public void Resign(Match currentMatch, Action<List<Match>>callback) {
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.DisableUIColliders();
			
			session.matches.ResignMatch(currentMatch,m_profile,
			                          delegate(MultiplayerResponse<Match> response){
				if(response.error.errorType == ErrorType.NO_ERROR){
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
					callback(response.records);
				}
			});
		}

		/// <summary>
		/// Reads from the session's local match cache; no request is sent.
		/// </summary>
		public Match GetMatchByID (string serverId){
			return session.matches.GetMatchByServerId(serverId);
		}

		/// <summary>
		/// Refetches one match by server id. The callback runs only if the match is found, and
		/// nothing happens on error.
		/// </summary>
		public void GetUpdatedMatchByID (string serverId, Action<Match> callback) {
			session.matches.QueryMatches(serverId, null, null, null, 
			                             null, 1, 10, 
			                             delegate( MultiplayerResponse<Match> response ) {
				if ( response.error.errorType == ErrorType.NO_ERROR ) {
					if(response.records.Count>0){
						callback(response.records[0]);
					}
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}
			});
		}

		public bool CheckCloseTurn(Match updatedMatch) {
			return updatedMatch.status == ServerMatchStatus.CLOSED;
		}

		/// <summary>
		/// When the server already reports the match as CLOSED, a server-side CloseTurn is sent and
		/// the callback gets its first record. Otherwise the callback gets the match as given, with
		/// no further request.
		/// </summary>
		private void CloseTurn(Match updatedMatch, Action<Match>callback) {
			if(CheckCloseTurn(updatedMatch)){

				session.matches.CloseTurn(updatedMatch, m_profile, true,
				                                          delegate(MultiplayerResponse<Match> response){
					if(response.error.errorType == ErrorType.NO_ERROR){
						if(response.records.Count>0)
							callback(response.records[0]);
						UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
					}
				});
			}else{
				callback(updatedMatch);
				UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
			}
		}

		public void GetRandomOpponents(Action<List<Profile>> callback){
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.DisableUIColliders();

			session.profiles.QueryRandomProfiles(m_profile.serverId, null, true,1, 10,
			                                     delegate(MultiplayerResponse<Profile> response){
				if(response.error.errorType == ErrorType.NO_ERROR){
					callback(response.records);
					UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
				}
			});
		}

		public Profile GetCurrentMatchOpponentProfile(){
			return (currentMatchInfo.Match!=null)?
					currentMatchInfo.Match.GetOpponentsProfiles(profile.serverId.GetHashCode())[0]:
					null;
		}

		public Profile GetCurrentMatchPlayerProfile(){
			return (currentMatchInfo.Match!=null)?
					currentMatchInfo.Match.GetProfileByServerId(profile.serverId):
					null;
		}

		public Match GetCurrentMatch(){
				return currentMatchInfo.Match;
		}
		
		/// <summary>
		/// Totals each side's goals from both slots of the current turn, so each player's score
		/// counts their own PlayerGoal plus the other slot's OpponentGoal. For example, slot1
		/// PlayerGoal 2 and slot2 OpponentGoal 1 give player 1 three goals. On a draw, winner and
		/// loser become null and drawProfiles holds both. It returns false, leaving the refs
		/// untouched, when there are no turns or slots, or when either slot or its profile lookup
		/// yields null.
		/// </summary>
		public static  bool GetWinLoseProfiles(Match match, ref Profile winnerProfile, ref Profile loserProfile, ref Profile[] drawProfiles){
			if(match.turnsCount>0 && match.currentTurn.slotsCount>0){
				Slot slotPlayer1 = match.currentTurn.GetSlotByIndex(0);
				Slot slotPlayer2 = match.currentTurn.GetSlotByIndex(1);
				
				Profile player1Profile = slotPlayer1 != null ? match.GetProfileByServerId(slotPlayer1.profileId) : null;
				Profile player2Profile = slotPlayer2 != null ? match.GetProfileByServerId(slotPlayer2.profileId) : null;
				
				if(slotPlayer1 != null && slotPlayer2 != null && player1Profile != null && player2Profile != null){
					int player1Goals = slotPlayer1.PlayerGoal+slotPlayer2.OpponentGoal;
					int player2Goals = slotPlayer2.PlayerGoal+slotPlayer1.OpponentGoal;
					
					winnerProfile = player1Goals > player2Goals? player1Profile : player2Goals > player1Goals? player2Profile : null;
					
					loserProfile = player1Goals < player2Goals?player1Profile : player2Goals < player1Goals ? player2Profile : null;
					
					drawProfiles = player1Goals==player2Goals?new []{player1Profile,player2Profile} : null;
					return true;
				}					
			}
			return false;
		}
		
		/// <summary>
		/// Gives a base of 3 for a win, 1 for a draw and 0 otherwise, and multiplies it when rank1
		/// is numerically lower than rank2. The multiplier is one more per full 10 places of gap,
		/// capped at 10. For example, a win with rank1 5 and rank2 37 gives 3 * ((32/10)+1) = 12; a
		/// gap of 90 or more always gives 10. The lose flag does not enter the result.
		/// </summary>
		public static int CalculatePoints(bool win, bool lose, bool draw, int rank1, int rank2){		
			int baseValue = win ? 3 : draw ? 1 : 0;
			
			int multiplier = 1;
			
			if(rank1<rank2)
				multiplier = Mathf.Min(((rank2-rank1)/10)+1,10);
			
			return baseValue*multiplier;		
		}
		
		//compute player points as leaderboard records
		private List<LeaderboardRecord> CalculateLeaderboardRecords(Match match,Profile localProfile, List<LeaderboardRecord> ranksList){						 
			// If GetWinLoseProfiles cannot decide a result, this list is returned empty and
			// SendLeaderboard skips the upload.
			List<LeaderboardRecord> recordsList = new List<LeaderboardRecord>();
			
			Profile winner = null;
			Profile loser = null;
			Profile[] drawsProfiles = null;
						
			if(GetWinLoseProfiles(match,ref winner, ref loser, ref drawsProfiles)){
				// A server-compliant match yields a record for every profile in it. Otherwise only
				// the local player's record is built.
				if(match.serverCompliant){
					for(int profileIndex=0; profileIndex<match.profilesCount; profileIndex++){
						Profile playerProfile = match.GetProfileByIndex(profileIndex);
						// The opponent is the first id that GetProfilesIds returns for this
						// player's serverId.
						Profile playerOpponentProfile = match.GetProfileByServerId(match.GetProfilesIds(playerProfile.serverId)[0]);
						LeaderboardRecord playerRank = LeaderboardRecord.SearchLeaderboardRecodByProfile(ranksList,playerProfile);
						LeaderboardRecord playerOpponentRank = LeaderboardRecord.SearchLeaderboardRecodByProfile(ranksList,playerOpponentProfile);
						LeaderboardRecord playerRecord = CreateLeaderboardRecord(match,playerProfile,playerOpponentProfile,playerRank, playerOpponentRank, winner,loser,drawsProfiles); 
						recordsList.Add(playerRecord);						
					}
				}else{
					Profile playerProfile = match.GetProfileByServerId(localProfile.serverId);
					Profile playerOpponentProfile = match.GetProfileByServerId(match.GetProfilesIds(profile.serverId)[0]);
					LeaderboardRecord playerRank = LeaderboardRecord.SearchLeaderboardRecodByProfile(ranksList,playerProfile);
					LeaderboardRecord playerOpponentRank = LeaderboardRecord.SearchLeaderboardRecodByProfile(ranksList,playerOpponentProfile);
					LeaderboardRecord playerRecord = CreateLeaderboardRecord(match,playerProfile,playerOpponentProfile,playerRank, playerOpponentRank, winner,loser,drawsProfiles); 
					recordsList.Add(playerRecord);
				}
			}
			return recordsList;
		}
		
		private LeaderboardRecord CreateLeaderboardRecord(Match match, Profile player, Profile opponent, LeaderboardRecord playerRank, LeaderboardRecord opponentRank, Profile winner, Profile loser, Profile[] draws) {
			// A player who is neither winner nor loser is counted as a draw. A missing rank record
			// is passed as rank 0, which CalculatePoints compares as it would any other rank.
			int wins = (winner!=null && winner.serverId==player.serverId)?1:0;
			int loses = (loser!=null && loser.serverId==player.serverId)?1:0;
			int playerDraws = (wins+loses==0)?1:0;
			int points = CalculatePoints(wins>0,loses>0,playerDraws>0,playerRank!=null? playerRank.rank:0, opponentRank!=null? opponentRank.rank:0);
			LeaderboardRecord record = new LeaderboardRecord(player,wins,loses,playerDraws,points);
			
			return record;
		}
		
		/// <summary>
		/// Downloads current ranks for every profile in the match, computes the new records from
		/// them, and uploads them. onFinished is reached on every path: when the download fails
		/// (null list), when no records result, and after the upload whether or not it succeeds. It
		/// is invoked without a null check.
		/// </summary>
		private void SendLeaderboard(Action onFinished, Match match, Profile profile){
			GetPlayerLeaderboardRecord( match.type,  match.GetProfilesIds(),
				delegate(List<LeaderboardRecord> ranksList) {		// --------------------------------- Downloading player Leaderboard records
					if(ranksList==null){
						onFinished();
						return;
					}
					List<LeaderboardRecord> leaderboardRecords = CalculateLeaderboardRecords( match, profile, ranksList );
					if(leaderboardRecords!=null && leaderboardRecords.Count>0){
						session.UploadLeaderboard( profile,
						match,
						leaderboardRecords,
						delegate(MultiplayerResponse<LeaderboardRecord> uploadRanksResponse ) 
						{				// --------------------------------- Uploading leaderboard records
							// onFinished is called whether or not the upload reports an error.
							if(!uploadRanksResponse.hasError){
								// ---------------------------------- Finished
						   			onFinished();
							}else{
								onFinished();
							}
						});
					}else{
						// ---------------------------------- Finished
				   			onFinished();
					}					  
				});	
		}

		/// <summary>
		/// Runs three steps in order: sync the profile, update the local slot in the current match,
		/// and, only if the server then reports the match CLOSED, send leaderboard results.
		/// onFinished is called once on every branch, including failures, and must not be null.
		/// </summary>
		public void SendMatchResults(Action onFinished) {
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());

			session.profiles.SyncProfile( profile, delegate(MultiplayerResponse<Profile> response){					// --------------------------------- Uploading profile
				if ( response.error.errorType == ErrorType.NO_ERROR ) 
				{
					// Uses currentMatchInfo.Match, so CurrentMatchInfo must be set before calling.
					session.matches.UpdateSlot ( this.currentMatchInfo.Match, m_profile, true, true, 
					delegate( MultiplayerResponse<Match> m )  {				// --------------------------------- Updating match status
						if ( m.error.errorType == ErrorType.NO_ERROR ) 
						{
							// A CLOSED status right after this update means this player's
							// submission ended the match.
							if(m.records.Count>0 && m.records[0].status==ServerMatchStatus.CLOSED){ // Check if it was last player who closed the match
								SendLeaderboard( onFinished, currentMatchInfo.Match, m_profile);
							}else{
								onFinished();					// --------------------------------- Finished
							}
						}else{
							onFinished();
						}
					});
				}
				else
				{
					onFinished();
				}
			});
		}

		public void SendOfflineMatchResults(Action onFinished){
			UIController.Menu.ShowContents("MultiplayerRefreshDataMC".GetHashCode());
			UIController.Menu.DisableUIColliders();

			// Keeps at most three finished offline matches. If it holds A, B and C, A is dropped
			// before D is added, leaving B, C and D.
			if(offlineCompletedMatch.Count==offlineMatchQueuelength){
				offlineCompletedMatch.Dequeue();
			}

			// The match is passed by value before the field is cleared, so clearing
			// offlineMatchInfo below does not affect the pending upload. The offline match also
			// stops blocking CheckCanInviteOpponent immediately, without waiting for the upload.
			SendLeaderboard(onFinished, offlineMatchInfo.Match, m_profile);

			offlineCompletedMatch.Enqueue(offlineMatchInfo.Match);

			offlineMatchInfo = null;
		}

		/// <summary>
		/// Builds a local match against the first random opponent returned. onFailure is called if
		/// no opponent comes back or an offline match is already pending. Neither callback runs if
		/// the random-profile query itself fails.
		/// </summary>
		public void CreateMatchWithRandomOpponent(int matchType,Action<Match> onSuccess, Action onFailure=null){
			GetRandomOpponents( delegate(List<Profile>profileList)
			{
				if(profileList.Count>0){
					if(offlineMatchInfo==null){

						CreateOfflineMatch(matchType,m_profile,profileList[0]);
						if(onSuccess!=null){
							onSuccess(offlineMatchInfo.Match);
						}
					}else{
						if(onFailure!=null)
							onFailure();
					}
				}else{
					if(onFailure!=null)
						onFailure();
				}
				});

		}

		/// <summary>
		/// Builds a match entirely on the client: both exported profiles, a single turn "1" with
		/// one slot per player in the given slot status, the local player as creator and the
		/// current time as a string. It is wrapped in MultiplayerMatchInfo with zeroed statistics
		/// and goals. It overwrites offlineMatchInfo without checking for an existing one.
		/// </summary>
		public void CreateOfflineMatch(int matchType, Profile player, Profile opponent,
							ServerMatchStatus serverMatchStatus = ServerMatchStatus.ACTIVE, 
							ServerTurnStatus serverTurnStatus = ServerTurnStatus.ACTIVE,
							ServerSlotStatus serverSlotStatus = ServerSlotStatus.ACTIVE,
                            MultiplayerMatchStateEnum multiplayerMatchState = MultiplayerMatchStateEnum.IN_PROGRESS){

			Match match;

			List<ServerProfile> serverProfileList = new List<ServerProfile>();

			serverProfileList.Add(player.Export());
			serverProfileList.Add(opponent.Export());

			ServerSlot slot1 = new ServerSlot(player.serverId,serverSlotStatus,null);

			ServerSlot slot2 = new ServerSlot(opponent.serverId,serverSlotStatus,null);

			
			List<ServerTurn> turnList = new List<ServerTurn>();
			
			ServerTurn turn = new ServerTurn("1",serverTurnStatus, new[]{slot1, slot2});
			
			turnList.Add(turn);

			// The fixed id marks this match as not yet known to the server.
			ServerMatch serverMatch = new ServerMatch("invalid-match-id", matchType, serverMatchStatus, serverProfileList, null,
			                                          turnList, null, player.serverId, null, DateTime.Now.ToString());

			match = new Match(serverMatch);
			
			MultiplayerPlayerStatistics stats1 = new MultiplayerPlayerStatistics(0,0,0,0,0);
			MultiplayerPlayerStatistics stats2 = new MultiplayerPlayerStatistics(0,0,0,0,0);

			MultiplayerPlayerInfo playerInfo = new MultiplayerPlayerInfo ( player.facebookId, 
						            player.facebookName, 
						            player.serverId, 
			                        Instance.GetTeamNameByID(player.data.teamId1,player.data.teamId2), 
						            player.level, 
						            player.name, 
						            player.surname, 
						            player.facebookPicUrl, 
						            0 );

			MultiplayerPlayerInfo opponentInfo = new MultiplayerPlayerInfo ( opponent.facebookId, 
						            opponent.facebookName, 
						            opponent.serverId, 
						            Instance.GetTeamNameByID(opponent.data.teamId1,opponent.data.teamId2), 
						            opponent.level, 
						            opponent.name, 
						            opponent.surname, 
						            opponent.facebookPicUrl, 
						            0 );

			MultiplayerMatchTeamInfo player1Info = new MultiplayerMatchTeamInfo(playerInfo,0, stats1);
			MultiplayerMatchTeamInfo player2Info = new MultiplayerMatchTeamInfo(opponentInfo,0, stats2);
			offlineMatchInfo = new MultiplayerMatchInfo (player1Info, player2Info, multiplayerMatchState, match);
		}

		/// <summary>
		/// Turns a match into screen state: the local player is always side 1. Side 2 is the first
		/// opponent profile, or, if nobody has joined yet, the first invite, with a placeholder id
		/// and empty team and name fields.
		/// </summary>
		public MultiplayerMatchInfo GetUpdatedMultiplayerMatchInfo(Match currentMatch){
			MultiplayerMatchInfo multiplayerMatchInfo = null;
			Profile playerProfile = currentMatch.GetProfileByServerId(Instance.profile.serverId);
			MultiplayerPlayerInfo player1Info  = new MultiplayerPlayerInfo ( playerProfile.facebookId, 
			                                                                playerProfile.facebookName, 
			                                                                playerProfile.serverId, 
			                                                                Instance.GetTeamNameByID(playerProfile.data.teamId1,playerProfile.data.teamId2), 
			                                                                playerProfile.level, 
			                                                                playerProfile.name, 
			                                                                playerProfile.surname, 
			                                                                playerProfile.facebookPicUrl, 
			                                                                0 );
			MultiplayerPlayerInfo player2Info = null;
			
			Player invitedPlayer = null;
			Profile player2Profile = null;
			
			if(currentMatch.GetOpponentsProfiles(Instance.profile.serverId.GetHashCode()).Count>0){
				player2Profile= currentMatch.GetOpponentsProfiles(Instance.profile.serverId.GetHashCode())[0];
				player2Info = new MultiplayerPlayerInfo ( player2Profile.facebookId, 
				                                         player2Profile.facebookName, 
				                                         player2Profile.serverId, 
				                                         Instance.GetTeamNameByID(player2Profile.data.teamId1,player2Profile.data.teamId2), 
				                                         player2Profile.level, 
				                                         player2Profile.name, 
				                                         player2Profile.surname, 
				                                         player2Profile.facebookPicUrl, 0 );
			}else{
				invitedPlayer = currentMatch.GetInviteByIndex(0);
				player2Info = new MultiplayerPlayerInfo ( invitedPlayer.facebookId, 
				                                         invitedPlayer.facebookName, 
				                                         "invalid-id", 
				                                         String.Empty, 
				                                         0, 
				                                         String.Empty, 
				                                         String.Empty, 
				                                         invitedPlayer.facebookPicUrl, 0 );
			}
			
			MultiplayerMatchStateEnum matchState = MultiplayerMatchStateEnum.WAITING;

			MultiplayerPlayerStatistics playerStatistics = new MultiplayerPlayerStatistics(0,0,0,0,0);
			MultiplayerPlayerStatistics opponentStatistics = new MultiplayerPlayerStatistics(0,0,0,0,0);
			
			// While waiting, goals stay 0. The state is JOIN if the local player has not joined
			// yet, and WAITING if they have.
			if(currentMatch.status == ServerMatchStatus.WAITING){
				MultiplayerMatchTeamInfo player1Infos = new MultiplayerMatchTeamInfo(player1Info, 0, playerStatistics);
				MultiplayerMatchTeamInfo player2Infos = new MultiplayerMatchTeamInfo(player2Info, 0, opponentStatistics);
				
				if(currentMatch.IsJoinedBy(playerProfile)){
					matchState = MultiplayerMatchStateEnum.WAITING;
				}else{
					matchState = MultiplayerMatchStateEnum.JOIN;
				}
				
				multiplayerMatchInfo = new MultiplayerMatchInfo (player1Infos, player2Infos, matchState, currentMatch);
				
			}else{//active, running, resigned, closed
				
				// Beyond WAITING, both slots of the current turn must exist and player2Profile
				// must have been found above, otherwise these lookups fail.
				Slot playerSlot = currentMatch.currentTurn.GetSlotByProfileId(Instance.profile.serverId);
				playerStatistics = new MultiplayerPlayerStatistics(playerSlot.Occasion,playerSlot.Success,playerSlot.Failure,playerSlot.PlayerGoal,playerSlot.OpponentGoal);
				Slot opponentSlot = currentMatch.currentTurn.GetSlotByProfileId(player2Profile.serverId);
				opponentStatistics = new MultiplayerPlayerStatistics(opponentSlot.Occasion,opponentSlot.Success, opponentSlot.Failure,opponentSlot.PlayerGoal,opponentSlot.OpponentGoal);
				
				// Each side's goals combine its own PlayerGoal with the other slot's OpponentGoal,
				// as in GetWinLoseProfiles. For example, own 2 and opponent's OpponentGoal 1 give
				// 3.
				MultiplayerMatchTeamInfo player1Infos = new MultiplayerMatchTeamInfo(player1Info, playerStatistics.PlayerGoal + opponentStatistics.OpponentGoal, playerStatistics);
				MultiplayerMatchTeamInfo player2Infos = new MultiplayerMatchTeamInfo(player2Info, playerStatistics.OpponentGoal + opponentStatistics.PlayerGoal, opponentStatistics);
				
				if(currentMatch.status == ServerMatchStatus.ACTIVE ||
				   currentMatch.status == ServerMatchStatus.RUNNING){
					// A match that is still active or running shows RESIGN if the local slot has
					// resigned.
					if((currentMatch.currentTurn.GetSlotByProfileId(playerProfile.serverId).status == ServerSlotStatus.RESIGNED)){
						matchState = MultiplayerMatchStateEnum.RESIGN;
					}else{
						matchState = MultiplayerMatchStateEnum.IN_PROGRESS;
					}
					multiplayerMatchInfo = new MultiplayerMatchInfo (player1Infos, player2Infos, matchState, currentMatch);
				}else if(currentMatch.status == ServerMatchStatus.RESIGNED){
					matchState = MultiplayerMatchStateEnum.RESIGN;
					multiplayerMatchInfo = new MultiplayerMatchInfo (player1Infos, player2Infos, matchState, currentMatch);
				}else{
					// Every remaining status, including CLOSED and UPDATED, is shown as a final
					// result decided by comparing goals.
					if(player1Infos.goals > player2Infos.goals){
						matchState = MultiplayerMatchStateEnum.VICTORY;
					}else if(player1Infos.goals < player2Infos.goals){
						matchState = MultiplayerMatchStateEnum.LOSS;
					}else{
						matchState = MultiplayerMatchStateEnum.DRAW;
					}
					
					multiplayerMatchInfo = new MultiplayerMatchInfo (player1Infos, player2Infos, matchState, currentMatch);
				}
			}		
			return multiplayerMatchInfo;
		}
	}
}
