// Stand-in for the Facebook SDK (a sign-in service that can't be had here). It signs in the test
// user named by its settings and answers the few Graph queries the game makes from them.
using System;
using System.Collections.Generic;
using Facebook;

public static class FB
{
	private static bool initialized;
	private static bool loggedIn;

	public static bool IsInitialized
	{
		get { return initialized; }
	}

	public static bool IsLoggedIn
	{
		get { return loggedIn; }
	}

	public static string UserId
	{
		get { return loggedIn ? StandInSettings.UserId : string.Empty; }
	}

	public static string AccessToken
	{
		get { return loggedIn ? StandInSettings.AccessToken : string.Empty; }
	}

	public static void Init(Action onInitComplete)
	{
		initialized = true;

		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	/// <summary>
	/// Signs the settings' user in, unless the settings refuse the login (the user cancels).
	/// </summary>
	public static void Login(string scope, Action<FBResult> callback)
	{
		if (!initialized)
		{
			callback(new FBResult(null, "FB.Login called before FB.Init"));
			return;
		}

		loggedIn = !StandInSettings.RefuseLogin;
		callback(loggedIn ? new FBResult(MiniJSON.Json.Serialize(new Dictionary<string, object> { { "user_id", UserId }, { "access_token", AccessToken } }), null)
		                  : new FBResult(null, "user cancelled login"));
	}

	public static void Logout()
	{
		loggedIn = false;
	}

	/// <summary>
	/// Answers "/me" (id, name, picture url) for the signed-in user.
	/// </summary>
	public static void API(string query, Action<FBResult> callback)
	{
		if (!loggedIn)
		{
			callback(new FBResult(null, "not logged in"));
		}
		else if (query.StartsWith("/me"))
		{
			Dictionary<string, object> me = new Dictionary<string, object>();
			me["id"] = StandInSettings.UserId;
			me["name"] = StandInSettings.UserName;
			me["picture"] = StandInSettings.PictureUrl(StandInSettings.UserId);
			callback(new FBResult(MiniJSON.Json.Serialize(me), null));
		}
		else
		{
			callback(new FBResult(null, "unknown graph query " + query));
		}
	}
}

namespace Facebook
{
	public class FBResult
	{
		public readonly string Text;
		public readonly string Error;

		public FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}
	}

	/// <summary>
	/// The stand-in's settings, from the environment: STANDIN_FB_USER_ID (default "prova1"),
	/// STANDIN_FB_USER_NAME, STANDIN_FB_ACCESS_TOKEN (default "&lt;id&gt;-token"), and
	/// STANDIN_FB_REFUSE_LOGIN=1 to have every login refused. Tests may set them directly.
	/// </summary>
	public static class StandInSettings
	{
		public static string UserId = Env("STANDIN_FB_USER_ID", "prova1");
		public static string UserName = Env("STANDIN_FB_USER_NAME", null);
		public static string AccessToken = Env("STANDIN_FB_ACCESS_TOKEN", null);
		public static bool RefuseLogin = Env("STANDIN_FB_REFUSE_LOGIN", "0") == "1";

		static StandInSettings()
		{
			if (UserName == null) UserName = "Test " + UserId;
			if (AccessToken == null) AccessToken = UserId + "-token";
		}

		public static string PictureUrl(string id)
		{
			return "http://graph.facebook.example/" + id + "/picture";
		}

		private static string Env(string name, string def)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? def : value;
		}
	}
}
