/*
 * Each test opens a Run, finds the mptest component on mptest2/user1, and presses its buttons by
 * label through Run.Click. It then reads the private field "token" by name, so renaming that field
 * breaks these tests. TokenRequests counts the token-endpoint POSTs among the requests Run hands
 * back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// mptest's OAuth2 buttons against the stand-in's token endpoint.
/// </summary>
public class OAuthTests
{
    static int TokenRequests(Run run)
    {
        // Only POSTs to /oauth2/token count; other requests returned by TakeRequests are ignored.
        return run.TakeRequests().Count(r => r.StartsWith("POST /oauth2/token"));
    }

    [Fact]
    public void GetTokenThenRefreshIt()
    {
        using (Run run = new Run())
        {
            mptest screen = GameObject.Find("mptest2/user1").GetComponent<mptest>();

            // Before any token exists the refresh button sends nothing.
            run.Click("oauth refresh token");
            Assert.Equal(0, TokenRequests(run));

            run.Click("oauth get token");
            HTTPLib.OAuth2.OAuth2Token token = Run.Field<HTTPLib.OAuth2.OAuth2Token>(screen, "token");
            Assert.False(token.hasError);
            Assert.False(string.IsNullOrEmpty(token.accessToken));
            // One get sends exactly one token request.
            Assert.Equal(1, TokenRequests(run));

            run.Click("oauth refresh token");
            HTTPLib.OAuth2.OAuth2Token refreshed = Run.Field<HTTPLib.OAuth2.OAuth2Token>(screen, "token");
            Assert.False(refreshed.hasError);
            // A refresh must yield a new access token, not the old one again.
            Assert.NotEqual(token.accessToken, refreshed.accessToken);
        }
    }

    [Fact]
    public void AWrongPasswordIsRefused()
    {
        using (Run run = new Run())
        {
            mptest screen = GameObject.Find("mptest2/user1").GetComponent<mptest>();
            // Setting the public field before the click makes the token request use the wrong
            // password.
            screen.oauthPassword = "wrong";
            run.Click("oauth get token");
            HTTPLib.OAuth2.OAuth2Token token = Run.Field<HTTPLib.OAuth2.OAuth2Token>(screen, "token");
            Assert.True(token.hasError);
            Assert.True(string.IsNullOrEmpty(token.accessToken));
        }
    }

    [Fact]
    public void TheRenewerRenewsOnGameTimeUntilPausedOrStopped()
    {
        using (Run run = new Run())
        {
            // Starting the renewer renews at once, as the click's own output shows.
            Assert.Contains("token renewed", run.Click("oauth start token renewer"));

            // Renewed every 30 minutes of game time.
            Assert.Contains("token renewed", run.Frames(1800 * 50 + 10));

            run.Click("oauth pause token renewer");
            // While paused, a whole interval passes without a renewal.
            Assert.DoesNotContain("token renewed", run.Frames(1800 * 50 + 10));

            run.Click("oauth unpause token renewer");
            Assert.Contains("token renewed", run.Frames(1800 * 50 + 10));

            // Renew now works without waiting for the interval.
            Assert.Contains("token renewed", run.Click("oauth token renewer renew now"));

            run.Click("oauth stop token renewer");
            Assert.DoesNotContain("token renewed", run.Frames(1800 * 50 + 10));
        }
    }
}
