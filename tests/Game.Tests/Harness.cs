using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// One run of the program as the host starts it: a fresh engine world, a game-server stand-in on
/// loopback, and the start object. Clicks and sends run the loop until idle and return the log.
/// </summary>
public sealed class Run : IDisposable
{
    public readonly StandInServer Server;
    public readonly List<string> Requests = new List<string>();

    public Run(string mode = "mptest", string fbUser = "prova1")
    {
        EngineLoop.Reset();
        Facebook.StandInSettings.UserId = fbUser;
        Facebook.StandInSettings.UserName = "Test " + fbUser;
        Facebook.StandInSettings.AccessToken = fbUser + "-token";
        Facebook.StandInSettings.RefuseLogin = false;
        Server = StandInServer.Start();
        // The server writes here through this callback. TakeRequests takes the same lock.
        Server.Log = line => { lock (Requests) Requests.Add(line); };
        WWW.standInHost = Server.BaseUrl;
        Assert.True(mode == "mptest" ? Program.CreateMptest() : Program.CreateBoot());
        EngineLoop.RunUntilIdle();
        Debug.TakeLog();
    }

    public List<string> Click(string label)
    {
        EngineLoop.ClickButton(label);
        EngineLoop.RunUntilIdle();
        // A click that does not end as Clicked, such as on a disabled button, fails the test with
        // its label and outcome.
        Assert.True(EngineLoop.LastClick == ClickOutcome.Clicked, label + ": " + EngineLoop.LastClick);
        return Debug.TakeLog();
    }

    public bool Enabled(string label)
    {
        // One frame is run first so that the button list reflects the latest state. Single throws
        // unless exactly one button has the label.
        EngineLoop.Frame();
        return EngineLoop.GuiButtons.Single(b => b.label == label).enabled;
    }

    public List<string> Frames(int n)
    {
        EngineLoop.Frames(n);
        EngineLoop.RunUntilIdle();
        return Debug.TakeLog();
    }

    public string[] TakeRequests()
    {
        lock (Requests)
        {
            string[] taken = Requests.ToArray();
            Requests.Clear();
            return taken;
        }
    }

    public static T Field<T>(object target, string name)
    {
        // Reads an instance field whether public or private. An unknown name leaves GetField null
        // and throws on GetValue.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    public static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public void Dispose()
    {
        WWW.standInHost = null;
        Server.Stop();
        EngineLoop.Reset();
    }
}
