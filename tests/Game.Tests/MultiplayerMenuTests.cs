/*
 * Each test starts a fresh StandInServer, signs one or more players in through Play, sends UI
 * commands, and checks the per-command output Play returns. It also checks the server's own stored
 * state through Http. Players run one after another against the same server, so later runs see
 * what earlier ones stored. The asserts read a command's output at its position in the command
 * list plus three. Profile ids are read as given out in sign-in order from 2000001, so the same
 * player name has a different id from test to test. Every test stops its server in finally, so a
 * failed assert does not leave it running.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;
using static HostRun;

/// <summary>
/// The multiplayer screens run from the start against the game-server stand-in, one player a run.
/// </summary>
public class MultiplayerMenuTests
{
    /// <summary>
    /// Path prefix of the friend rows on the friends page; it ends in a slash so a row's name and
    /// its button can be appended.
    /// </summary>
    const string Friends = "UIRoot/PageMultiplayerFacebookFriendsContent/friendsChallengeController/m_uiGrid/";
    /// <summary>
    /// Format string for pressing a mode card: string.Format(ModeCard, 1) targets
    /// elemPrefab(Clone)#1. The tests press cards 1, 3 and 4, and pressing card 3 later yields a
    /// match stored with "type":3.
    /// </summary>
    const string ModeCard = "send \"UIRoot/MultiplayerGameModeMC/uiGameModes/elemPrefab(Clone)#{0}\" OnPressed";

    [Fact]
    public void SignInSyncsTheProfileAndShowsTheMatchList()
    {
        // The server's Log callback is set before any run, so every request of the first sign-in
        // is captured.
        StandInServer server = StandInServer.Start();
        List<string> requests = new List<string>();
        // The lock keeps concurrent Log calls from appending to the list at the same time.
        server.Log = line => { lock (requests) requests.Add(line); };
        try
        {
            // The first sign-in has no profile yet and must create one; run[3] is the output of
            // the "screen" command.
            List<string> run = Play(server, "prova1", "screen");
            Assert.Contains("[content] PageMultiplayerMenuContent", run[3]);
            Assert.Contains("[content] PageMultiplayerSideBarMC", run[3]);
            // The trailing " ->" separates the create call on /profile from an update on
            // /profile/<id>, so only creation matches.
            Assert.Contains(requests, r => r.StartsWith("POST /api/player/1000001/profile ->"));

            // The second time the profile is updated, not created again.
            requests.Clear();
            Play(server, "prova1");
            // Profile 2000001 is the one the first run created, being the first profile on this
            // server.
            Assert.Contains(requests, r => r.StartsWith("POST /api/player/1000001/profile/2000001"));
            Assert.DoesNotContain(requests, r => r.StartsWith("POST /api/player/1000001/profile ->"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheFriendsPageSaysWhenTheFriendsListCannotBeHad()
    {
        StandInServer server = StandInServer.Start();
        // Only the public_profile permission is granted, so the friends list cannot be fetched.
        // The setting is shared static state and is removed in finally so later tests get the
        // default.
        HostRun.Settings["STANDIN_FB_PERMISSIONS"] = "public_profile";
        try
        {
            List<string> run = Play(server, "prova1", "send UIRoot/PageMultiplayerMenuContent OnFacebookFriendsClick", "screen");
            // run[4] is the "screen" command after the friends click.
            Assert.Contains("label m_infoLabel: Your friends list could not be downloaded.", run[4]);
        }
        finally
        {
            HostRun.Settings.Remove("STANDIN_FB_PERMISSIONS");
            server.Stop();
        }
    }

    [Fact]
    public void AFriendIsChallengedJoinedAndListed()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // prova2 signs in first, so it gets profile 2000001 and prova1 gets 2000002.
            Play(server, "prova2");

            // prova1 challenges prova2 (a profile) and prova3 (no profile: an invite) to a Match.
            List<string> run = Play(server, "prova1",
                "send UIRoot/PageMultiplayerMenuContent OnFacebookFriendsClick", "screen",
                "send " + Friends + "m_challengeFriendContainerPrefab(Clone)/m_challengeButton OnClick",
                string.Format(ModeCard, 1), "screen",
                "send UIRoot/StatBarBackButtonMenuContent/backButton OnClick",
                "send UIRoot/PageMultiplayerMenuContent OnFacebookFriendsClick",
                "send \"" + Friends + "m_challengeFriendContainerPrefab(Clone)#2/m_challengeButton\" OnClick",
                string.Format(ModeCard, 1),
                "send UIRoot/StatBarBackButtonMenuContent/backButton OnClick",
                "send UIRoot/PageMultiplayerMenuContent OnFacebookFriendsClick", "screen",
                "send \"" + Friends + "m_inviteFriendsPrefab(Clone)\" OnInviteFriendsPressed");
            // run[4] is the friends page. prova2 is listed with a profile, and prova3, who never
            // signed in, is listed as well.
            Assert.Contains("label m_profileNameLabel: Test prova2", run[4]);
            Assert.Contains("label m_profileNameLabel: Test prova3", run[4]);
            // run[7] follows the first challenge in mode 1: the single match page waits for
            // prova2's answer.
            Assert.Contains("[content] PageMultiplayerSingleMatchMC", run[7]);
            Assert.Contains("Waiting for your opponent to accept", run[7]);
            // Both friends are now challenged: their buttons are off.
            Assert.Contains("m_challengeButton (" + Friends + "m_challengeFriendContainerPrefab(Clone)/m_challengeButton) [disabled]", run[14]);
            Assert.Contains("m_challengeButton (" + Friends + "m_challengeFriendContainerPrefab(Clone)#2/m_challengeButton) [disabled]", run[14]);
            // run[15] is the press on the invite row, whose output logs an app request.
            Assert.Contains("[FB] app request request1 sent to", run[15]);

            // Profile 2000002 is prova1 here; its matches record prova3 by Facebook id in
            // invite_list.
            string invited = Http(server, "/api/matches?profile_id=2000002");
            Assert.Contains("\"invite_list\":[{\"facebook_id\":\"prova3\"", invited);

            // prova2 finds the challenge in the list and accepts it.
            run = Play(server, "prova2", "screen",
                "send \"UIRoot/PageMultiplayerMenuContent/matchList/matchesGrid/matchDescriptionPrefab(Clone)\" OnMatchPressed", "screen",
                "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnPressed", "screen");
            // run[3] is prova2's menu at sign-in, where prova1's challenge shows under the
            // challenges heading.
            Assert.Contains("Challenges for you", run[3]);
            Assert.Contains("label matchTypeLabel: Match", run[5]);
            // Profile 2000001 is prova2, so after the sidebar press prova2 has an ACTIVE match on
            // the server.
            Assert.Contains("ACTIVE", Http(server, "/api/matches?profile_id=2000001&statuses=ACTIVE"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ALockedModeOffersThePurchaseAndStaysLocked()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // Card 4 is locked. run[4] shows its offer with title and price, the press read at
            // run[5] reports the declined purchase, and run[6] still shows the same offer on the
            // mode screen.
            List<string> run = Play(server, "prova1", "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick", "screen",
                string.Format(ModeCard, 4), "screen");
            Assert.Contains("label title: Basket\n  label priceLabel: 0.99", run[4]);
            Assert.Contains("In-app purchase failed: payment declined", run[5]);
            Assert.Contains("label title: Basket\n  label priceLabel: 0.99", run[6]);
            Assert.Contains("[content] MultiplayerGameModeMC", run[6]);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ARandomOpponentComesFromTheServerOrNoPlayerIsFound()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // With prova1 alone on the server there is no opponent to find, so run[5] is a popup
            // instead of a match page.
            List<string> run = Play(server, "prova1", "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick",
                string.Format(ModeCard, 1), "screen");
            Assert.Contains("[content] PopupContent", run[5]);

            // Signing prova2 in gives the server a second profile, so the same three commands now
            // open a match.
            Play(server, "prova2");
            run = Play(server, "prova1", "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick",
                string.Format(ModeCard, 1), "screen");
            Assert.Contains("[content] PageMultiplayerSingleMatchMC", run[5]);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheLeaderboardOpensOnTheOwnPageAndPages()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // prova1 signs in first and gets 2000001; the twelve posts each add one loss and no
            // points.
            Play(server, "prova1");
            for (int i = 0; i < 12; i++)
            {
                Http(server, "/api/leaderboard?profile_id=2000001", "{\"updatedLeaderboard\":[{\"profile_id\":\"2000001\",\"changes\":{\"win\":0,\"draw\":0,\"lose\":1,\"points\":0}}],\"match_type\":\"1\"}");
            }
            // Players 2 to 12 get ids 2000002 to 2000012 and one win each, worth 30 - i points.
            // Player2 has 28 and player12 has 18, so all eleven rank above prova1's 0.
            for (int i = 2; i <= 12; i++)
            {
                Play(server, "player" + i);
                string id = (2000000 + i).ToString();
                Http(server, "/api/leaderboard?profile_id=" + id, "{\"updatedLeaderboard\":[{\"profile_id\":\"" + id + "\",\"changes\":{\"win\":1,\"draw\":0,\"lose\":0,\"points\":" + (30 - i) + "}}],\"match_type\":\"1\"}");
            }
            // The screens sit at command positions 1, 3, 5 and 7 and are read as run[4], run[6],
            // run[8] and run[10].
            List<string> run = Play(server, "prova1", "send UIRoot/PageMultiplayerSideBarMC OnLeaderboardButtonPressed", "screen",
                "send UIRoot/MultiplayerLeaderboardMC/paginator OnPreviousPagePressed", "screen",
                "send UIRoot/MultiplayerLeaderboardMC/paginator OnNextPagePressed", "screen",
                "send UIRoot/MultiplayerLeaderboardMC/paginator OnPreviousLeaderboardPressed", "screen");
            // Eleven players ahead: the own rank 12 is on page 2 of 2.
            Assert.Contains("label labelRank: 12", run[4]);
            Assert.Contains("label pageInfo: 2/2", run[4]);
            // The trailing newline keeps "1" from also matching ranks 10, 11 and 12.
            Assert.Contains("label labelRank: 1\n", run[6]);
            Assert.Contains("label pageInfo: 1/2", run[6]);
            Assert.Contains("label pageInfo: 2/2", run[8]);
            // OnPreviousLeaderboardPressed switches to another leaderboard rather than another
            // page, so the title changes.
            Assert.Contains("label leaderboardTitle: CROSSBAR", run[10]);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AServerErrorShowsThePopupAndOkLeavesMultiplayer()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // The first sign-in runs without errors, so the profile exists before failures start.
            Play(server, "prova1");
            // From here the server answers with code 500, so the next sign-in meets an error.
            server.ForcedErrorCode = 500;
            // run[3] is the error popup; its yes button leads back to the home nav bar at run[5].
            List<string> run = Play(server, "prova1", "screen", "send UIRoot/PopupContentChooseWithIconMenu/yesButton OnClick", "screen");
            Assert.Contains("[content] PopupContentChooseWithIconMenu", run[3]);
            Assert.Contains("[content] NavBarContentHome", run[5]);
            Assert.DoesNotContain("PageMultiplayer", run[5]);
        }
        finally
        {
            server.Stop();
        }
    }
    [Fact]
    public void ARunningMatchIsResignedFromItsPage()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // prova1 signs in first (2000001), prova2 second (2000002).
            Play(server, "prova1");
            Play(server, "prova2");
            // The match is posted as prova2 with prova1 in profiles_list, so prova1 finds it in
            // its match list at sign-in.
            Http(server, "/api/match?profile_id=2000002", "{\"type\":1,\"profiles_list\":[{\"profile_id\":\"2000001\"}]}");
            List<string> run = Play(server, "prova1",
                "send \"UIRoot/PageMultiplayerMenuContent/matchList/matchesGrid/matchDescriptionPrefab(Clone)\" OnMatchPressed",
                "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnPressed", "screen",
                "send UIRoot/PageMultiplayerSingleMatchMC OnResignPressed", "screen");
            // run[5] is the match page after the sidebar press; the resign at position 3 returns
            // to the menu at run[7].
            Assert.Contains("[content] PageMultiplayerSingleMatchMC", run[5]);
            Assert.Contains("[content] PageMultiplayerMenuContent", run[7]);
            // The status is read from prova2's side, the match owner, so the resignation must have
            // reached the server.
            Assert.Contains("\"status\":\"RESIGNED\"", Http(server, "/api/matches?profile_id=2000002"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ALeaderboardRowIsChallengedInAChosenMode()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // prova2 gets 2000001 and a leaderboard row with one win and 3 points, so it appears
            // on prova1's leaderboard.
            Play(server, "prova2");
            Http(server, "/api/leaderboard?profile_id=2000001", "{\"updatedLeaderboard\":[{\"profile_id\":\"2000001\",\"changes\":{\"win\":1,\"draw\":0,\"lose\":0,\"points\":3}}],\"match_type\":\"1\"}");
            // The invite button on the first leaderboard row opens the mode choice with prova2 as
            // opponent (run[5]); card 3 then creates the match (run[7]).
            List<string> run = Play(server, "prova1", "send UIRoot/PageMultiplayerSideBarMC OnLeaderboardButtonPressed",
                "send \"UIRoot/MultiplayerLeaderboardMC/leaderboardGrid/leaderboardPlayerInfo(Clone)\" OnInviteButtonPressed", "screen",
                string.Format(ModeCard, 3), "screen");
            Assert.Contains("label opponent: Test prova2", run[5]);
            Assert.Contains("[content] PageMultiplayerSingleMatchMC", run[7]);
            // Read from prova2's side, the match has type 3 and owner 2000002, which is prova1.
            string matches = Http(server, "/api/matches?profile_id=2000001");
            Assert.Contains("\"type\":3", matches);
            Assert.Contains("\"owner_profile_id\":\"2000002\"", matches);
        }
        finally
        {
            server.Stop();
        }
    }
    [Fact]
    public void TheMatchListRefreshPicksUpAMatchAnotherPlayerMade()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            // prova2 becomes 2000001 and prova1 2000002.
            Play(server, "prova2");
            Play(server, "prova1");
            // A type 2 match owned by prova2 against prova1 exists before prova1 signs in, so its
            // row shows the Points label.
            Http(server, "/api/match?profile_id=2000001", "{\"type\":2,\"profiles_list\":[{\"profile_id\":\"2000002\"}]}");
            // The arguments pair the Points label with a callback that posts a second match, type
            // 3, from the same owner; 850 frames then run before the final screen.
            string run = HostRun.GameWhile(server, "prova1", SignIn.Concat(new[] { "screen" }).ToArray(), "label matchLabelType: Points",
                () => Http(server, "/api/match?profile_id=2000001", "{\"type\":3,\"profiles_list\":[{\"profile_id\":\"2000002\"}]}"),
                "frames 850", "screen");
            // The new match takes the first row, the one the same opponent's Points match had.
            string refreshed = run.Substring(run.LastIndexOf("[host] > screen"));
            Assert.Contains("label categoryLabel: Challenges for you", refreshed);
            Assert.Contains("label matchLabelType: Free kicks", refreshed);
            Assert.Contains("label matchLabelType: Points", refreshed);
        }
        finally
        {
            server.Stop();
        }
    }
}
