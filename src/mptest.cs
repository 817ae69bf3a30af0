/*
 * Manual test panel for multiplayer, social, leaderboard and OAuth2 calls, drawn as columns of
 * buttons on each OnGUI pass. Most buttons take a state condition, such as a connected session
 * with at least one profile, and their bodies read profile 0 of the session. The session exists
 * only after Facebook is initialized and a login succeeds. The friend-profile, random-profile,
 * leaderboard download, raw API and OAuth buttons run without it. Responses are written to the
 * Unity console.
 */
using UnityEngine;
using System.Collections.Generic;
using Multiplayer;
using Facebook;
using HTTPLib.OAuth2;
using SocialLib;

public class mptest : MonoBehaviour
{
    // global things
    private Session session = null;
    /// <summary>
    /// Cache for another player's profiles; the get friend profiles button replaces it, and create
    /// match w/profile reads its first profile as the opponent.
    /// </summary>
    private ProfilesCache friendProfiles = null;

    /// <summary>
    /// my_fbid names the profile created below, friend_fbid authenticates the friend cache, and
    /// other_fbid fills every field of the invited player.
    /// </summary>
    public string my_fbid = "prova1";
    public string friend_fbid = "prova2";
    public string other_fbid = "prova3";

    //TEST OAUTH
    public string oauthServerUrl;
    /// <summary>
    /// Server URL and client id are shared by the token request, refresh and renewer buttons; the
    /// username and password serve the initial grant and the renewer's Start and RenewNow calls.
    /// </summary>
    public string oauthClientID;

    public string oauthUsername;
    public string oauthPassword;

    private byte[] apnToken = null;
    private string apnHexToken = null;

    /// <summary>
    /// Holds the last parsed token; the refresh button needs it for its refresh token.
    /// </summary>
    private OAuth2Token token = null;
    /// <summary>
    /// Created on the first start click and reused afterwards; the pause, unpause, stop and renew
    /// buttons are conditioned on it being non-null.
    /// </summary>
    private OAuth2TokenRenewer oauthrenewer = null;

    void Awake() 
    {
        // Logs responses raised through the static APICommand broadcast event.
        APICommand.OnAPIResponseBroadcast += (obj) => 
        {
            Debug.Log(obj.response);
        };
    }

    /// <summary>
    /// Callback for the query matches button.
    /// </summary>
    void OnMatchResponse(MultiplayerResponse<Match> response) {
        Debug.Log(response.response);
    }

    /// <summary>
    /// Shared callback for profile updates and for the friend and random profile queries.
    /// </summary>
    void OnProfileResponse(MultiplayerResponse<Profile> response) {
        Debug.Log(response.response);
    }

    private void HandleOnError1(MultiplayerCommandError arg1, string arg2)
    {
        Debug.Log("GLOBAL ERROR "+arg1+" "+arg2);
    }

    void HandleOnTurnClosed(List<Match> match) {
        Debug.Log("turn closed: "+match);
    }

    void HandleOnSlotUpdated(List<Match> match) {
        Debug.Log("slot updated: "+match);
    }

    void HandleOnError(MultiplayerCommandError arg1, string arg2) {
        Debug.Log("ERROR "+arg1+" "+arg2);
    }

    void HandleOnMatchJoined(List<Match> match) {
        Debug.Log("match joined: "+match);
    }

    void HandleOnMatchCreated(List<Match> match) {
        Debug.Log("match created: "+match);
    }

    void HandleOnMatchesRetrieved(List<Match> obj)
    {
        Debug.Log("macthes retrieved");
    }
    
    void HandleOnProfileSynced(List<Profile> obj)
    {
        Debug.Log("profile sync");
    }

    void HandleOnConnect()
    {
        Debug.Log("connect");
    }

    void HandleOnProfileRetrieved(List<Profile> profiles)
    {
        Debug.Log("profiles retrieved "+profiles);
    }
    void HandleOnFriendProfileRetrieved(List<Profile> profiles)
    {
        Debug.Log("friend profiles retrieved");
    }

    void HandleOnRandomProfileRetrieved(List<Profile> profiles)
    {
        Debug.Log("random profiles retrieved");
    }

    void OnGUI() 
    {
        // Begin and End bracket the button layout, and NextColumn starts a new column of buttons.
        TheButtons.Begin();

        if (TheButtons.Button("facebook\ninit", FB.IsInitialized == false))
        {
            FB.Init(() =>
            {
                Debug.Log("fb init complete");
            });
        }

        // The condition is tested again after the button call, so the login body runs only when
        // there is no session and Facebook is initialized.
        if (TheButtons.Button("facebook\nconnect", (session == null && FB.IsInitialized == true)) && session == null && FB.IsInitialized == true)
        {
            FacebookSocial m_fbSocial = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);
            // A session is built only when login leaves the social object logged in; otherwise
            // session stays null and login can be tried again.
            m_fbSocial.Login( (i_network, i_res, i_info) =>
            {
                if (m_fbSocial.IsLogged == true)
                {
                    // The Facebook id, name and picture URL form the player, and the id plus the
                    // access token form the session credentials.
                    Player iPlayer = new Player(m_fbSocial.facebookUserID, m_fbSocial.facebookUserName, m_fbSocial.UserPictureUrl);
                    SessionAuth sessionAuth = new SessionAuth(m_fbSocial.facebookUserID, m_fbSocial.facebookAccessToken);
                    session = new Session(sessionAuth, iPlayer);

                    Debug.Log("Session created: " + iPlayer.facebookName + ", facebookId: " + sessionAuth.facebookId);
                }
               
            });
        }
        
        // Connect and disconnect are gated on opposite values of session.connected.
        if (TheButtons.Button("connect", session != null && !session.connected)) {
            session.Connect();
        }
        if (TheButtons.Button("disconnect", session != null && session.connected == true)) {
            session.Disconnect();
        }
        if (TheButtons.Button("push\nget token", PushNotification.Instance.registered == false)) {
            PushNotification.Instance.Register();
        }
        // Sending the token needs both a connected session and a completed push registration; the
        // hex token is sent with the country code from PushLanguage.
        if (TheButtons.Button("push\nsend token", session != null && session.connected == true && PushNotification.Instance.registered == true)) {
            session.RegisterPush(PushNotification.Instance.clientHexToken, Multiplayer.Utils.PushLanguage.GetCountryCode(), null);
        }
        
        TheButtons.NextColumn();
        if (TheButtons.Button("get profiles", session != null && session.connected == true)) {
            session.profiles.RetrieveProfiles(1, 10);
        }
        // Conditioned on the session having no profiles; the new profile is built from the
        // session's player id, given endurance 10 and my_fbid as its name, then synced without a
        // callback.
        if (TheButtons.Button("create profile", session != null && session.connected == true && session.profiles.profilesCount <= 0)) {
            Profile profile = new Profile(new ServerProfile(session.playerId));
            profile.data.endurance = 10;
            profile.name = my_fbid;

            session.profiles.SyncProfile(profile);
        }
        if (TheButtons.Button("update profile", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            // Re-syncs profile 0 as held in the cache, with the response logged by
            // OnProfileResponse.
            Profile profile = session.profiles.GetProfileByIndex(0);
            session.profiles.SyncProfile(profile, OnProfileResponse);
        }
        if (TheButtons.Button("get friend\nprofiles")) { 
            // Each click replaces the cache with one authenticated only by friend_fbid, so no
            // session is needed.
            friendProfiles = new ProfilesCache(new SessionAuth(friend_fbid));
            friendProfiles.RetrieveProfiles(1, 10, OnProfileResponse);
        }

        if (TheButtons.Button("get random\nprofiles")) {
            var query = QueryRandomProfilesCommand.Create(null, null, false, 1, 10);
            // AutoDispose is set on these one-off commands, which are not kept in any field after
            // Execute.
            query.SetOptions(CommandOpt.AutoDispose);
            query.OnProfileResponse += OnProfileResponse;
            query.Execute();
        }

        TheButtons.NextColumn();

        if (TheButtons.Button("get matches", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            // Profile 0 is read here, so the button needs at least one profile.
            Profile profile = session.profiles.GetProfileByIndex(0);
            session.matches.RetrieveMatches(profile);
        }
        if (TheButtons.Button("create match\nw/invite", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            Profile initiator = session.profiles.GetProfileByIndex(0);
            // The invited player uses other_fbid for its id, name and picture fields.
            Player player = new Player(other_fbid, other_fbid, other_fbid);
            Match m = new Match(initiator, player, 0);

            session.matches.CreateMatch(m, initiator);
        }
        // Needs profiles in both caches: profile 0 of the session is the initiator, and profile 0
        // of the friend cache is the opponent.
        if (TheButtons.Button("create match\nw/profile", session != null && session.connected == true && session.profiles.profilesCount > 0 && friendProfiles != null && friendProfiles.profilesCount > 0)) {
            Profile initiator = session.profiles.GetProfileByIndex(0);
            Profile opponent = friendProfiles.GetProfileByIndex(0);
            Match m = new Match(initiator, opponent, 0);

            session.matches.CreateMatch(m, initiator);
        }

        if (TheButtons.Button("query matches", session != null && session.connected == true)) {
            // Every filter argument is null here.
            session.matches.QueryMatches(null, null, null, null, null, 1, 10, OnMatchResponse);
        }
        // Joins, as profile 0, each cached match in which that profile's slot in the current turn
        // is EMPTY.
        if (TheButtons.Button("join\nall matches", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            Profile profile = session.profiles.GetProfileByIndex(0);
            for (int i = 0; i < session.matches.matchesCount; ++i) {
                
                var match = session.matches.GetMatchByIndex(i);

                // NOTE:this works only if in this match we are not taking part to it
                if (match.currentTurn.GetSlotByProfileId(profile.serverId).status == ServerSlotStatus.EMPTY) {
                    session.matches.JoinMatch(match, profile);
                }
            }
        }
        if (TheButtons.Button("play\nall matches", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            Profile profile = session.profiles.GetProfileByIndex(0);
            for (int i = 0; i < session.matches.matchesCount; ++i) {
                var match = session.matches.GetMatchByIndex(i);
                // In ACTIVE or RUNNING matches where profile 0's slot is ACTIVE, value1 in the
                // slot data is set to 7 and UpdateSlot is sent with both flags false.
                if (match.status == ServerMatchStatus.ACTIVE || match.status == ServerMatchStatus.RUNNING) {
                    if (match.currentTurn.GetSlotByProfileId(profile.serverId).status == ServerSlotStatus.ACTIVE) {
                        match.currentTurn.GetSlotByProfileId(profile.serverId).data.value1 = 7;
                        session.matches.UpdateSlot(match, profile, false, false);
                    }
                }
            }
        }
        // A RUNNING match has its turn closed only when the count of UPDATED slots equals its
        // profile count. With two profiles, UPDATED and UPDATED closes the turn, while UPDATED and
        // ACTIVE leaves it open.
        if (TheButtons.Button("close\nall turns", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            Profile profile = session.profiles.GetProfileByIndex(0);
            
            for (int i = 0; i < session.matches.matchesCount; ++i) {
                var match = session.matches.GetMatchByIndex(i);
                
                if (match.status == ServerMatchStatus.RUNNING) {
                    int updated_slots = 0;

                    for(int j=0;j<match.currentTurn.slotsCount;++j) {
                        var slot = match.currentTurn.GetSlotByIndex(j);

                        if(slot.status == ServerSlotStatus.UPDATED) {
                            updated_slots++;
                        }
                    }

                    if (updated_slots == match.profilesCount) {
                        session.matches.CloseTurn(match, profile);
                    }
                }
            }
        }
        if (TheButtons.Button("close\nall matches", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            Profile profile = session.profiles.GetProfileByIndex(0);
            for (int i = 0; i < session.matches.matchesCount; ++i) {
                
                var match = session.matches.GetMatchByIndex(i);

                // Only RUNNING matches whose current turn is already CLOSED are closed.
                if (match.status == ServerMatchStatus.RUNNING && match.currentTurn.status == ServerTurnStatus.CLOSED) {
                    session.matches.CloseMatch(match, profile);
                }
            }
        }

        TheButtons.NextColumn();

        if (TheButtons.Button("lb download")) {
            // The leaderboard query needs no session; an inline handler logs its response.
            var query = new QueryLeaderboardCommand(null, null, null, null, 1, 10);
            query.SetOptions(CommandOpt.AutoDispose);
            query.OnLeaderboardResponse += (obj) =>
            {
                Debug.Log(obj.response);
            };
            query.Execute();
        }

        if (TheButtons.Button("lb upload", session != null && session.connected == true && session.profiles.profilesCount > 0)) {
            List<LeaderboardRecord> records = new List<LeaderboardRecord>();
            // The upload holds a single record built from profile 0.
            records.Add(new LeaderboardRecord(session.profiles.GetProfileByIndex(0))); 
            var upload = new UploadLeaderboardCommand(null, "1", "1", null, records);
            upload.SetOptions(CommandOpt.AutoDispose);
            upload.OnLeaderboardResponse += (obj) => {
                Debug.Log(obj.response);
            };
            upload.Execute();
        }

        TheButtons.NextColumn();

        if (TheButtons.Button("api cmd test")) {
            // A bare GET through APICommand, independent of the session.
            var command = new APICommand("cazzi", "http://api-test.example/api/leaderboard", RequestMethod.Get);
            command.SetOptions(CommandOpt.AutoDispose);
            command.OnAPIResponse += (obj) => {
                Debug.Log(obj.response);
            };
            command.Execute();
        }

        TheButtons.NextColumn();

        if (TheButtons.Button("oauth\nget token")) {
            // Starts a password grant with the stored credentials; the parsed result replaces
            // token and is logged.
            var request = OAuth2Utils.CreateTokenRequest(oauthServerUrl, this.oauthClientID, this.oauthUsername, this.oauthPassword);
            OAuth2Utils.StartTokenRequest(
                request, 
                (req) => { this.token = OAuth2Utils.ParseTokenRequest(req); Debug.Log(this.token); }, 
                null);
        }
        // Button is evaluated before the null check, so the button call happens on every pass,
        // while its body runs only once a token exists.
        if (TheButtons.Button("oauth\nrefresh token") && this.token != null) {
            var request = OAuth2Utils.CreateTokenRequest(oauthServerUrl, this.oauthClientID, this.token.refreshToken);
            OAuth2Utils.StartTokenRequest(
                request,
                (req) => { this.token = OAuth2Utils.ParseTokenRequest(req); Debug.Log(this.token); },
                null);
        }
        if (TheButtons.Button("oauth start\ntoken renewer")) {
             if (this.oauthrenewer == null) {
                // Handlers are attached only when the renewer is created, so repeated start clicks
                // call Start again without stacking handlers.
                this.oauthrenewer = new OAuth2TokenRenewer(this.oauthServerUrl, this.oauthClientID, 5 * 60, 30 * 60);

                this.oauthrenewer.OnTokenRenewed += (ren) => { Debug.Log("token renewed"); Debug.Log(this.oauthrenewer.token); };
                this.oauthrenewer.OnTokenExpired += (ren) => { Debug.Log("token expired"); Debug.Log(this.oauthrenewer.token); };
            }
            this.oauthrenewer.Start(this.oauthUsername, this.oauthPassword);
        }
        if (TheButtons.Button("oauth pause\ntoken renewer", this.oauthrenewer != null)) {
            this.oauthrenewer.Pause();
        }
        if (TheButtons.Button("oauth unpause\ntoken renewer", this.oauthrenewer != null)) {
            this.oauthrenewer.Unpause();
        }
        if (TheButtons.Button("oauth stop\ntoken renewer", this.oauthrenewer != null)) {
            this.oauthrenewer.Stop();
        }
        // Renewing now passes the stored username and password again.
        if (TheButtons.Button("oauth\ntoken renewer\nrenew now", this.oauthrenewer != null)) {
            this.oauthrenewer.RenewNow(this.oauthUsername, this.oauthPassword);
        }

        TheButtons.NextColumn();


        TheButtons.End();
    }
}
