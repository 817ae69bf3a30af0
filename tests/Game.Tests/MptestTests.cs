using System.Collections.Generic;
using System.Linq;
using Multiplayer;
using UnityEngine;
using Xunit;

/// <summary>
/// The developer test screen (mptest, two users in mptest2) against the game-server stand-in.
/// </summary>
public class MptestTests
{
    static Session SessionOf(string user)
    {
        // Reads the private "session" field of the mptest component on mptest2/user1 or
        // mptest2/user2. It throws if that object cannot be found.
        return Run.Field<Session>(GameObject.Find("mptest2/" + user).GetComponent<mptest>(), "session");
    }

    static List<string> SignIn(Run run)
    {
        // Click asserts a successful click, so init is clicked only while its button is still
        // enabled.
        if (run.Enabled("facebook init")) run.Click("facebook init");
        return run.Click("facebook connect");
    }

    static void Connect(Run run)
    {
        SignIn(run);
        run.Click("connect");
    }

    [Fact]
    public void FacebookConnectCreatesASessionForTheSignedInUser()
    {
        using (Run run = new Run(fbUser: "prova7"))
        {
            Assert.Contains("Session created: Test prova7, facebookId: prova7", SignIn(run));
            Assert.False(run.Enabled("facebook connect"));
            Assert.True(run.Enabled("connect"));
        }
    }

    [Fact]
    public void ConnectAuthorisesTheSessionAndDisconnectEndsIt()
    {
        using (Run run = new Run())
        {
            SignIn(run);
            // Drops the sign-in requests, so the check below sees only those of connect.
            run.TakeRequests();
            run.Click("connect");
            Session session = SessionOf("user1");
            Assert.True(session.connected);
            Assert.False(string.IsNullOrEmpty(session.playerId));
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("POST /api/auth"));

            // Authorised caches read the player's own profiles.
            run.Click("get profiles");
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("GET /api/player/" + session.playerId + "/profiles"));

            run.Click("disconnect");
            Assert.False(session.connected);
            Assert.True(run.Enabled("connect"));
            // Once disconnected, the buttons that need an authorised session are disabled again.
            Assert.False(run.Enabled("get profiles"));
        }
    }

    [Fact]
    public void PushTokenIsSentToTheServer()
    {
        using (Run run = new Run())
        {
            Connect(run);
            // Token registration may already be done. Its button is clicked only when it is not,
            // since Click would fail on a disabled one.
            if (!PushNotification.Instance.registered) run.Click("push get token");
            Assert.False(run.Enabled("push get token"));
            Session session = SessionOf("user1");
            run.TakeRequests();
            run.Click("push send token");
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("POST /api/player/" + session.playerId + "/push"));
            Assert.True(session.pushRegistered);
        }
    }

    [Fact]
    public void ProfileIsCreatedOnceThenUpdated()
    {
        using (Run run = new Run())
        {
            Connect(run);
            Session session = SessionOf("user1");
            // Update stays disabled until the user has a profile.
            Assert.False(run.Enabled("update profile"));
            run.Click("create profile");
            Assert.Equal(1, session.profiles.profilesCount);
            Profile profile = session.profiles.GetProfileByIndex(0);
            Assert.NotEqual(ServerProfile.INVALID_PROFILE_ID, profile.serverId);
            Assert.Equal(10, profile.data.endurance);
            // One profile per user: create is disabled once one exists.
            Assert.False(run.Enabled("create profile"));

            run.TakeRequests();
            run.Click("update profile");
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("POST /api/player/" + session.playerId + "/profile/" + profile.serverId));
            // An update sends a request for the existing server id and adds no second profile.
            Assert.Equal(1, session.profiles.profilesCount);
        }
    }

    [Fact]
    public void FriendAndRandomProfiles()
    {
        using (Run run = new Run())
        {
            // No profile for the friend yet: an empty list, no error.
            List<string> log = run.Click("get friend profiles");
            // Asked before connecting, the server answers with an empty row list and error code
            // 200.
            Assert.Contains(log, l => l.Contains("\"rows\":[]") && l.Contains("\"error_code\":200"));

            Connect(run);
            run.Click("create profile");
            string own = SessionOf("user1").profiles.GetProfileByIndex(0).serverId;
            log = run.Click("get random profiles");
            Assert.Contains(log, l => l.Contains("\"error_code\":200"));
            // Random profiles come from the server's zenmelor endpoint, and the user's own new
            // profile is among them.
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("GET /api/zenmelor/profiles"));
            Assert.Contains(log, l => l.Contains("\"id\":\"" + own + "\""));
        }
    }

    [Fact]
    public void TwoUsersCreateJoinPlayAndCloseAMatch()
    {
        using (Run run = new Run())
        {
            // user2 signs in as prova2 and makes a profile.
            run.Click("switch to user2");
            Facebook.StandInSettings.UserId = "prova2";
            Facebook.StandInSettings.AccessToken = "prova2-token";
            Connect(run);
            run.Click("create profile");
            Session second = SessionOf("user2");

            // user1 (prova1) finds prova2's profile and challenges it.
            run.Click("switch to user1");
            Facebook.StandInSettings.UserId = "prova1";
            Facebook.StandInSettings.AccessToken = "prova1-token";
            Connect(run);
            run.Click("create profile");
            Session first = SessionOf("user1");
            run.Click("get friend profiles");
            // The friend lookup loads prova2's profile, which enables creating a match with it.
            Assert.True(run.Enabled("create match w/profile"));
            run.Click("create match w/profile");
            run.Click("get matches");
            Assert.Equal(1, first.matches.matchesCount);
            Match match = first.matches.GetMatchByIndex(0);
            Assert.Equal(ServerMatchStatus.WAITING, match.status);

            // user2 joins and plays.
            run.Click("switch to user2");
            run.Click("get matches");
            Assert.Equal(1, second.matches.matchesCount);
            // Joining moves the match from WAITING to ACTIVE.
            run.Click("join all matches");
            run.Click("get matches");
            Assert.Equal(ServerMatchStatus.ACTIVE, second.matches.GetMatchByIndex(0).status);
            run.TakeRequests();
            run.Click("play all matches");
            // Playing posts a turn for the match that user1 created.
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("POST /api/match/" + match.serverId + "/turn/"));

            // user1 plays, closes the turn, then the match.
            run.Click("switch to user1");
            run.Click("get matches");
            run.Click("play all matches");
            run.Click("get matches");
            match = first.matches.GetMatchByIndex(0);
            // Both players have now played, so both slots of the current turn are UPDATED.
            Assert.Equal(2, match.currentTurn.GetSlotsCountByStatus(ServerSlotStatus.UPDATED));
            // value1 of user1's slot is expected to be 7 once user1 has played.
            Assert.Equal(7, match.currentTurn.GetSlotByProfileId(first.profiles.GetProfileByIndex(0).serverId).data.value1);
            run.Click("close all turns");
            run.Click("get matches");
            // The turn is closed first, then the match, each checked after fetching the matches
            // again.
            Assert.Equal(ServerTurnStatus.CLOSED, first.matches.GetMatchByIndex(0).currentTurn.status);
            run.Click("close all matches");
            run.Click("get matches");
            Assert.Equal(ServerMatchStatus.CLOSED, first.matches.GetMatchByIndex(0).status);
        }
    }

    [Fact]
    public void CreateMatchWithInviteWaitsForTheInvitedPlayer()
    {
        using (Run run = new Run())
        {
            Connect(run);
            run.Click("create profile");
            run.Click("create match w/invite");
            run.Click("get matches");
            Match match = SessionOf("user1").matches.GetMatchByIndex(0);
            Assert.Equal(ServerMatchStatus.WAITING, match.status);
            // The invitation names prova3, and the match waits for that player.
            Assert.True(match.IsInvited("prova3"));
        }
    }

    [Fact]
    public void SwitchKeepsOneSessionPerScreen()
    {
        using (Run run = new Run())
        {
            Connect(run);
            run.Click("switch to user2");
            // After the switch only the active user's object can be found, and user2 has not
            // connected.
            Assert.False(GameObject.Find("mptest2/user1") != null);
            Assert.False(run.Enabled("disconnect"));
            Assert.Null(SessionOf("user2"));
            run.Click("switch to user1");
            // Switching back shows user1's session still connected.
            Assert.True(SessionOf("user1").connected);
            Assert.True(run.Enabled("disconnect"));
        }
    }

    [Fact]
    public void LeaderboardUploadThenDownload()
    {
        using (Run run = new Run())
        {
            Connect(run);
            run.Click("create profile");
            string id = SessionOf("user1").profiles.GetProfileByIndex(0).serverId;
            run.Click("lb upload");
            // The upload is checked straight against the server's leaderboard for the profile id.
            Assert.Contains("\"id\":\"" + id + "\"", HostRun.Http(run.Server, "/api/leaderboard?profile_ids=" + id));
            run.TakeRequests();
            run.Click("lb download");
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("GET /api/leaderboard"));
        }
    }

    [Fact]
    public void ApiCommandSendsARawGet()
    {
        using (Run run = new Run())
        {
            // The raw command needs no sign-in.
            run.Click("api cmd test");
            Assert.Contains(run.TakeRequests(), r => r.StartsWith("GET /api/leaderboard"));
        }
    }

    [Fact]
    public void AnErrorCodeFromTheServerLeavesTheSessionUnconnected()
    {
        using (Run run = new Run())
        {
            SignIn(run);
            Session session = SessionOf("user1");
            // Every reply now carries error code 500, so the connect is refused.
            run.Server.ForcedErrorCode = 500;
            run.Click("connect");
            Assert.False(session.connected);
            Assert.True(run.Enabled("connect"));
        }
    }

    [Fact]
    public void AnUnreachableServerIsRetriedThenReported()
    {
        using (Run run = new Run())
        {
            SignIn(run);
            Session session = SessionOf("user1");
            run.Server.Stop();
            // Engine time before the click. RunUntilIdle advances it through the transport's waits
            // between retries.
            float start = Time.time;
            run.Click("connect");
            Assert.False(session.connected);
            // Five retries, a second apart, before the transport gives up.
            Assert.True(Time.time - start >= 5f);
        }
    }
}
