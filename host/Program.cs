// The start: does Unity's part and no more. Starts the game-server stand-in (unless
// STANDIN_WEB_HOST is set), creates the start object, runs the player loop and reads commands:
//   click <label>                  IMGUI button (label with spaces where the code has "\n")
//   send <object> <Method> [arg]   GameObject.Find(object).SendMessage(Method, arg)
//   frames <n>                     n frames
//   buttons                        the buttons of the last OnGUI pass
//   screen                         for now the same as buttons
//   quit                           (also at the end of input)
// After each command it runs until idle; Debug.Log lines are printed as they are logged.
// The host's own lines start with "[host]".
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string mode = args.Length > 0 ? args[0] : "game";
        if (mode != "game" && mode != "mptest")
        {
            Console.WriteLine("usage: host [game|mptest]");
            return 2;
        }

        GameServer.StandInServer server = null;
        string web = Environment.GetEnvironmentVariable("STANDIN_WEB_HOST");
        if (string.IsNullOrEmpty(web))
        {
            server = StartServer(out web);
            Environment.SetEnvironmentVariable("STANDIN_WEB_HOST", web);
        }
        Console.WriteLine("[host] game server " + web);

        try
        {
            bool created = mode == "mptest" ? CreateMptest() : CreateBoot();
            if (!created) return 1;
            EngineLoop.RunUntilIdle();
            Debug.TakeLog();

            string line;
            while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                if (line == "quit") break;
                Run(line);
                EngineLoop.RunUntilIdle();
                Debug.TakeLog();
                if (EngineLoop.LastClick != ClickOutcome.None && EngineLoop.LastClick != ClickOutcome.Pending) ReportClick();
            }
            return 0;
        }
        finally
        {
            StopServer(server);
        }
    }

    static void Run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        EngineLoop.LastClick = ClickOutcome.None;
        switch (command)
        {
            case "click":
                EngineLoop.ClickButton(rest);
                break;
            case "send":
                Send(rest);
                break;
            case "frames":
                int n;
                if (int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) && n >= 0) EngineLoop.Frames(n);
                else Console.WriteLine("[host] frames needs a number");
                break;
            case "buttons":
            case "screen":
                PrintButtons();
                break;
            default:
                Console.WriteLine("[host] unknown command: " + command);
                break;
        }
    }

    static void ReportClick()
    {
        string label = EngineLoop.LastClickLabel;
        switch (EngineLoop.LastClick)
        {
            case ClickOutcome.Clicked: Console.WriteLine("[host] clicked '" + label + "'"); break;
            case ClickOutcome.Disabled: Console.WriteLine("[host] button '" + label + "' is disabled: click ignored"); break;
            case ClickOutcome.NotFound: Console.WriteLine("[host] no button '" + label + "'"); break;
        }
    }

    static void PrintButtons()
    {
        if (EngineLoop.GuiButtons.Count == 0) Console.WriteLine("[host] no buttons");
        foreach (DrawnButton b in EngineLoop.GuiButtons)
            Console.WriteLine("[host] " + (b.enabled ? "[enabled]  " : "[disabled] ") + b.label);
    }

    // send <object> <Method> [arg]; a name with spaces can be quoted.
    static void Send(string rest)
    {
        string objectName = NextToken(ref rest);
        string method = NextToken(ref rest);
        if (string.IsNullOrEmpty(objectName) || string.IsNullOrEmpty(method))
        {
            Console.WriteLine("[host] send <object> <Method> [arg]");
            return;
        }
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            Console.WriteLine("[host] no active object '" + objectName + "'");
            return;
        }
        if (rest.Length == 0)
        {
            go.SendMessage(method);
            return;
        }
        object arg = rest;
        ParameterInfo[] ps = EngineLoop.MessageParameters(go, method);
        if (ps.Length > 0)
        {
            arg = Convert(rest, ps[0].ParameterType);
            if (arg == null)
            {
                Console.WriteLine("[host] '" + rest + "' is not a " + ps[0].ParameterType.Name);
                return;
            }
        }
        go.SendMessage(method, arg);
    }

    static string NextToken(ref string rest)
    {
        rest = rest.TrimStart();
        if (rest.Length == 0) return null;
        string token;
        if (rest[0] == '"')
        {
            int end = rest.IndexOf('"', 1);
            if (end < 0) end = rest.Length;
            token = rest.Substring(1, end - 1);
            rest = end + 1 < rest.Length ? rest.Substring(end + 1) : "";
        }
        else
        {
            int end = rest.IndexOf(' ');
            token = end < 0 ? rest : rest.Substring(0, end);
            rest = end < 0 ? "" : rest.Substring(end + 1);
        }
        rest = rest.Trim();
        return token;
    }

    static object Convert(string text, Type type)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        try
        {
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(int)) return int.Parse(text, inv);
            if (type == typeof(long)) return long.Parse(text, inv);
            if (type == typeof(float)) return float.Parse(text, inv);
            if (type == typeof(double)) return double.Parse(text, inv);
            if (type == typeof(bool)) return bool.Parse(text);
            return System.Convert.ChangeType(text, type, inv);
        }
        catch (Exception)
        {
            return null;
        }
    }

    static Type GameType(string name)
    {
        Assembly game;
        try
        {
            game = Assembly.Load("Game");
        }
        catch (Exception)
        {
            return null;
        }
        return game.GetType(name);
    }

    // The developer test screen: mptest2 with two mptest users (children made from its fields).
    public static bool CreateMptest()
    {
        Type mptest = GameType("mptest"), mptest2 = GameType("mptest2");
        if (mptest == null || mptest2 == null)
        {
            Console.WriteLine("[host] mptest/mptest2 are not in the Game assembly (not compiled yet)");
            return false;
        }
        string user = Environment.GetEnvironmentVariable("STANDIN_OAUTH_USER") ?? "prova1";
        string password = Environment.GetEnvironmentVariable("STANDIN_OAUTH_PASSWORD") ?? "prova1-token";
        // What the scene's inspector holds for the test users.
        EngineLoop.Inspector = c =>
        {
            if (c.GetType() != mptest) return;
            SetField(c, "oauthServerUrl", "https://server-test.game-server.example/oauth2/token");
            SetField(c, "oauthClientID", "demoapp");
            SetField(c, "oauthUsername", user);
            SetField(c, "oauthPassword", password);
        };
        new GameObject("mptest2").AddComponent(mptest2);
        return true;
    }

    static void SetField(object target, string name, object value)
    {
        FieldInfo f = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f != null) f.SetValue(target, value);
        else Console.WriteLine("[host] " + target.GetType().Name + " has no field " + name);
    }

    public static bool CreateBoot()
    {
        Type boot = GameType("Boot");
        if (boot == null || !typeof(MonoBehaviour).IsAssignableFrom(boot))
        {
            Console.WriteLine("[host] the game's boot MonoBehaviour 'Boot' is not in the Game assembly yet; try: host mptest");
            return false;
        }
        new GameObject("Boot").AddComponent(boot);
        return true;
    }

    // The game-server stand-in (stubs/GameServer) on a free loopback port.
    static GameServer.StandInServer StartServer(out string baseUrl)
    {
        GameServer.StandInServer server = GameServer.StandInServer.Start();
        baseUrl = server.BaseUrl;
        return server;
    }

    static void StopServer(GameServer.StandInServer server)
    {
        if (server != null) server.Stop();
    }
}
