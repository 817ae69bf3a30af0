using System.Collections.Generic;
using GameServer;
using Xunit;

/// <summary>
/// The start and the menus, run from the host as a player would.
/// </summary>
public class MenuTests
{
    const string MultiplayerPage = "send UIRoot/NavBarContentHome/navBar/NavBar-Multiplayer OnClick";
    const string FacebookLogin = "send UIRoot/PageMultiplayerLoginMC OnFacebookLoginClick";

    [Fact]
    public void TheFirstScreenShowsAndAPageOpensFromTheHomeBar()
    {
        StandInServer server = StandInServer.Start();
        try
        {
            List<string> run = HostRun.Game(server, "prova1", null, "screen", MultiplayerPage, "screen");
            Assert.Contains("[content] NavBarContentHome", run[1]);
            Assert.Contains("label NavBar-Multiplayer: Multiplayer", run[1]);
            Assert.Contains("label moneyLabel: 1500", run[1]);
            Assert.DoesNotContain("PageMultiplayerLoginMC", run[1]);
            Assert.Contains("[content] PageMultiplayerLoginMC", run[3]);
            // The page's handlers, that its prefab's buttons call, with the path to send them to.
            Assert.Contains("  send UIRoot/PageMultiplayerLoginMC OnFacebookLoginClick\n", run[3]);
            // A handler that a listed button calls is not listed again.
            Assert.DoesNotContain("OnPressed", run[3].Replace("-> PagePreview.OnPressed", ""));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ARefusedFacebookLoginOffersRetryAndExit()
    {
        StandInServer server = StandInServer.Start();
        HostRun.Settings["STANDIN_FB_REFUSE_LOGIN"] = "1";
        try
        {
            List<string> run = HostRun.Game(server, "prova1", null, MultiplayerPage, FacebookLogin, "screen",
                "send UIRoot/PopupContentChooseWithIconMenu/yesButton OnClick", "screen",
                "send UIRoot/PopupContentChooseWithIconMenu/noButton OnClick", "screen");
            Assert.Contains("[content] PopupContentChooseWithIconMenu", run[3]);
            // Retry asks Facebook again: refused again, the popup is back.
            Assert.Contains("[content] PopupContentChooseWithIconMenu", run[5]);
            // Exit leaves multiplayer for the match selector.
            Assert.DoesNotContain("PopupContentChooseWithIconMenu", run[7]);
            Assert.DoesNotContain("PageMultiplayerLoginMC", run[7]);
            Assert.Contains("[content] NavBarContentHome", run[7]);
        }
        finally
        {
            HostRun.Settings.Remove("STANDIN_FB_REFUSE_LOGIN");
            server.Stop();
        }
    }
}
