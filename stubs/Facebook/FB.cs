// Stand-in for the Facebook SDK (a sign-in service that can't be had here). It signs in the test
// user named by its settings, grants the permissions its settings allow, and answers the Graph
// queries the game makes (the user, the friends, pictures, photos) from them; app
// requests are answered with their new ids, shared photos are recorded and answered with theirs.
using System;
using System.Collections.Generic;
using System.Globalization;
using Facebook;

public static class FB
{
	private static bool initialized;
	private static bool loggedIn;
	private static readonly List<string> granted = new List<string>();
	private static readonly Dictionary<string, Dictionary<string, object>> photos = new Dictionary<string, Dictionary<string, object>>();
	private static int sentAppRequests;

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
	/// Signs the settings' user in, unless the settings refuse the login (the user cancels), and
	/// grants those of the asked permissions (comma separated) that the settings allow. Called
	/// again while signed in, it asks for more permissions. The answer lists the granted ones.
	/// </summary>
	public static void Login(string scope, Action<FBResult> callback)
	{
		if (!initialized)
		{
			callback(new FBResult(null, "FB.Login called before FB.Init"));
			return;
		}

		if (StandInSettings.RefuseLogin)
		{
			callback(new FBResult(null, "user cancelled login"));
			return;
		}

		loggedIn = true;
		foreach (string p in (scope ?? string.Empty).Split(','))
		{
			string permission = p.Trim();
			if (permission.Length > 0 && StandInSettings.Grants(permission) && !granted.Contains(permission))
			{
				granted.Add(permission);
			}
		}

		Dictionary<string, object> result = new Dictionary<string, object>();
		result["user_id"] = UserId;
		result["access_token"] = AccessToken;
		result["granted_permissions"] = new List<object>(granted);
		callback(new FBResult(MiniJSON.Json.Serialize(result), null));
	}

	/// <summary>
	/// Answers a Graph GET: "/me" (id, name, picture url), "/me/friends" (id, name, picture url;
	/// with the "user_friends" permission), "/{id}/picture" (type, width, height: the picture's url
	/// and size) and "/{photo id}" of a shared photo.
	/// </summary>
	public static void API(string query, Action<FBResult> callback)
	{
		if (!loggedIn)
		{
			callback(new FBResult(null, "not logged in"));
			return;
		}

		Dictionary<string, string> args;
		string path = SplitQuery(query, out args);
		Dictionary<string, object> answer = new Dictionary<string, object>();
		string[] parts = path.Trim('/').Split('/');

		if (path == "/me")
		{
			answer["id"] = StandInSettings.UserId;
			answer["name"] = StandInSettings.UserName;
			answer["picture"] = StandInSettings.PictureUrl(StandInSettings.UserId);
		}
		else if (path == "/me/friends" && !granted.Contains("user_friends"))
		{
			callback(new FBResult(null, "(#200) permission user_friends required"));
			return;
		}
		else if (path == "/me/friends")
		{
			List<object> data = new List<object>();
			foreach (KeyValuePair<string, string> friend in StandInSettings.FriendList())
			{
				data.Add(new Dictionary<string, object> { { "id", friend.Key }, { "name", friend.Value }, { "picture", StandInSettings.PictureUrl(friend.Key) } });
			}
			answer["data"] = data;
		}
		else if (parts.Length == 2 && parts[1] == "picture")
		{
			string id = parts[0] == "me" ? StandInSettings.UserId : parts[0];
			int size = PictureSize(args.ContainsKey("type") ? args["type"] : "normal");
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["url"] = StandInSettings.PictureUrl(id);
			data["width"] = args.ContainsKey("width") ? int.Parse(args["width"], CultureInfo.InvariantCulture) : size;
			data["height"] = args.ContainsKey("height") ? int.Parse(args["height"], CultureInfo.InvariantCulture) : (int)data["width"];
			data["is_silhouette"] = true;
			answer["data"] = data;
		}
		else if (parts.Length == 1 && photos.ContainsKey(parts[0]))
		{
			answer = photos[parts[0]];
		}
		else
		{
			callback(new FBResult(null, "unknown graph query " + query));
			return;
		}
		callback(new FBResult(MiniJSON.Json.Serialize(answer), null));
	}

	/// <summary>
	/// Answers a Graph POST: "/me/photos" records a photo (with the "publish_actions" permission
	/// only) and answers its new id.
	/// </summary>
	public static void API(string query, Dictionary<string, object> form, Action<FBResult> callback)
	{
		if (!loggedIn || query != "/me/photos")
		{
			callback(new FBResult(null, loggedIn ? "unknown graph post " + query : "not logged in"));
			return;
		}
		if (!granted.Contains("publish_actions"))
		{
			callback(new FBResult(null, "(#200) permission publish_actions required"));
			return;
		}

		string id = "photo" + (photos.Count + 1);
		Dictionary<string, object> photo = new Dictionary<string, object>(form);
		photo["id"] = id;
		photo["from"] = StandInSettings.UserId;
		photo["link"] = "http://graph.facebook.example/" + id;
		photos[id] = photo;
		callback(new FBResult(MiniJSON.Json.Serialize(new Dictionary<string, object> { { "id", id }, { "post_id", StandInSettings.UserId + "_" + id } }), null));
	}

	/// <summary>
	/// Sends an app request to the given users, or, with none given, to every friend (the
	/// stand-in's user picks them all), and answers its id and recipients.
	/// </summary>
	public static void AppRequest(string message, string[] to, string data, string title, Action<FBResult> callback)
	{
		if (!loggedIn)
		{
			callback(new FBResult(null, "not logged in"));
			return;
		}

		List<object> recipients = new List<object>();
		if (to != null)
		{
			recipients.AddRange(to);
		}
		else
		{
			foreach (KeyValuePair<string, string> friend in StandInSettings.FriendList())
			{
				recipients.Add(friend.Key);
			}
		}

		string id = "request" + (++sentAppRequests);
		Console.WriteLine("[FB] app request " + id + " sent to " + string.Join(",", recipients));
		callback(new FBResult(MiniJSON.Json.Serialize(new Dictionary<string, object> { { "request", id }, { "to", recipients } }), null));
	}

	private static int PictureSize(string type)
	{
		switch (type)
		{
			case "square": return 50;
			case "small": return 50;
			case "large": return 200;
			default: return 100;
		}
	}

	private static string SplitQuery(string query, out Dictionary<string, string> args)
	{
		args = new Dictionary<string, string>();
		int q = query.IndexOf('?');
		if (q < 0)
		{
			return query;
		}
		foreach (string pair in query.Substring(q + 1).Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
			{
				args[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
		}
		return query.Substring(0, q);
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
	/// STANDIN_FB_USER_NAME, STANDIN_FB_ACCESS_TOKEN (default "&lt;id&gt;-token"),
	/// STANDIN_FB_REFUSE_LOGIN=1 to have every login refused, STANDIN_FB_FRIENDS ("id:name,...", a
	/// missing name being the id's default name; by default the others of prova1, prova2, prova3) and
	/// STANDIN_FB_PERMISSIONS (the permissions the user grants when asked; default
	/// "public_profile,user_friends,publish_actions"). Tests may set them directly.
	/// </summary>
	public static class StandInSettings
	{
		public static string UserId = Env("STANDIN_FB_USER_ID", "prova1");
		public static string UserName = Env("STANDIN_FB_USER_NAME", null);
		public static string AccessToken = Env("STANDIN_FB_ACCESS_TOKEN", null);
		public static bool RefuseLogin = Env("STANDIN_FB_REFUSE_LOGIN", "0") == "1";
		public static string Friends = Env("STANDIN_FB_FRIENDS", null);
		public static string Permissions = Env("STANDIN_FB_PERMISSIONS", "public_profile,user_friends,publish_actions");

		static StandInSettings()
		{
			if (UserName == null) UserName = DefaultName(UserId);
			if (AccessToken == null) AccessToken = UserId + "-token";
		}

		/// <summary>
		/// The user's friends (id, name): Friends, or by default the test users other than the user.
		/// </summary>
		public static List<KeyValuePair<string, string>> FriendList()
		{
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			foreach (string friend in (Friends ?? "prova1,prova2,prova3").Split(','))
			{
				int colon = friend.IndexOf(':');
				string id = (colon < 0 ? friend : friend.Substring(0, colon)).Trim();
				if (id.Length > 0 && (Friends != null || id != UserId))
				{
					list.Add(new KeyValuePair<string, string>(id, colon < 0 ? DefaultName(id) : friend.Substring(colon + 1).Trim()));
				}
			}
			return list;
		}

		public static bool Grants(string permission)
		{
			return Array.IndexOf(Permissions.Split(','), permission) >= 0;
		}

		public static string PictureUrl(string id)
		{
			return "http://graph.facebook.example/" + id + "/picture";
		}

		private static string DefaultName(string id)
		{
			return "Test " + id;
		}

		private static string Env(string name, string def)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? def : value;
		}
	}
}
