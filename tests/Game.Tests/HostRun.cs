using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using GameServer;

/// <summary>
/// The game started as README says (the host, `game` mode) in a process of its own, against a
/// game-server stand-in that the test holds; each run gets its own data folder unless one is given.
/// </summary>
public static class HostRun
{
    /// <summary>
    /// Runs the commands and returns what the host printed after each one, in order; [0] is the
    /// start.
    /// </summary>
    public static List<string> Game(StandInServer server, string fbUser, string dataFolder, params string[] commands)
    {
        using (Process host = Start(server, fbUser, dataFolder))
        {
            host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            List<string> parts = new List<string>(output.Split("[host] > "));
            if (host.ExitCode != 0) throw new Exception("host exited " + host.ExitCode + ": " + output + host.StandardError.ReadToEnd());
            return parts;
        }
    }

    /// <summary>
    /// Runs the first commands, then, once the host has printed <paramref name="waitFor"/>, does
    /// what another player does meanwhile and runs the rest; returns all that the host printed.
    /// </summary>
    public static string GameWhile(StandInServer server, string fbUser, string[] first, string waitFor, Action meanwhile, params string[] rest)
    {
        using (Process host = Start(server, fbUser, null))
        {
            System.Text.StringBuilder output = new System.Text.StringBuilder();
            host.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            host.BeginOutputReadLine();
            host.StandardInput.Write(string.Join("\n", first) + "\n");
            host.StandardInput.Flush();
            for (int i = 0; i < 600 && !output.ToString().Contains(waitFor); i++) System.Threading.Thread.Sleep(50);
            meanwhile();
            host.StandardInput.Write(string.Join("\n", rest) + "\nquit\n");
            host.StandardInput.Close();
            host.WaitForExit();
            lock (output) return output.ToString();
        }
    }

    /// <summary>The host in `game` mode, with a known random seed.</summary>
    static Process Start(StandInServer server, string fbUser, string dataFolder)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll") + " game");
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        start.Environment["STANDIN_WEB_HOST"] = server.BaseUrl;
        start.Environment["STANDIN_FB_USER_ID"] = fbUser;
        start.Environment["STANDIN_RANDOM_SEED"] = "12345";
        start.Environment["XDG_DATA_HOME"] = dataFolder ?? NewDataFolder();
        foreach (KeyValuePair<string, string> setting in Settings) start.Environment[setting.Key] = setting.Value;
        return Process.Start(start);
    }

    public static readonly string[] SignIn =
    {
        "send UIRoot/NavBarContentHome/navBar/NavBar-Multiplayer OnClick",
        "send UIRoot/PageMultiplayerLoginMC OnFacebookLoginClick",
    };

    /// <summary>The user signs in to multiplayer, then the commands run.</summary>
    public static List<string> Play(StandInServer server, string user, params string[] commands)
    {
        return Game(server, user, null, SignIn.Concat(commands).ToArray());
    }

    /// <summary>A GET, or a POST of the JSON, straight to the game server; returns its reply.</summary>
    public static string Http(StandInServer server, string pathAndQuery, string postJson = null)
    {
        using (HttpClient client = new HttpClient())
        {
            if (postJson == null) return client.GetStringAsync(server.BaseUrl + pathAndQuery).Result;
            return client.PostAsync(server.BaseUrl + pathAndQuery, new StringContent(postJson, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }
    }

    public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}
