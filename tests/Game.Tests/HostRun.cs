using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll") + " game");
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        start.Environment["STANDIN_WEB_HOST"] = server.BaseUrl;
        start.Environment["STANDIN_FB_USER_ID"] = fbUser;
        start.Environment["XDG_DATA_HOME"] = dataFolder ?? NewDataFolder();
        foreach (KeyValuePair<string, string> setting in Settings) start.Environment[setting.Key] = setting.Value;

        using (Process host = Process.Start(start))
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
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll") + " game");
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.Environment["STANDIN_WEB_HOST"] = server.BaseUrl;
        start.Environment["STANDIN_FB_USER_ID"] = fbUser;
        start.Environment["XDG_DATA_HOME"] = NewDataFolder();
        using (Process host = Process.Start(start))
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

    public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}
