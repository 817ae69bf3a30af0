// Stand-in for the game server the multiplayer code talks to (hosts server-test.example and
// server-test.game-server.example): the HTTP/JSON API the game's commands call (players,
// profiles, matches with turns and slots, leaderboards) and the OAuth2 token endpoint,
// kept in memory and served on 127.0.0.1. Every /api reply is HTTP 200 with the JSON envelope
// {rows, page, rows_per_page, total_count, total_pages, error_code, error_message}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MiniJSON;

namespace GameServer
{
	using D = Dictionary<string, object>;

	public class StandInServer
	{
		#region records

		private class ApiError : Exception { public readonly int Code; public ApiError(int code, string message) : base(message) { Code = code; } }

		private class PlayerRec { public string Id, FbId, FbName = "", FbPic = "", Created, Updated; }
		private class ProfileRec { public string Id, PlayerId, Status = "ACTIVE", Created, Updated; public int Level; public D Data; }
		private class Part { public string ProfileId, Status; }
		private class SlotRec { public string ProfileId, Status, Created, Updated; public D Data; }
		private class TurnRec { public string Id, Status, Created, Updated; public List<SlotRec> Slots = new List<SlotRec>(); }
		private class MatchRec { public string Id, Owner, Status, Created, Updated; public int Type; public D Data;
			public List<Part> Parts = new List<Part>(); public List<D> Invites = new List<D>(); public List<TurnRec> Turns = new List<TurnRec>(); }
		private class LbRec { public string ProfileId, Type, Created, Updated; public int Win, Draw, Lose, Points, Seq; }

		#endregion

		private static readonly string[] ProfileStatuses = { "WAITING", "ACTIVE", "SPECTATOR", "RESIGNED", "EXPIRED" };
		private static readonly string[] OpenMatch = { "WAITING", "UPDATED", "ACTIVE", "RUNNING" };

		private readonly object _gate = new object();
		private readonly List<PlayerRec> _players = new List<PlayerRec>();
		private readonly List<ProfileRec> _profiles = new List<ProfileRec>();
		private readonly List<MatchRec> _matches = new List<MatchRec>();
		private readonly List<LbRec> _board = new List<LbRec>();
		private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();
		private readonly Random _random = new Random(1);
		private int _nextPlayer = 1000001, _nextProfile = 2000001, _nextMatch = 3000001, _nextLb;
		private HttpListener _listener;
		private Thread _thread;

		/// <summary>"http://127.0.0.1:PORT", no trailing slash.</summary>
		public string BaseUrl { get; private set; }
		/// <summary>When non-zero, every /api request is answered with this error_code and changes nothing (STANDIN_FORCE_ERROR sets it at start).</summary>
		public int ForcedErrorCode { get; set; }
		/// <summary>Turns per match; closing the last one closes the match.</summary>
		private int TurnsPerMatch { get; }
		/// <summary>Close a turn as soon as every slot is played even without close_turn=1 / close_match=1.</summary>
		private bool AutoCloseTurns { get; }
		/// <summary>OAuth2 users (username → password) and clients (client_id → secret, empty = any).</summary>
		private Dictionary<string, string> OAuthUsers { get; }
		private Dictionary<string, string> OAuthClients { get; }
		/// <summary>Called with one line per request when set.</summary>
		public Action<string> Log { get; set; }

		private StandInServer()
		{
			TurnsPerMatch = Math.Max(1, EnvInt("STANDIN_MATCH_TURNS", 1));
			AutoCloseTurns = Environment.GetEnvironmentVariable("STANDIN_AUTO_CLOSE") == "1";
			ForcedErrorCode = EnvInt("STANDIN_FORCE_ERROR", 0);
			OAuthUsers = Pairs(Environment.GetEnvironmentVariable("STANDIN_OAUTH_USERS") ?? "prova1:prova1-token,prova2:prova2-token,prova3:prova3-token");
			OAuthClients = Pairs(Environment.GetEnvironmentVariable("STANDIN_OAUTH_CLIENTS") ?? "demoapp");
		}

		#region start and stop

		/// <summary>Starts listening on 127.0.0.1:port (0 = a free port).</summary>
		public static StandInServer Start(int port = 0)
		{
			var server = new StandInServer();
			for (int attempt = 0; ; attempt++)
			{
				int p = port != 0 ? port : FreePort();
				var listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + p + "/");
				try { listener.Start(); }
				catch (HttpListenerException)
				{
					listener.Close();
					if (port != 0 || attempt >= 5) throw;
					continue;
				}
				server._listener = listener;
				server.BaseUrl = "http://127.0.0.1:" + p;
				break;
			}
			server._thread = new Thread(server.Loop) { IsBackground = true, Name = "StandInServer" };
			server._thread.Start();
			return server;
		}

		public void Stop()
		{
			var listener = _listener;
			_listener = null;
			if (listener == null) return;
			try { listener.Stop(); listener.Close(); } catch (Exception) { }
			if (_thread != null && _thread != Thread.CurrentThread) _thread.Join(2000);
		}

		private static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private void Loop()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					var listener = _listener;
					if (listener == null) return;
					ctx = listener.GetContext();
				}
				catch (Exception) { return; }
				try { Serve(ctx); }
				catch (Exception e) { if (Log != null) Log("request failed: " + e.Message); }
			}
		}

		private void Serve(HttpListenerContext ctx)
		{
			var req = ctx.Request;
			string raw = req.RawUrl ?? "/";
			if (!raw.StartsWith("/"))
			{
				int s = raw.IndexOf('/', raw.IndexOf("//", StringComparison.Ordinal) + 2);
				raw = s < 0 ? "/" : raw.Substring(s);
			}
			string body;
			using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			int qi = raw.IndexOf('?');
			string query = qi < 0 ? "" : raw.Substring(qi + 1);
			var segs = (qi < 0 ? raw : raw.Substring(0, qi)).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => Uri.UnescapeDataString(s)).ToList();
			string reply;
			lock (_gate)
			{
				if (segs.Count == 2 && segs[0] == "oauth2" && segs[1] == "token")
					reply = Token(ParseForm(req.ContentType, body, ParsePairs(query, false)));
				else
					reply = Api(req.HttpMethod, segs, ParsePairs(query, false), body);
			}
			if (Log != null) Log(req.HttpMethod + " " + raw + " -> " + (reply.Length > 300 ? reply.Substring(0, 300) + "..." : reply));
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.StatusCode = 200;
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		#endregion

		#region envelope and routes

		private string Api(string method, List<string> segs, Dictionary<string, string> q, string bodyText)
		{
			try
			{
				if (segs.Count == 0 || segs[0] != "api") throw new ApiError(404, "unknown route /" + string.Join("/", segs));
				if (ForcedErrorCode != 0) throw new ApiError(ForcedErrorCode, "forced error " + ForcedErrorCode);
				D body = new D();
				if (!string.IsNullOrWhiteSpace(bodyText))
				{
					body = Json.Deserialize(bodyText) as D;
					if (body == null) throw new ApiError(400, "request body is not a JSON object");
				}
				List<object> rows = Route(method, segs.Skip(1).ToList(), q, body);
				int page = Math.Max(1, QInt(q, "page", 1)), per = Math.Max(0, QInt(q, "rows_per_page", 0));
				int count = rows.Count, pages = per > 0 ? (count + per - 1) / per : (count > 0 ? 1 : 0);
				if (per > 0) rows = rows.Skip((page - 1) * per).Take(per).ToList();
				return Envelope(rows, page, per > 0 ? per : count, count, pages, 200, "");
			}
			catch (ApiError e) { return Envelope(new List<object>(), 0, 0, 0, 0, e.Code, e.Message); }
			catch (Exception e) { return Envelope(new List<object>(), 0, 0, 0, 0, 500, "server error: " + e.Message); }
		}

		private static string Envelope(List<object> rows, int page, int per, int count, int pages, int code, string message)
		{
			return Json.Serialize(new D {
				{ "rows", rows }, { "page", page }, { "rows_per_page", per }, { "total_count", count },
				{ "total_pages", pages }, { "error_code", code }, { "error_message", message } });
		}

		private List<object> Route(string method, List<string> p, Dictionary<string, string> q, D body)
		{
			int n = p.Count;
			string a = n > 0 ? p[0] : "";
			bool get = method == "GET", post = method == "POST";
			if (a == "auth" && n == 1 && post) return One(RPlayer(Auth(Obj(body, "player", true))));
			if (a == "player" && n == 1 && post) return One(RPlayer(Auth(body)));
			if (a == "players" && n == 1 && get)
				return _players.Where(x => Match(q, "id", x.Id) && Match(q, "facebook_id", x.FbId)).Select(x => (object)RPlayer(x)).ToList();
			if (a == "player" && n >= 2)
			{
				var pl = PlayerById(p[1]);
				if (n == 2 && get) return One(RPlayer(pl));
				if (n == 2 && post) { SetPlayer(pl, body); return One(RPlayer(pl)); }
				if (n == 3 && p[2] == "push" && post) return One(RPlayer(Push(pl, Obj(body, "notifications", true))));
				if (n == 3 && p[2] == "profiles" && get)
					return _profiles.Where(x => x.PlayerId == pl.Id).Select(x => (object)RProfile(x, null, false)).ToList();
				if (n == 3 && p[2] == "profile" && post) return One(RProfile(SaveProfile(pl, null, body), null, false));
				if (n == 4 && p[2] == "profile" && get) return One(RProfile(ProfileOf(pl, p[3]), null, false));
				if (n == 4 && p[2] == "profile" && post) return One(RProfile(SaveProfile(pl, ProfileOf(pl, p[3]), body), null, false));
			}
			if (a == "profiles" && n == 1 && get) return QueryProfiles(q, false);
			if (n == 2 && p[1] == "profiles" && get) return QueryProfiles(q, true);
			if (a == "matches" || a == "match") foreach (var m in _matches) Adopt(m);
			if (a == "matches" && n == 1 && get) return QueryMatches(q);
			if (a == "match" && n == 1 && post) return One(RMatch(CreateMatch(q, body)));
			if (a == "match" && n >= 2)
			{
				var m = MatchById(p[1]);
				if (n == 2 && get) return One(RMatch(m));
				if (n == 3 && post && p[2] == "join") Join(m, PartOf(m, q));
				else if (n == 3 && post && p[2] == "resign") Resign(m, PartOf(m, q));
				else if (n == 3 && post && p[2] == "expire") { PartOf(m, q); Expire(m); }
				else if (n == 3 && post && p[2] == "close") { PartOf(m, q); if (OpenMatch.Contains(m.Status)) CloseTurn(m, true); }
				else if (n == 4 && post && p[2] == "turn") UpdateSlot(m, p[3], PartOf(m, q), q, body);
				else if (n == 5 && post && p[2] == "turn" && p[4] == "close") { PartOf(m, q); CloseTurnById(m, p[3], q); }
				else throw new ApiError(404, "unknown route " + method + " /api/" + string.Join("/", p));
				m.Updated = Now();
				return One(RMatch(m));
			}
			if (a == "leaderboard" && n == 1 && get) return DownloadBoard(q);
			if (a == "leaderboard" && n == 1 && post) return UploadBoard(body);
			throw new ApiError(404, "unknown route " + method + " /api/" + string.Join("/", p));
		}

		#endregion

		#region players and profiles

		/// <summary>Finds the player by facebook_id or creates it; non-empty name and picture are updated.</summary>
		private PlayerRec Auth(D player)
		{
			string fbId = Str(player.ContainsKey("facebook_id") ? player["facebook_id"] : null);
			if (string.IsNullOrEmpty(fbId)) throw new ApiError(400, "facebook_id missing");
			var pl = _players.FirstOrDefault(x => x.FbId == fbId);
			if (pl == null)
			{
				pl = new PlayerRec { Id = (_nextPlayer++).ToString(CultureInfo.InvariantCulture), FbId = fbId, Created = Now() };
				_players.Add(pl);
			}
			SetPlayer(pl, player);
			return pl;
		}

		private void SetPlayer(PlayerRec pl, D src)
		{
			string name = Str(Get(src, "facebook_name")), pic = Str(Get(src, "facebook_pic_url"));
			if (!string.IsNullOrEmpty(name)) pl.FbName = name;
			if (!string.IsNullOrEmpty(pic)) pl.FbPic = pic;
			pl.Updated = Now();
		}

		private PlayerRec Push(PlayerRec pl, D notifications)
		{
			pl.Updated = Now();
			return pl;
		}

		/// <summary>Creates (pr null) or updates a profile from {profile_data, level, status}.</summary>
		private ProfileRec SaveProfile(PlayerRec pl, ProfileRec pr, D body)
		{
			var data = Get(body, "profile_data");
			string status = Str(Get(body, "status"));
			if (!string.IsNullOrEmpty(status) && !ProfileStatuses.Contains(status)) throw new ApiError(400, "unknown profile status " + status);
			if (pr == null)
			{
				pr = new ProfileRec { Id = (_nextProfile++).ToString(CultureInfo.InvariantCulture), PlayerId = pl.Id, Created = Now(), Data = DataObj(null, 32, "profile_data") };
				_profiles.Add(pr);
			}
			if (data != null) pr.Data = DataObj(data, 32, "profile_data");
			if (body.ContainsKey("level")) pr.Level = Int(body["level"], "level");
			if (!string.IsNullOrEmpty(status)) pr.Status = status;
			pr.Updated = Now();
			return pr;
		}

		/// <summary>
		/// /profiles filters by every key given. The random form (/zenmelor/profiles) instead excludes
		/// profile_id and its player's other profiles, keeps ACTIVE ones and shuffles them.
		/// disable_already_invited=1 drops profiles sharing an open match with profile_id.
		/// </summary>
		private List<object> QueryProfiles(Dictionary<string, string> q, bool random)
		{
			string me = Q(q, "profile_id"), ids = Q(q, "profile_ids"), level = Q(q, "level");
			var mine = me != null ? _profiles.FirstOrDefault(x => x.Id == me) : null;
			var list = _profiles.Where(x =>
				Match(q, "player_id", x.PlayerId) && Match(q, "facebook_id", Player(x).FbId)
				&& (level == null || x.Level.ToString(CultureInfo.InvariantCulture) == level)
				&& (ids == null || Ids(ids).Contains(x.Id))
				&& (random ? me == null || (x.Id != me && (mine == null || x.PlayerId != mine.PlayerId)) : Match(q, "profile_id", x.Id))
				&& (!random || x.Status == "ACTIVE")
				&& (Q(q, "disable_already_invited") != "1" || mine == null || !SharesOpenMatch(mine, x))).ToList();
			if (random)
				for (int i = list.Count - 1; i > 0; i--) { int j = _random.Next(i + 1); var t = list[i]; list[i] = list[j]; list[j] = t; }
			return list.Select(x => (object)RProfile(x, null, false)).ToList();
		}

		private bool SharesOpenMatch(ProfileRec a, ProfileRec b)
		{
			string fbA = Player(a).FbId, fbB = Player(b).FbId;
			return _matches.Any(m => OpenMatch.Contains(m.Status)
				&& (m.Parts.Any(x => x.ProfileId == a.Id) || m.Invites.Any(i => Str(Get(i, "facebook_id")) == fbA))
				&& (m.Parts.Any(x => x.ProfileId == b.Id) || m.Invites.Any(i => Str(Get(i, "facebook_id")) == fbB)));
		}

		#endregion

		#region matches

		private List<object> QueryMatches(Dictionary<string, string> q)
		{
			string pid = Q(q, "profile_id"), statuses = Q(q, "statuses"), pstatuses = Q(q, "profile_statuses");
			string fb = null;
			if (pid != null)
			{
				var pr = _profiles.FirstOrDefault(x => x.Id == pid);
				fb = pr != null ? Player(pr).FbId : null;
			}
			return _matches.Where(m =>
				(pid == null || m.Parts.Any(x => x.ProfileId == pid) || (fb != null && m.Invites.Any(i => Str(Get(i, "facebook_id")) == fb)))
				&& Match(q, "id", m.Id) && Match(q, "type", m.Type.ToString(CultureInfo.InvariantCulture))
				&& (statuses == null || Ids(statuses).Contains(m.Status))
				&& (pstatuses == null || m.Parts.Any(x => (pid == null || x.ProfileId == pid) && Ids(pstatuses).Contains(x.Status))))
				.Reverse().Select(m => (object)RMatch(m)).ToList();
		}

		/// <summary>
		/// The creator (profile_id, else the first of profiles_list) joins at once; the other profiles
		/// and the invites wait. The match holds one turn from the start with a slot per profile.
		/// </summary>
		private MatchRec CreateMatch(Dictionary<string, string> q, D body)
		{
			var ids = new List<string>();
			if (Q(q, "profile_id") != null) ids.Add(Q(q, "profile_id"));
			foreach (var e in List(body, "profiles_list"))
				ids.Add(Str(Get(AsObj(e, "profiles_list entry"), "profile_id")) ?? Str(Get((D)e, "id")));
			ids = ids.Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();
			if (ids.Count == 0) throw new ApiError(400, "no creator profile (profile_id)");
			foreach (var id in ids) ProfileById(id);
			string now = Now();
			var m = new MatchRec
			{
				Id = (_nextMatch++).ToString(CultureInfo.InvariantCulture), Owner = ids[0], Status = "WAITING",
				Type = body.ContainsKey("type") ? Int(body["type"], "type") : 0,
				Data = DataObj(Get(body, "match_data"), 32, "match_data"), Created = now, Updated = now
			};
			var turn = new TurnRec { Id = "1", Status = "WAITING", Created = now, Updated = now };
			m.Turns.Add(turn);
			foreach (var id in ids)
			{
				string st = id == ids[0] ? "ACTIVE" : "WAITING";
				m.Parts.Add(new Part { ProfileId = id, Status = st });
				turn.Slots.Add(NewSlot(id, st));
			}
			var fbs = ids.Select(x => Player(ProfileById(x)).FbId).ToList();
			foreach (var e in List(body, "invite_list"))
			{
				var inv = AsObj(e, "invite_list entry");
				string fb = Str(Get(inv, "facebook_id"));
				if (string.IsNullOrEmpty(fb)) throw new ApiError(400, "invite without facebook_id");
				if (fbs.Contains(fb)) continue;
				fbs.Add(fb);
				m.Invites.Add(new D { { "facebook_id", fb }, { "facebook_name", Str(Get(inv, "facebook_name")) ?? "" }, { "facebook_pic_url", Str(Get(inv, "facebook_pic_url")) ?? "" } });
			}
			if (m.Parts.Count + m.Invites.Count < 2) throw new ApiError(400, "a match needs an opponent (profiles_list or invite_list)");
			_matches.Add(m);
			Adopt(m);
			Settle(m, false, false);
			return m;
		}

		/// <summary>An invite whose facebook id now has a profile becomes that profile's waiting place.</summary>
		private void Adopt(MatchRec m)
		{
			for (int i = m.Invites.Count - 1; i >= 0; i--)
			{
				string fb = Str(Get(m.Invites[i], "facebook_id"));
				var pl = _players.FirstOrDefault(x => x.FbId == fb);
				var pr = pl != null ? _profiles.FirstOrDefault(x => x.PlayerId == pl.Id) : null;
				if (pr == null) continue;
				m.Invites.RemoveAt(i);
				if (m.Parts.Any(x => x.ProfileId == pr.Id)) continue;
				m.Parts.Add(new Part { ProfileId = pr.Id, Status = "WAITING" });
				m.Turns[m.Turns.Count - 1].Slots.Add(NewSlot(pr.Id, "WAITING"));
				m.Updated = Now();
			}
		}

		private void Join(MatchRec m, Part part)
		{
			if (!OpenMatch.Contains(m.Status)) throw new ApiError(400, "match " + m.Id + " is " + m.Status);
			if (part.Status != "WAITING" && part.Status != "ACTIVE") throw new ApiError(400, "profile " + part.ProfileId + " is " + part.Status);
			part.Status = "ACTIVE";
			var slot = SlotOf(m, part.ProfileId);
			if (slot.Status == "WAITING") SetSlot(slot, "ACTIVE");
			Settle(m, false, false);
		}

		private void Resign(MatchRec m, Part part)
		{
			if (!OpenMatch.Contains(m.Status)) throw new ApiError(400, "match " + m.Id + " is " + m.Status);
			part.Status = "RESIGNED";
			SetSlot(SlotOf(m, part.ProfileId), "RESIGNED");
			Settle(m, false, false);
		}

		private void Expire(MatchRec m)
		{
			if (!OpenMatch.Contains(m.Status)) return;
			var turn = m.Turns[m.Turns.Count - 1];
			m.Status = "EXPIRED";
			SetTurn(turn, "EXPIRED");
			foreach (var s in turn.Slots) if (s.Status == "WAITING" || s.Status == "ACTIVE") SetSlot(s, "EXPIRED");
			foreach (var x in m.Parts) if (x.Status == "WAITING") x.Status = "EXPIRED";
		}

		private void UpdateSlot(MatchRec m, string turnId, Part part, Dictionary<string, string> q, D body)
		{
			if (!IsOpen(m)) throw new ApiError(400, "match " + m.Id + " is " + m.Status + ", not playable");
			var turn = m.Turns[m.Turns.Count - 1];
			if (turn.Id != turnId) throw new ApiError(400, "turn " + turnId + " is not the current turn of match " + m.Id);
			var slot = SlotOf(m, part.ProfileId);
			if (slot.Status != "ACTIVE" && slot.Status != "UPDATED") throw new ApiError(400, "slot of profile " + part.ProfileId + " is " + slot.Status);
			if (!body.ContainsKey("slot_data")) throw new ApiError(400, "slot_data missing");
			slot.Data = DataObj(body["slot_data"], 16, "slot_data");
			SetSlot(slot, "UPDATED");
			SetTurn(turn, "RUNNING");
			m.Status = "RUNNING";
			bool closeMatch = Q(q, "close_match") == "1";
			Settle(m, closeMatch || Q(q, "close_turn") == "1", closeMatch);
		}

		/// <summary>Closing a turn that is not the open last one (or of a finished match) changes nothing.</summary>
		private void CloseTurnById(MatchRec m, string turnId, Dictionary<string, string> q)
		{
			if (!m.Turns.Any(t => t.Id == turnId)) throw new ApiError(404, "match " + m.Id + " has no turn " + turnId);
			var turn = m.Turns[m.Turns.Count - 1];
			if (IsOpen(m) && turn.Id == turnId && turn.Status != "CLOSED") CloseTurn(m, Q(q, "close_match") == "1");
		}

		/// <summary>
		/// After each change: too few profiles left → RESIGNED; everyone joined → ACTIVE; every slot
		/// of the last turn played and closing asked (or AutoCloseTurns) → the turn closes.
		/// </summary>
		private void Settle(MatchRec m, bool closeTurn, bool closeMatch)
		{
			var turn = m.Turns[m.Turns.Count - 1];
			var live = m.Parts.Where(x => x.Status != "RESIGNED" && x.Status != "EXPIRED").ToList();
			if (OpenMatch.Contains(m.Status) && live.Count + m.Invites.Count < 2)
			{
				m.Status = "RESIGNED";
				SetTurn(turn, "RESIGNED");
				return;
			}
			if (m.Status == "WAITING" && m.Invites.Count == 0 && live.All(x => x.Status == "ACTIVE"))
			{
				m.Status = "ACTIVE";
				SetTurn(turn, "ACTIVE");
			}
			if (IsOpen(m) && turn.Slots.All(s => s.Status == "UPDATED" || s.Status == "RESIGNED") && turn.Slots.Any(s => s.Status == "UPDATED")
				&& (closeTurn || closeMatch || AutoCloseTurns))
				CloseTurn(m, closeMatch);
		}

		/// <summary>
		/// Closes the last turn; the match closes with it when asked. After the last turn the match stays
		/// RUNNING until it is closed; before it a new turn opens.
		/// </summary>
		private void CloseTurn(MatchRec m, bool closeMatch)
		{
			var turn = m.Turns[m.Turns.Count - 1];
			SetTurn(turn, "CLOSED");
			if (closeMatch)
			{
				m.Status = "CLOSED";
				return;
			}
			if (m.Turns.Count >= TurnsPerMatch)
			{
				m.Status = "RUNNING";
				return;
			}
			string now = Now();
			var next = new TurnRec { Id = (m.Turns.Count + 1).ToString(CultureInfo.InvariantCulture), Status = "ACTIVE", Created = now, Updated = now };
			foreach (var x in m.Parts) if (x.Status == "ACTIVE") next.Slots.Add(NewSlot(x.ProfileId, "ACTIVE"));
			m.Turns.Add(next);
			m.Status = "ACTIVE";
		}

		private static bool IsOpen(MatchRec m) { return m.Status == "ACTIVE" || m.Status == "RUNNING"; }

		private static SlotRec NewSlot(string profileId, string status)
		{
			string now = Now();
			return new SlotRec { ProfileId = profileId, Status = status, Data = DataObj(null, 16, "slot_data"), Created = now, Updated = now };
		}

		private static void SetSlot(SlotRec s, string status) { s.Status = status; s.Updated = Now(); }
		private static void SetTurn(TurnRec t, string status) { t.Status = status; t.Updated = Now(); }

		#endregion

		#region leaderboard

		/// <summary>Records of one match type (or, with none or type 0, summed over all types) by points, then wins, then age.</summary>
		private List<LbRec> Ranked(string type)
		{
			var src = type != null && type != "0" ? _board.Where(r => r.Type == type)
				: _board.GroupBy(r => r.ProfileId).Select(g => new LbRec
				{
					ProfileId = g.Key, Win = g.Sum(r => r.Win), Draw = g.Sum(r => r.Draw), Lose = g.Sum(r => r.Lose),
					Points = g.Sum(r => r.Points), Seq = g.Min(r => r.Seq), Created = g.Min(r => r.Created), Updated = g.Max(r => r.Updated)
				});
			return src.OrderByDescending(r => r.Points).ThenByDescending(r => r.Win).ThenBy(r => r.Seq).ToList();
		}

		private List<object> DownloadBoard(Dictionary<string, string> q)
		{
			var ranked = Ranked(Q(q, "match_type"));
			string pid = Q(q, "profile_id"), ids = Q(q, "profile_ids");
			IEnumerable<LbRec> sel = ranked;
			if (ids != null) sel = Ids(ids).Select(id => ranked.FirstOrDefault(r => r.ProfileId == id)).Where(r => r != null);
			else if (pid != null) sel = ranked.Where(r => r.ProfileId == pid);
			return sel.Select(r => (object)RRecord(r, ranked.IndexOf(r) + 1)).ToList();
		}

		/// <summary>Adds each {profile_id, changes{win,draw,lose,points}} to that profile's record of match_type.</summary>
		private List<object> UploadBoard(D body)
		{
			string type = Str(Get(body, "match_type")) ?? "";
			var changes = new List<KeyValuePair<string, D>>();
			foreach (var e in List(body, "updatedLeaderboard"))
			{
				var entry = AsObj(e, "updatedLeaderboard entry");
				string pid = Str(Get(entry, "profile_id"));
				ProfileById(pid);
				changes.Add(new KeyValuePair<string, D>(pid, Obj(entry, "changes", false) ?? new D()));
			}
			var touched = new List<LbRec>();
			foreach (var c in changes)
			{
				var rec = _board.FirstOrDefault(r => r.ProfileId == c.Key && r.Type == type);
				if (rec == null) _board.Add(rec = new LbRec { ProfileId = c.Key, Type = type, Seq = _nextLb++, Created = Now() });
				rec.Win += Int(Get(c.Value, "win") ?? 0L, "win");
				rec.Draw += Int(Get(c.Value, "draw") ?? 0L, "draw");
				rec.Lose += Int(Get(c.Value, "lose") ?? 0L, "lose");
				rec.Points += Int(Get(c.Value, "points") ?? 0L, "points");
				rec.Updated = Now();
				if (!touched.Contains(rec)) touched.Add(rec);
			}
			var ranked = Ranked(type);
			return touched.Select(r => (object)RRecord(r, ranked.IndexOf(r) + 1)).ToList();
		}

		#endregion

		#region OAuth2

		/// <summary>
		/// Token errors go out with HTTP 200 like every reply here, whereas an OAuth2 token
		/// endpoint answers them with 400 (or 401 for a bad client).
		/// </summary>
		private string Token(Dictionary<string, string> f)
		{
			string client = Q(f, "client_id") ?? "", secret;
			if (!OAuthClients.TryGetValue(client, out secret) || (secret != "" && secret != (Q(f, "client_secret") ?? "")))
				return TokenError("invalid_client", "unknown client or wrong client secret");
			string grant = Q(f, "grant_type"), user;
			if (grant == "password")
			{
				string name = Q(f, "username") ?? "", pass;
				if (!OAuthUsers.TryGetValue(name, out pass) || pass != (Q(f, "password") ?? ""))
					return TokenError("invalid_grant", "wrong username or password");
				user = name;
			}
			else if (grant == "refresh_token")
			{
				string old = Q(f, "refresh_token") ?? "";
				if (!_refreshTokens.TryGetValue(old, out user)) return TokenError("invalid_grant", "unknown refresh token");
				_refreshTokens.Remove(old);
			}
			else if (grant == "client_credentials") user = "client:" + client;
			else return TokenError("unsupported_grant_type", "grant_type must be password, refresh_token or client_credentials");
			string refresh = Guid.NewGuid().ToString("N");
			_refreshTokens[refresh] = user;
			return Json.Serialize(new D {
				{ "access_token", Guid.NewGuid().ToString("N") }, { "expires_in", 3600 }, { "token_type", "bearer" },
				{ "scope", "" }, { "refresh_token", refresh } });
		}

		private static string TokenError(string error, string description)
		{
			return Json.Serialize(new D { { "error", error }, { "error_description", description } });
		}

		/// <summary>Form fields from an urlencoded, multipart or JSON body, over the query's.</summary>
		private static Dictionary<string, string> ParseForm(string contentType, string body, Dictionary<string, string> fields)
		{
			contentType = contentType ?? "";
			if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
			{
				int b = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
				string boundary = b < 0 ? "" : contentType.Substring(b + 9).Split(';')[0].Trim().Trim('"');
				foreach (var part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
				{
					int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
					int ni = part.IndexOf("name=\"", StringComparison.Ordinal);
					if (boundary == "" || split < 0 || ni < 0 || ni > split) continue;
					string name = part.Substring(ni + 6, part.IndexOf('"', ni + 6) - ni - 6);
					string value = part.Substring(split + 4);
					fields[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
				}
			}
			else if (body.TrimStart().StartsWith("{"))
			{
				var d = Json.Deserialize(body) as D;
				if (d != null) foreach (var kv in d) fields[kv.Key] = Str(kv.Value);
			}
			else foreach (var kv in ParsePairs(body.Trim(), true)) fields[kv.Key] = kv.Value;
			return fields;
		}

		#endregion

		#region records to JSON

		private static D RPlayer(PlayerRec p)
		{
			return new D { { "id", p.Id }, { "facebook_id", p.FbId }, { "facebook_name", p.FbName }, { "facebook_pic_url", p.FbPic },
				{ "creation_date", p.Created }, { "last_update", p.Updated } };
		}

		/// <summary>Inside a match the status is the profile's place in it and freezed = has joined.</summary>
		private D RProfile(ProfileRec r, string status, bool freezed)
		{
			var pl = Player(r);
			return new D { { "id", r.Id }, { "player_id", r.PlayerId }, { "status", status ?? r.Status }, { "profile_data", r.Data },
				{ "facebook_id", pl.FbId }, { "facebook_name", pl.FbName }, { "facebook_pic_url", pl.FbPic },
				{ "freezed", freezed ? 1 : 0 }, { "level", r.Level }, { "creation_date", r.Created }, { "last_update", r.Updated } };
		}

		private D RMatch(MatchRec m)
		{
			var invites = m.Invites.Select(i =>
			{
				var d = new D(i);
				var pl = _players.FirstOrDefault(x => x.FbId == Str(i["facebook_id"]));
				if (pl != null) d["id"] = pl.Id;
				return (object)d;
			}).ToList();
			var turns = m.Turns.Select(t => (object)new D { { "id", t.Id }, { "status", t.Status },
				{ "slots", t.Slots.Select(s => (object)new D { { "profile_id", s.ProfileId }, { "status", s.Status }, { "slot_data", s.Data },
					{ "creation_date", s.Created }, { "last_update", s.Updated } }).ToList() },
				{ "creation_date", t.Created }, { "last_update", t.Updated } }).ToList();
			return new D { { "id", m.Id }, { "owner_profile_id", m.Owner }, { "status", m.Status }, { "type", m.Type }, { "match_data", m.Data },
				{ "profiles_list", m.Parts.Select(x => (object)RProfile(ProfileById(x.ProfileId), x.Status, x.Status == "ACTIVE")).ToList() },
				{ "invite_list", invites }, { "turns", turns }, { "creation_date", m.Created }, { "last_update", m.Updated } };
		}

		private D RRecord(LbRec r, int rank)
		{
			return new D { { "profile", RProfile(ProfileById(r.ProfileId), null, false) }, { "win", r.Win }, { "draw", r.Draw },
				{ "lose", r.Lose }, { "points", r.Points }, { "rank", rank }, { "creation_date", r.Created }, { "last_update", r.Updated } };
		}

		#endregion

		#region lookups and parsing

		private PlayerRec Player(ProfileRec r) { return _players.First(x => x.Id == r.PlayerId); }

		private PlayerRec PlayerById(string id) { return _players.FirstOrDefault(x => x.Id == id) ?? throw new ApiError(404, "unknown player " + id); }

		private ProfileRec ProfileById(string id) { return _profiles.FirstOrDefault(x => x.Id == id) ?? throw new ApiError(404, "unknown profile " + id); }

		private ProfileRec ProfileOf(PlayerRec pl, string id)
		{
			var pr = ProfileById(id);
			if (pr.PlayerId != pl.Id) throw new ApiError(404, "profile " + id + " is not of player " + pl.Id);
			return pr;
		}

		private MatchRec MatchById(string id) { return _matches.FirstOrDefault(x => x.Id == id) ?? throw new ApiError(404, "unknown match " + id); }

		private Part PartOf(MatchRec m, Dictionary<string, string> q)
		{
			string pid = Q(q, "profile_id");
			if (pid == null) throw new ApiError(400, "profile_id missing");
			var part = m.Parts.FirstOrDefault(x => x.ProfileId == pid);
			if (part == null) throw new ApiError(404, "profile " + pid + " is not in match " + m.Id);
			return part;
		}

		private static SlotRec SlotOf(MatchRec m, string profileId)
		{
			return m.Turns[m.Turns.Count - 1].Slots.FirstOrDefault(s => s.ProfileId == profileId)
				?? throw new ApiError(400, "profile " + profileId + " has no slot in the current turn");
		}

		private static List<object> One(object row) { return new List<object> { row }; }

		private static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

		private static object Get(D d, string key) { object v; return d != null && d.TryGetValue(key, out v) ? v : null; }

		private static string Str(object o) { return o == null ? null : Convert.ToString(o, CultureInfo.InvariantCulture); }

		/// <summary>A query or form value; empty counts as absent.</summary>
		private static string Q(Dictionary<string, string> q, string key)
		{
			string v;
			return q.TryGetValue(key, out v) && !string.IsNullOrEmpty(v) ? v : null;
		}

		/// <summary>A comma list, tolerating braces, brackets, quotes and spaces around it or its items.</summary>
		private static string[] Ids(string list) { return list.Split(',').Select(x => x.Trim(' ', '{', '}', '[', ']', '"')).ToArray(); }

		private static bool Match(Dictionary<string, string> q, string key, string value) { string v = Q(q, key); return v == null || v == value; }

		private static int QInt(Dictionary<string, string> q, string key, int def) { string v = Q(q, key); return v == null ? def : Int(v, key); }

		private static int Int(object o, string name)
		{
			int i;
			if (o is long && (long)o >= int.MinValue && (long)o <= int.MaxValue) return (int)(long)o;
			if (o is double && (double)o == Math.Floor((double)o) && Math.Abs((double)o) <= int.MaxValue) return (int)(double)o;
			if (o is string && int.TryParse((string)o, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
			throw new ApiError(400, name + " is not an integer");
		}

		private static D AsObj(object o, string name) { return o as D ?? throw new ApiError(400, name + " is not an object"); }

		private static D Obj(D d, string key, bool required)
		{
			object v = Get(d, key);
			if (v == null && !required) return null;
			return AsObj(v, key);
		}

		private static List<object> List(D d, string key)
		{
			object v = Get(d, key);
			return v == null ? new List<object>() : v as List<object> ?? throw new ApiError(400, key + " is not a list");
		}

		/// <summary>A {version, data_buffer, custom_fields} object as given, or version 1 with size zero bytes.</summary>
		private static D DataObj(object given, int size, string name)
		{
			if (given == null) return new D { { "version", 1 }, { "data_buffer", Convert.ToBase64String(new byte[size]) }, { "custom_fields", new D() } };
			var d = AsObj(given, name);
			object buf = Get(d, "data_buffer");
			if (buf != null)
			{
				try { Convert.FromBase64String(Str(buf)); }
				catch (FormatException) { throw new ApiError(400, name + ".data_buffer is not base64"); }
			}
			if (Get(d, "version") != null) Int(d["version"], name + ".version");
			return d;
		}

		/// <summary>Splits "a=1&amp;b=x,y" on &amp; and the first =, decoding %XX (and + in forms) where it can.</summary>
		private static Dictionary<string, string> ParsePairs(string text, bool form)
		{
			var result = new Dictionary<string, string>();
			foreach (var pair in text.Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : pair.Substring(eq + 1);
				if (form) { k = k.Replace('+', ' '); v = v.Replace('+', ' '); }
				result[Uri.UnescapeDataString(k)] = Uri.UnescapeDataString(v);
			}
			return result;
		}

		private static Dictionary<string, string> Pairs(string text)
		{
			var d = new Dictionary<string, string>();
			foreach (var entry in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int c = entry.IndexOf(':');
				d[(c < 0 ? entry : entry.Substring(0, c)).Trim()] = c < 0 ? "" : entry.Substring(c + 1).Trim();
			}
			return d;
		}

		private static int EnvInt(string name, int def)
		{
			int v;
			return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : def;
		}

		#endregion
	}
}
