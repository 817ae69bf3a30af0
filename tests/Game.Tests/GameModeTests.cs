/*
 * Drives the game host in its own process through HostRun, and one StandInServer per test outlives
 * each run, so each player's sign-in, matches and results carry over from one run to the next.
 * Each run returns the host's output per command: [0] is the start, and Play prepends the two
 * sign-in commands, which take [1] and [2]. So the first command a test passes has its output at
 * [3]. Helpers read matches back from the server over HTTP, unpack a slot's counters, and parse
 * the countdown and logged positions out of printed text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static HostRun;

/// <summary>
/// Multiplayer matches played from the single match page: the play reaches the game as the
/// engine delivers it (a touch, the ball in a trigger, game time) and the results reach the server.
/// </summary>
public class GameModeTests
{
    const string OpenFirstMatch = "send \"UIRoot/PageMultiplayerMenuContent/matchList/matchesGrid/matchDescriptionPrefab(Clone)\" OnMatchPressed";
    const string SidebarButton = "send UIRoot/PageMultiplayerSideBarMC/multiplayerSidebar OnPressed";
    const string Touch = "send GameplayManager/SphereTouchDetector OnPress true";

    /// <summary>
    /// Asks the server for the profile's matches and returns the first row. Indexing throws when
    /// the list is empty.
    /// </summary>
    static Dictionary<string, object> Match(StandInServer server, string profileId)
    {
        var reply = (Dictionary<string, object>)MiniJSON.Json.Deserialize(Http(server, "/api/matches?profile_id=" + profileId));
        return (Dictionary<string, object>)((List<object>)reply["rows"])[0];
    }

    /// <summary>Occasion, Success, Failure, PlayerGoal, OpponentGoal of the profile's slot in the last turn.</summary>
    static int[] Slot(Dictionary<string, object> match, string profileId)
    {
        // The last turn is taken as the current one. Single throws unless exactly one slot carries
        // the profile id.
        var turn = (Dictionary<string, object>)((List<object>)match["turns"]).Last();
        var slot = ((List<object>)turn["slots"]).Cast<Dictionary<string, object>>().Single(s => (string)s["profile_id"] == profileId);
        // The base64 data_buffer is decoded. The five counters start at byte offset 4.
        byte[] data = Convert.FromBase64String((string)((Dictionary<string, object>)slot["slot_data"])["data_buffer"]);
        // Counter i is byte 4+2i as the high byte and byte 5+2i as the low one. The cast through
        // short makes values from 0x8000 up negative. For example, bytes 0x00, 0x96 give 150.
        return Enumerable.Range(0, 5).Select(i => (int)(short)((data[4 + 2 * i] << 8) | data[5 + 2 * i])).ToArray();
    }

    static int TimeLeft(string screen)
    {
        // Reads the two characters after "00:" as the seconds. For "label timleftTimerLabel:
        // 00:29" it returns 29.
        string label = "label timleftTimerLabel: 00:";
        return int.Parse(screen.Substring(screen.IndexOf(label) + label.Length, 2));
    }

    /// <summary>prova1 (profile 2000001) and prova2 (2000002) sign in; prova2 challenges prova1.</summary>
    static StandInServer Challenge(int type)
    {
        // Both players sign in before the POST, so that profiles 2000001 and 2000002 exist when
        // 2000002 creates a match of the given type listing 2000001.
        StandInServer server = StandInServer.Start();
        Play(server, "prova1");
        Play(server, "prova2");
        Http(server, "/api/match?profile_id=2000002", "{\"type\":" + type + ",\"profiles_list\":[{\"profile_id\":\"2000001\"}]}");
        return server;
    }

    [Fact]
    public void AChallengeIsPlayedUntilTimeRunsOutAndClosesWithTheLeaderboard()
    {
        StandInServer server = Challenge(4);
        try
        {
            // Output indices: [6] is the first screen, [9] is after the first goal, [12] after the
            // second goal, [15] is the output of the 1750 frames, and [16] is the screen after
            // them.
            List<string> run = Play(server, "prova1", OpenFirstMatch, SidebarButton, SidebarButton, "screen",
                Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball", "screen", Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball", "screen",
                Touch, "send Stadio_indoor/GameArea OnTriggerExit Ball", "frames 1750", "screen");
            // The countdown starts when the player can act: its 30 s less the frames that passed.
            Assert.Contains("label timleftTimerLabel: 00:29", run[6]);
            // Each success adds its bonus time to the countdown.
            Assert.True(TimeLeft(run[12]) > TimeLeft(run[9]), run[9] + run[12]);
            Assert.Contains("label scoreLabel: 150", run[12]);
            Assert.Contains("GameplayManager: Failure", run[15]);
            Assert.Contains("Opponent's turn", run[16]);
            // Four occasions come from the two goals, the ball leaving the area and the time
            // running out. That gives two successes and two failures, with PlayerGoal holding the
            // score 150 and no opponent goals.
            Assert.Equal(new[] { 4, 2, 2, 150, 0 }, Slot(Match(server, "2000001"), "2000001"));

            // prova2 plays its turn: one success, then time runs out; the match closes.
            run = Play(server, "prova2", OpenFirstMatch, SidebarButton, Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball", "frames 1750",
                OpenFirstMatch, "screen");
            Dictionary<string, object> match = Match(server, "2000002");
            // The status is read from prova2's list, once both players have had a turn.
            Assert.Equal("CLOSED", match["status"]);
            // run[9] is the screen after reopening the match: [3] open, [4] sidebar, [5] touch,
            // [6] goal, [7] frames, [8] open again.
            Assert.Contains("label scorePlayer: 50", run[9]);
            Assert.Contains("label scoreOpponent: 150", run[9]);
            // A finished match is renewed: a new challenge of the same kind, waiting for prova1.
            Play(server, "prova2", OpenFirstMatch, SidebarButton);
            // The renewed match is looked for in prova1's list, since it waits for prova1. The id
            // is matched exactly as the server returns it.
            Assert.Contains("\"id\":\"3000002\",\"owner_profile_id\":\"2000002\",\"status\":\"WAITING\",\"type\":4", Http(server, "/api/matches?profile_id=2000001"));

            // CalculatePoints: three points for the win, none for the loss.
            string board = Http(server, "/api/leaderboard?profile_ids=2000001,2000002&match_type=4");
            Assert.Contains("\"id\":\"2000001\"", board);
            // Rows stay in the server's order. The checks below take rows[0] as the winner and
            // rows[1] as the loser.
            var rows = ((List<object>)((Dictionary<string, object>)MiniJSON.Json.Deserialize(board))["rows"]).Cast<Dictionary<string, object>>().ToList();
            Assert.Equal("3", rows[0]["points"].ToString());
            Assert.Equal("1", rows[0]["win"].ToString());
            Assert.Equal("0", rows[1]["points"].ToString());
            Assert.Equal("1", rows[1]["lose"].ToString());
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ATrainingMultipliesItsPointsPerSuccess()
    {
        StandInServer server = Challenge(2);
        try
        {
            // Indices: [10] is the screen after two goals in a row, [13] the screen after the ball
            // left the area, and [14] the 3500 frames.
            List<string> run = Play(server, "prova1", OpenFirstMatch, SidebarButton, SidebarButton,
                Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball", Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball", "screen",
                Touch, "send Stadio_indoor/GameArea OnTriggerExit Ball", "screen", "frames 3500");
            // Two successes in a row bring the multiplier to x3.
            Assert.Contains("label multiplierLabel: x3", run[10]);
            Assert.Contains("label scoreLabel: 250", run[10]);
            // A failure sets the multiplier back.
            Assert.Contains("label multiplierLabel: x1", run[13]);
            // The time-out counts as one more failed occasion.
            Assert.Equal(new[] { 4, 2, 2, 250, 0 }, Slot(Match(server, "2000001"), "2000001"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AnOnlineFriendlySendsItsGoals()
    {
        StandInServer server = Challenge(1);
        try
        {
            List<string> run = Play(server, "prova1", OpenFirstMatch, SidebarButton, SidebarButton,
                Touch, "send Stadio_street/Goal OnTriggerEnter Ball", Touch, "send Stadio_street/OwnGoal OnTriggerEnter Ball",
                Touch, "send Stadio_street/Goal OnTriggerEnter Ball", "frames 4600");
            // The timeout line is searched for in the joined output of all commands.
            Assert.Contains("GameplayManager: Timeout", string.Join("", run));
            // The opponent's goal ends the second shot (its one ending event): three shots, two in.
            Assert.Equal(new[] { 3, 2, 1, 2, 1 }, Slot(Match(server, "2000001"), "2000001"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AnOfflineMatchSimulatesTheOpponentAndUploadsTheLeaderboard()
    {
        StandInServer server = StandInServer.Start();
        // Filled by the server's Log callback under a lock on the list.
        List<string> requests = new List<string>();
        server.Log = line => { lock (requests) requests.Add(line); };
        try
        {
            // prova2 signs in first, so another profile exists when prova1 picks a random
            // opponent. The later leaderboard POST names 2000002.
            Play(server, "prova2");
            // Indices: [3] random opponent, [4] the game mode element, [5] sidebar, [6] touch, [7]
            // goal, [8] 3000 frames, [9] the screen afterwards.
            List<string> run = Play(server, "prova1", "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick",
                "send \"UIRoot/MultiplayerGameModeMC/uiGameModes/elemPrefab(Clone)#3\" OnPressed", SidebarButton,
                Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball", "frames 3000", "screen");
            // The results update the opponent's leaderboard entry, yet no match request is ever
            // sent.
            Assert.Contains(requests, r => r.StartsWith("POST /api/leaderboard?profile_id=2000002"));
            Assert.Contains("[content] PageMultiplayerMenuContent", run[9]);
            Assert.DoesNotContain(requests, r => r.StartsWith("POST /api/match"));

            // The level rises with each success up to the mode's maximum, 10, and stays there.
            string[] freeKicks = { "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick",
                "send \"UIRoot/MultiplayerGameModeMC/uiGameModes/elemPrefab(Clone)#3\" OnPressed", SidebarButton };
            List<string> steps = new List<string>(freeKicks);
            // Eleven touch-and-goal pairs in one match. All outputs are joined for the level
            // checks.
            for (int i = 0; i < 11; i++) steps.AddRange(new[] { Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball" });
            string levels = string.Concat(Play(server, "prova1", steps.ToArray()));
            Assert.Contains("FREEKICKCHALLENGE level 10", levels);
            Assert.DoesNotContain("FREEKICKCHALLENGE level 11", levels);

            // A leaderboard that the server cannot give still ends the wait for the results.
            string failed = GameWhile(server, "prova1", SignIn.Concat(freeKicks).ToArray(), "challengeTraining_running",
                () => server.ForcedErrorCode = 500, Touch, "send Stadio_indoor/Goal OnTriggerEnter Ball", "frames 3000", "screen");
            // Only the output after the last screen prompt is checked, so an earlier menu screen
            // cannot satisfy it.
            Assert.Contains("[content] PageMultiplayerMenuContent", failed.Substring(failed.LastIndexOf("> screen")));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void PlayStopsWhenNoCreditsAreLeft()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            Play(server, "prova2");
            List<string> commands = new List<string>();
            // Six rounds, each of opponent pick, mode pick, sidebar and 3000 frames.
            for (int i = 0; i < 6; i++)
            {
                commands.Add("send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick");
                commands.Add("send \"UIRoot/MultiplayerGameModeMC/uiGameModes/elemPrefab(Clone)#3\" OnPressed");
                commands.Add(SidebarButton);
                commands.Add("frames 3000");
            }
            commands.Add("screen");
            List<string> run = Play(server, "prova1", commands.ToArray());
            // Loads from game_menu and from intro both count. Five loads from six rounds means one
            // round never reached loading.
            Assert.Equal(5, run.Count(part => part.Contains("FSM: game_menu -> loading_game_mode") || part.Contains("FSM: intro -> loading_game_mode")));
            Assert.Contains("label creditsLabel: 0", run.Last());
            Assert.DoesNotContain("PageMultiplayerSingleMatchMC", run.Last());
        }
        finally
        {
            server.Stop();
        }
    }
    [Fact]
    public void AFreeKickSetsUpTheWallBetweenBallAndNearPost()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            Play(server, "prova2");
            List<string> run = Play(server, "prova1", "send UIRoot/PageMultiplayerMenuContent OnRandomOpponentClick",
                "send \"UIRoot/MultiplayerGameModeMC/uiGameModes/elemPrefab(Clone)#3\" OnPressed", SidebarButton,
                "send UIRoot/CameraBehaviourButtonContent OnClick");
            // run[5] is the sidebar's output, where the scheduler logs the schema line with each
            // object's position.
            string setup = run[5].Split('\n').First(l => l.StartsWith("CommandScheduler: schema FREEKICKCHALLENGE (FreeKickBehaviour)"));
            Vector3 ball = Positions(setup, "Ball")[0];
            Vector3 nearPost = new Vector3(52.5f, 0, 3.66f);
            // Every "Barrier(...)" match on the line is one wall member.
            List<Vector3> wall = Positions(setup, "Barrier");
            Assert.Equal(5, wall.Count);
            // The wall starts on the line from the ball to the near post and stands between them.
            Assert.Equal(Vector3.Distance(ball, nearPost), Vector3.Distance(ball, wall[0]) + Vector3.Distance(wall[0], nearPost), 1);
            // InRange needs ball.x ≤ member.x ≤ nearPost.x, so the ball is expected on the
            // smaller-x side.
            foreach (Vector3 member in wall) Assert.InRange(member.x, ball.x, nearPost.x);
            // run[6] is the output of the camera button.
            Assert.Contains("CamerasManager: behaviour OnTopView", run[6]);
        }
        finally
        {
            server.Stop();
        }
    }

    static List<Vector3> Positions(string line, string name)
    {
        List<Vector3> found = new List<Vector3>();
        // Each match is name followed by "(x, y, z)" built from digits, minus signs and dots. For
        // example, "Ball(10.5, 0, -3)" gives (10.5, 0, -3).
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, name + @"\(([-0-9.]+), ([-0-9.]+), ([-0-9.]+)\)"))
        {
            // The invariant culture reads the dot as the decimal separator whatever the machine's
            // locale.
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            found.Add(new Vector3(float.Parse(m.Groups[1].Value, inv), float.Parse(m.Groups[2].Value, inv), float.Parse(m.Groups[3].Value, inv)));
        }
        return found;
    }
}
