/*
 * Static helpers for the multiplayer client: null-checked event raising, dictionary helpers,
 * endpoint URL building, byte-order conversion, and conversion between deserialized JSON
 * dictionaries and server model objects. Decoders read fields by key through DictionaryTool, parse
 * numbers with int.Parse and fill missing dates with the current local time. Nested objects decode
 * depth-first (match to profiles, invites and turns, turns to slots), and entries that decode to
 * null are dropped. Encoders build dictionaries for request bodies, which the request encoders
 * copy into the protocol's request JSON for POST requests.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

using Multiplayer.Converters.HTTPJSON.Data;


namespace Multiplayer {
	public static class Utils {	

		/// <summary>
		/// Copies the delegate to a local before the null check, so the invocation list that was
		/// tested is the one invoked even if a handler unsubscribes in between; a null action does
		/// nothing.
		/// </summary>
		public static void Raise(Action action) {
			var tmp = action;
			if (tmp != null) {
				tmp();
			}
		}

		/// <summary>
		/// Same copy-then-check pattern for one-argument and two-argument actions.
		/// </summary>
		public static void Raise<T>(Action<T> action, T param) {
			var tmp = action;
			if (tmp != null) {
				tmp(param);
			}
		}

		public static void Raise<T1, T2>(Action<T1, T2> action, T1 param1, T2 param2) {
			var tmp = action;
			if (tmp != null) {
				tmp(param1, param2);
			}
		}

		/// <summary>
		/// Returns default_val only when the key is absent; a present key whose value is not a
		/// TReturn yields null, not the default, because of the as cast. Example: a key mapped to a
		/// boxed int, with TReturn string, gives null.
		/// </summary>
		public static TReturn TryGetValue<TKey, TValue, TReturn>(Dictionary<TKey, TValue> dict, TKey search_key, TReturn default_val) where TReturn : class {
			if (dict.ContainsKey (search_key)) {
				return dict[search_key] as TReturn;
			}
			return default_val;
		}

		public static void CopyDict(Dictionary<string, object> src, Dictionary<string, object> dst) {
			// Clears dst first, so keys found only in dst are lost; if src and dst are the same
			// instance the clear empties both and the result is empty.
			dst.Clear();
			foreach(KeyValuePair<string, object> entry in src) {
				// Values are added by reference, so mutable values end up shared between the two
				// dictionaries.
				dst.Add(entry.Key, entry.Value);
			}
		}
		
		public static void WriteLog(string message) {
			WriteLog("/tmp/mplib.log", message);
		}
		
		public static void WriteLog(string logfile, string message) {
		}

		#region internal converters

		/// <summary>
		/// Builds endpoint URLs under BASE_URL by appending path elements, substituting {tag}
		/// placeholders and adding query pairs; values are inserted exactly as given.
		/// </summary>
		public static class UrlEncoding {
			public const string BASE_URL = "http://server-test.example/api";
			
			public static string Auth() {
				return BASE_URL + "/auth";
			}
			
			/// <summary>
			/// The path is assembled with placeholders first and the tags are replaced afterwards.
			/// Example: playerId "7", profileId "" gives BASE_URL/player/7/profiles; profileId "3"
			/// gives BASE_URL/player/7/profile/3. In the profiles branch the second replace finds
			/// no tag and changes nothing.
			/// </summary>
			public static string RetrieveProfiles(string playerId, string profileId) {
				var url = BASE_URL;
				url = AppendPathElem(url, "/player/{player_id}");
				if (!string.IsNullOrEmpty(profileId)) {
					url = AppendPathElem(url, "/profile/{profile_id}");
				} else {
					url = AppendPathElem(url, "/profiles");
				}
				url = ReplaceTaggedElem(url, "{player_id}", playerId);
				url = ReplaceTaggedElem(url, "{profile_id}", profileId);

				return url;
			}

			/// <summary>
			/// Each non-empty id adds one query pair in the order player, facebook, profile, and
			/// AppendQueryElem picks '?' or '&amp;'. Example: playerId "7", profileId "3" gives
			/// BASE_URL/profiles?player_id=7&amp;profile_id=3; with all three empty it is just
			/// BASE_URL/profiles.
			/// </summary>
			public static string QueryProfiles(string playerId, string facebookId, string profileId) {
				var isPlayerIdSet = !string.IsNullOrEmpty(playerId);
				var isFacebookIdSet = !string.IsNullOrEmpty(facebookId);
				var isProfileId = !string.IsNullOrEmpty(profileId);
				var url = BASE_URL;
				url = AppendPathElem(url, "/profiles");

				if (isPlayerIdSet) { url = AppendQueryElem(url, "player_id", playerId); }
				if (isFacebookIdSet) { url = AppendQueryElem(url, "facebook_id", facebookId); }
				if (isProfileId) { url = AppendQueryElem(url, "profile_id", profileId); }

				return url;
			}

			/// <summary>
			/// Example: profileId "3" gives BASE_URL/soccerhero/profiles?profile_id=3; an empty
			/// profileId leaves no query.
			/// </summary>
			public static string QueryRandomProfiles(string profileId) {
				string url = BASE_URL;
				url = AppendPathElem(url, "/soccerhero");
				url = AppendPathElem(url, "/profiles");
				if (!string.IsNullOrEmpty(profileId))
				{
					url = AppendQueryElem(url, "profile_id", profileId);
				}
				return url;
			}
			
			public static string SyncProfile(string playerId) {
				// Replace binds to the path literal before concatenation, so only the suffix is
				// searched for the tag and BASE_URL is never altered.
				return BASE_URL + "/player/{player_id}/profile".Replace("{player_id}", playerId);
			}
			
			public static string SyncProfile(string playerId, string profileId) {
				return BASE_URL + "/player/{player_id}/profile/{profile_id}"
						.Replace("{player_id}", playerId).Replace("{profile_id}", profileId);
			}
			
			/// <summary>
			/// Builds the query by hand: '?' when either id is set, '&amp;' only when both are.
			/// Example: profileId "3", matchId "8" gives BASE_URL/matches?profile_id=3&amp;id=8;
			/// matchId alone gives BASE_URL/matches?id=8.
			/// </summary>
			public static string QueryMatches(string profileId, string matchId) {
				var isProfileId = !string.IsNullOrEmpty(profileId);
				var isMatchId = !string.IsNullOrEmpty(matchId);
				return BASE_URL + "/matches"
						+ (isProfileId || isMatchId ? "?" : string.Empty) 
						+ (isProfileId ? "profile_id=" + profileId : string.Empty)
						+ (isProfileId && isMatchId ? "&" : string.Empty)
						+ (isMatchId ? "id=" + matchId : string.Empty);
			}
			
			/// <summary>
			/// Replaces every occurrence of the tag; a tag absent from url leaves it unchanged.
			/// </summary>
			public static string ReplaceTaggedElem(string url, string elem_tag, string elem_value) {
				return url.Replace(elem_tag, elem_value);
			}
			
			/// <summary>
			/// Inserts elem right after the leading baseUrl, keeping one separator on each side.
			/// Example: url "B/x", baseUrl "B", elem "v1" gives elemUrl "B/v1", tail "/x" and
			/// result "B/v1/x". A slash-only elem, or a url not containing baseUrl, returns url
			/// unchanged.
			/// </summary>
			public static string PrependPathElem(string url, string baseUrl, string elem) {
				if (elem.TrimStart(new char[] { '/' }).TrimEnd(new char[] { '/' }).Length > 0) {
					var elemUrl = AppendPathElem(baseUrl, elem);
					var i = url.IndexOf(baseUrl);
					if (i > -1) {
						var endUrl = url.Substring(baseUrl.Length, url.Length - baseUrl.Length);
						if (endUrl.Length > 0) {
							return elemUrl + (!elemUrl.EndsWith("/") && !endUrl.StartsWith("/") ? "/" : string.Empty) + endUrl;
						} else {
							return elemUrl;
						}
					}
				}
				return url;
			}

			/// <summary>
			/// A separator is added only when url does not end with '/' and elem does not start
			/// with one. Example: "A" + "profiles" and "A" + "/profiles" both give "A/profiles". A
			/// null, empty or slash-only elem leaves url unchanged.
			/// </summary>
			public static string AppendPathElem(string url, string elem) {
				if (!string.IsNullOrEmpty( elem ) && elem.TrimStart(new char[] { '/' }).TrimEnd(new char[] { '/' }).Length > 0)
				{
					return url + (!url.EndsWith("/") && !elem.StartsWith("/") ? "/" : string.Empty) + elem;
				}
				return url;
			}
			
			/// <summary>
			/// The pair is skipped when key or value is empty. A '?' followed by more text means a
			/// query already exists, so '&amp;' is used; otherwise a trailing '?' is trimmed and
			/// '?' added. Example: "P" + a=1 gives "P?a=1", then + b=2 gives "P?a=1&amp;b=2"; "P?"
			/// + a=1 gives "P?a=1".
			/// </summary>
			public static string AppendQueryElem(string url, string query_key, string query_value) {
				if (!string.IsNullOrEmpty(query_key) && !string.IsNullOrEmpty(query_value)) {
					var json = url.Contains( "?" ) && !url.EndsWith( "?" );
					return url.TrimEnd( '?' ) + (json?"&":"?") + query_key + "=" + query_value;
				}
				return url;
			}
		}
		
		/// <summary>
		/// Converts between host-order byte arrays and integers; network order is big-endian, so
		/// hton and ntoh reverse the bytes on little-endian hosts.
		/// </summary>
		public static class ByteEncoding {
			/// <summary>
			/// Reverses the passed array in place and returns that same array, so the caller's
			/// array changes too; on big-endian hosts it comes back untouched. Applying it twice
			/// restores the original order.
			/// </summary>
			public static byte[] ntoh(byte[] b) {
				byte[] bytes = b;
				if (BitConverter.IsLittleEndian)
					Array.Reverse(bytes);
					return bytes;
			}
			
			/// <summary>
			/// Same operation as ntoh, since a byte-order swap is its own inverse.
			/// </summary>
			public static byte[] hton(byte[] b) {
				byte[] bytes = b;
				if (BitConverter.IsLittleEndian)
					Array.Reverse(bytes);
					return bytes;
			}
			
			/// <summary>
			/// Bytes come out in host order; pass them through hton for network order. Example:
			/// i16tob(1) on a little-endian host gives {1,0}, and hton turns it into {0,1}.
			/// </summary>
			public static byte[] i16tob(Int16 i16) {
				byte[] res = BitConverter.GetBytes(i16);
				return res;
			}
			
			/// <summary>
			/// Reads the first two bytes at offset 0 in host order; extra bytes are ignored and
			/// fewer than two make BitConverter throw. Network-order input needs ntoh first.
			/// </summary>
			public static Int16 btoi16(byte[] b) {
				byte[] tmp = b;
				Int16 res = BitConverter.ToInt16(tmp, 0);
				return res;
			}
			
			/// <summary>
			/// Example: i32tob(1) on a little-endian host gives {1,0,0,0}, which hton turns into
			/// {0,0,0,1}.
			/// </summary>
			public static byte[] i32tob(int i32) {
				byte[] res = BitConverter.GetBytes(i32);
				return res;
			}
			
			/// <summary>
			/// Reads the first four bytes at offset 0 in host order; fewer than four make
			/// BitConverter throw.
			/// </summary>
			public static int btoi32(byte[] b) {
				byte[] tmp = b;
				int res = BitConverter.ToInt32(tmp, 0);
				return res;
			}
		}

		public class PushLanguage
		{
			private static Dictionary<string, int> vu;
			
			/// <summary>
			/// Maps the lowercased SystemLanguage name to a two-letter code; English and every
			/// unlisted language both return "UK", so "UK" does not identify which one.
			/// </summary>
			public static string GetCountryCode()
			{
				string lang = Application.systemLanguage.ToString().ToLower();
				switch (lang)
				{
					case "english": return "UK";
					case "italian": return "IT";
					case "french": return "FR";
					case "spanish": return "ES";
					case "german": return "DE";
					case "greek": return "GR";
					case "turkish": return "TR";
					case "russian": return "RU";
					default: return "UK";
				}
			}
		}

		#endregion // internal converters

		#region convert

		/// <summary>
		/// Reads a paged list envelope. Numeric fields go through int.Parse, so non-numeric text
		/// throws FormatException, and the text defaults are parsed the same way; error_code
		/// defaults to "200", meaning no error. total_pages is not read here.
		/// </summary>
		public static Multiplayer.Converters.HTTPJSON.Data.BaseJson DecodeResponseBaseJson(Dictionary<string, object> deserialized_json) {
			Multiplayer.Converters.HTTPJSON.Data.BaseJson res = new Multiplayer.Converters.HTTPJSON.Data.BaseJson();
			res.rows = DictionaryTool.GetValueClass(deserialized_json, "rows", (List<object>)null);
			res.page = int.Parse(DictionaryTool.GetValueString(deserialized_json, "page", "0"));
			res.rows_per_page = int.Parse(DictionaryTool.GetValueString(deserialized_json, "rows_per_page", "0"));
			res.count = int.Parse(DictionaryTool.GetValueString(deserialized_json, "total_count", "0"));
			
			res.error_code = int.Parse(DictionaryTool.GetValueString(deserialized_json, "error_code", "200"));
			res.error_message = DictionaryTool.GetValueString(deserialized_json, "error_message", string.Empty);
			return res;
		}

		/// <summary>
		/// Reads the same fields as DecodeResponseBaseJson plus total_pages and wraps them in
		/// PaginationInfo and ErrorInfo. Through HttpErrorToErrorType, any error_code other than
		/// 200 becomes ProtocolError. Returns NoError whenever it returns; a malformed number
		/// throws from int.Parse instead of being reported.
		/// </summary>
		public static ConverterError DecodeMultiplayerResponse(Dictionary<string, object> deserialized_json
																, string serialized_json
		                                                       , ref MultiplayerResponse<object> response
		                                                       ) {
			List<object> elements = DictionaryTool.GetValueClass(deserialized_json, "rows", (List<object>)null);
			int page = int.Parse(DictionaryTool.GetValueString(deserialized_json, "page", "0"));
			int rows_per_page = int.Parse(DictionaryTool.GetValueString(deserialized_json, "rows_per_page", "0"));
			int count = int.Parse(DictionaryTool.GetValueString(deserialized_json, "total_count", "0"));
			int pages = int.Parse(DictionaryTool.GetValueString(deserialized_json, "total_pages", "0"));
			
			int error_code = int.Parse(DictionaryTool.GetValueString(deserialized_json, "error_code", "200"));
			string error_message = DictionaryTool.GetValueString(deserialized_json, "error_message", string.Empty);
			
			PaginationInfo page_params = new PaginationInfo(page, 
			                                                rows_per_page, 
			                                                count, 
			                                                pages);
			ErrorInfo error_params = new ErrorInfo(error_code, error_message, HttpErrorToErrorType(error_code));
			response = new MultiplayerResponse<object>(
				serialized_json,
				page_params,
				error_params,
				elements
			);
			
			return ConverterError.NoError;
		}
		
		/// <summary>
		/// Generic responses carry errors in a nested "error" object with "code" and "message";
		/// without it the result is code 200, an empty message and ErrorType.NoError. Example: an
		/// error object with code "404" gives code 404 and ProtocolError.
		/// </summary>
		public static ConverterError DecodeGenericAPIResponse(Dictionary<string, object> deserialized_json
		                                                  , string serialized_json
		                                                  , ref GenericAPIResponse response
		                                                  ) {
			int error_code = 200;
			string error_message = string.Empty;
			
			Dictionary<string, object> error = DictionaryTool.GetValueClass(deserialized_json, "error", (Dictionary<string, object>)null);
			if (error != null) {
				error_code = int.Parse(DictionaryTool.GetValueString(error, "code", "200"));
				error_message =  DictionaryTool.GetValueString(error, "message", string.Empty);
			}
			
			ErrorInfo error_params = new ErrorInfo(error_code, error_message, HttpErrorToErrorType(error_code));			
			response = new GenericAPIResponse(
				serialized_json,
				error_params
			);
			
			return ConverterError.NoError;
		}

		/// <summary>
		/// Builds the response purely from the caller-supplied error, reading no JSON fields; the
		/// serialized text is kept as given and no pagination or rows are passed.
		/// </summary>
		public static ConverterError DecodeMultiplayerResponse<T>(string serialized_json
		                                                          , string errorMessage
		                                                          , int errorCode
		                                                          , ErrorType errorType
		                                                          , ref MultiplayerResponse<T> response
		                                                          ) {
			response = new MultiplayerResponse<T>(
				serialized_json,
				new ErrorInfo(errorCode, errorMessage, errorType)
				);
			return ConverterError.NoError;
		}
		
		/// <summary>
		/// Same as the overload above, for GenericAPIResponse.
		/// </summary>
		public static ConverterError DecodeGenericAPIResponse(string serialized_json
		                                                          , string errorMessage
		                                                          , int errorCode
		                                                          , ErrorType errorType
		                                                          , ref GenericAPIResponse response
		                                                          ) {
			response = new GenericAPIResponse(
				serialized_json,
				new ErrorInfo(errorCode, errorMessage, errorType)
				);
			return ConverterError.NoError;
		}
		
		/// <summary>
		/// Resets protocol, copies the url and, for POST only, copies every body field into the
		/// request JSON; other methods send no body fields. The result depends only on whether the
		/// url is non-empty afterwards, so a POST with fields but an empty url still yields
		/// WrongSerialization.
		/// </summary>
		public static ConverterError EncodeMultiplayerRequest(MultiplayerRequest request, ref HttpJSONProtocolData protocol) {
			protocol.Clear();
			
			if (request != null) {
				protocol.url = request.url;
				if (request.method == RequestMethod.Post) {
					if (request.bodyFields.Count > 0)
					{
						foreach (var data in request.bodyFields)
						{
							protocol.requestJson.deserialized.Add(data.Key, data.Value);                            
						}
					} else {
						// An empty POST body gets a single empty_data entry with a null value, so
						// the request JSON is never empty for POST.
						protocol.requestJson.deserialized.Add("empty_data", null);
					}
				}
			}
			
			return (protocol.url.Length > 0 ? ConverterError.NoError : ConverterError.WrongSerialization);
		}
		
		/// <summary>
		/// Same steps as EncodeMultiplayerRequest, for GenericAPIRequest.
		/// </summary>
		public static ConverterError EncodeGenericAPIRequest(GenericAPIRequest request, ref HttpJSONProtocolData protocol) {
			protocol.Clear();
			
			if (request != null) {
				protocol.url = request.url;
				if (request.method == RequestMethod.Post) {
					if (request.bodyFields.Count > 0)
					{
						foreach (var data in request.bodyFields)
						{
							protocol.requestJson.deserialized.Add(data.Key, data.Value);                            
						}
					} else {
						protocol.requestJson.deserialized.Add("empty_data", null);
					}
				}
			}
			
			return (protocol.url.Length > 0 ? ConverterError.NoError : ConverterError.WrongSerialization);
		}

		#region known class encodings/decodings

		/// <summary>
		/// Returns null when both "id" and "profile_id" are missing or empty; every other field has
		/// a fallback. Missing dates default to the current local time in yyyy-MM-dd HH:mm:ss form,
		/// so a profile without dates looks freshly created.
		/// </summary>
		public static ServerProfile DecodeProfileObject(Dictionary<string, object> dict) {
			ServerProfile profile = null;
			
			var profileId = DictionaryTool.GetValueString(dict, "id", string.Empty);
			if( string.IsNullOrEmpty(profileId) )
				profileId = DictionaryTool.GetValueString(dict, "profile_id", string.Empty);

			var playerId = DictionaryTool.GetValueString(dict, "player_id", string.Empty);
			var serverBaseDataObject = DictionaryTool.GetValue(dict, "profile_data", null);
			var statusEnum = DictionaryTool.GetValueString(dict, "status", string.Empty);
			var facebookId = DictionaryTool.GetValueString(dict, "facebook_id", string.Empty);
			var facebookName = DictionaryTool.GetValueString(dict, "facebook_name", string.Empty);
			var facebookPicUrl = DictionaryTool.GetValueString(dict, "facebook_pic_url", string.Empty);
			// Only the integer 1 means frozen; 0, 2 or the "0" default give false, and non-integer
			// text throws.
			var freezed = int.Parse(DictionaryTool.GetValueString(dict, "freezed", "0")) == 1 ? true : false;
			var levelStr = DictionaryTool.GetValueString(dict, "level", "0");
			var creationDate = DictionaryTool.GetValueString(dict, "creation_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			var lastUpdate = DictionaryTool.GetValueString(dict, "last_update", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			
			if (profileId.Length > 0) {
				
				// Without a data_buffer the profile data gets a new buffer built with version 1
				// and size 32.
				var serverProfileData = DecodeDataObject(serverBaseDataObject as Dictionary<string, object>, 
				                                         1, 
				                                         1, 
				                                         32);
				// The status text must match a ServerProfileStatus member name exactly, or
				// Enum.Parse throws. An empty status means ACTIVE.
				var statusValue = (statusEnum.Length > 0) ? (ServerProfileStatus)Enum.Parse(typeof(ServerProfileStatus), statusEnum) : ServerProfileStatus.ACTIVE;
				
				profile = new ServerProfile(playerId, 
				                            profileId, 
				                            statusValue, 
				                            serverProfileData, 
				                            facebookId, 
				                            facebookName, 
				                            facebookPicUrl,
				                            freezed,
				                            creationDate,
				                            lastUpdate);
			 	// An empty level string gives 0; any other non-integer text throws.
			 	profile.level = levelStr.Length > 0 ? int.Parse(levelStr) : 0;
				
			}
			
			return profile;
		}
		
		/// <summary>
		/// Returns a match or throws; there is no id check, so an empty id still builds a
		/// ServerMatch. Nested lists decode depth-first (profiles, invites, turns with their
		/// slots), and entries that decode to null are dropped, such as an invite without
		/// facebook_id.
		/// </summary>
		public static ServerMatch DecodeMatchObject(Dictionary<string, object> dict) {
			ServerMatch match = null;
			
			var matchId = DictionaryTool.GetValueString(dict, "id", string.Empty);
			var ownerProfileId = DictionaryTool.GetValueString(dict, "owner_profile_id", string.Empty);
			var statusEnum = DictionaryTool.GetValueString(dict, "status", string.Empty);
			var creationDate = DictionaryTool.GetValueString(dict, "creation_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			var lastUpdate = DictionaryTool.GetValueString(dict, "last_update", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            var type = int.Parse(DictionaryTool.GetValueString(dict, "type", "0"));
			var matchDataObj = DictionaryTool.GetValue(dict, "match_data", null);
			// Without a data_buffer the match data is built with version 1 and size 32.
			var matchData = DecodeDataObject(matchDataObj as Dictionary<string, object>, 
			                                 1, 
			                                 1, 
			                                 32);

			var profilesList = new List<ServerProfile>();
			var profiles = DictionaryTool.GetValueClass(dict, "profiles_list", (List<object>)null);
			if (profiles != null) {
				for (int i = 0 ; i < profiles.Count ; i++) {
					var dictProfile = (profiles[i]) as Dictionary<string, object>;
					var profile = DecodeProfileObject(dictProfile);
					if( profile != null )
						profilesList.Add(profile);
					
				}
			}

			var inviteList = new List<ServerPlayer>();
			var invites = DictionaryTool.GetValueClass(dict, "invite_list", (List<object>)null);
			if (invites != null) {
				for (int i = 0 ; i < invites.Count ; i++) {
					var dictInvite = (invites[i]) as Dictionary<string, object>;
					var invite = DecodePlayerObject(dictInvite);
					if (invite != null) {
						inviteList.Add(invite);
					}
				}
			}

			var turnsList = new List<ServerTurn>();
			var turns = DictionaryTool.GetValueClass(dict, "turns", (List<object>)null);
			if (turns != null) {
				for (int i = 0 ; i < turns.Count ; i++) {
					var dictTurn = (turns[i]) as Dictionary<string, object>;
					var turn = DecodeTurnObject(dictTurn);
					if (turn != null) {
						turnsList.Add(turn);
					}
				}
			}
			
			// The status text is parsed with no fallback, so it must name a ServerMatchStatus
			// member exactly or Enum.Parse throws.
			match = new ServerMatch(matchId, 
			                        type, 
			                        (ServerMatchStatus)Enum.Parse(typeof(ServerMatchStatus), statusEnum),
			                        profilesList, 
			                        inviteList,
			                        turnsList,
                                    matchData,
			                        ownerProfileId,
			                        creationDate,
			                        lastUpdate);
			return match;
		}

		/// <summary>
		/// A player is built only when facebook_id is non-empty; its id then falls back to the
		/// marker "invalid-server-object-id" when the "id" key gives nothing.
		/// </summary>
		public static ServerPlayer DecodePlayerObject(Dictionary<string, object> dict) {			
			ServerPlayer player = null;

			var playerId = DictionaryTool.GetValueString(dict, "id", "invalid-server-object-id");
			var facebookId = DictionaryTool.GetValueString(dict, "facebook_id", string.Empty);
			var facebookName = DictionaryTool.GetValueString(dict, "facebook_name", string.Empty);
			var facebookPicUrl = DictionaryTool.GetValueString(dict, "facebook_pic_url", string.Empty);
			var creationDate = DictionaryTool.GetValueString(dict, "creation_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			var lastUpdate = DictionaryTool.GetValueString(dict, "last_update", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			
			if ( facebookId.Length > 0 ) {
				player = new ServerPlayer(playerId, 
				                          facebookId, 
				                          facebookName, 
				                          facebookPicUrl,
				                          creationDate,
				                          lastUpdate);
			}

			return player;
		}
		
		/// <summary>
		/// Slots are decoded first and discarded along with the turn when the id is empty. An empty
		/// status maps to Undefined; a non-empty one must name a ServerTurnStatus member.
		/// </summary>
		public static ServerTurn DecodeTurnObject(Dictionary<string, object> dict) {
			var turnId = DictionaryTool.GetValueString(dict, "id", string.Empty);
			var statusEnum = DictionaryTool.GetValueString(dict, "status", string.Empty);
			var creationDate = DictionaryTool.GetValueString(dict, "creation_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			var lastUpdate = DictionaryTool.GetValueString(dict, "last_update", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			var statusValue = (statusEnum.Length > 0) ? (ServerTurnStatus)Enum.Parse(typeof(ServerTurnStatus), statusEnum) : ServerTurnStatus.Undefined;

			var slotsList = new List<ServerSlot>();
			var slots = DictionaryTool.GetValueClass(dict, "slots", (List<object>)null);
			if (slots != null) {
				for (int i = 0 ; i < slots.Count ; i++) {
					var dictSlot = (slots[i]) as Dictionary<string, object>;
					var slot = DecodeSlotObject(dictSlot);
					if (slot != null) {
						slotsList.Add(slot);
					}
				}
			}
			
			ServerTurn turn = null;
			if (turnId.Length > 0) {
				turn = new ServerTurn(turnId, 
				                      statusValue, 
				                      slotsList.ToArray(),
				                      creationDate,
				                      lastUpdate);
			}

			return turn;
		}
		
		/// <summary>
		/// Slots are identified by profile_id; without it the result is null and DecodeTurnObject
		/// drops it. Default slot data uses version 1 and size 16, half the profile and match
		/// default.
		/// </summary>
		public static ServerSlot DecodeSlotObject(Dictionary<string, object> dict) {
			ServerSlot slot = null;
			
			var profileId = DictionaryTool.GetValueString(dict, "profile_id", string.Empty);
			var statusEnum = DictionaryTool.GetValueString(dict, "status", string.Empty);
			var creationDate = DictionaryTool.GetValueString(dict, "creation_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			var lastUpdate = DictionaryTool.GetValueString(dict, "last_update", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			var dataObj = DictionaryTool.GetValue(dict, "slot_data", null);

			if (profileId.Length > 0) {
				var serverSlotData = DecodeDataObject(dataObj as Dictionary<string, object>, 
				                                      1, 
				                                      1,
				                                      16);
				var statusValue = (statusEnum.Length > 0) ? (ServerSlotStatus)Enum.Parse(typeof(ServerSlotStatus), statusEnum) : ServerSlotStatus.Undefined;
				
				slot = new ServerSlot(profileId, 
				                      statusValue, 
				                      serverSlotData,
				                      creationDate,
				                      lastUpdate);
			}

			return slot;
		}

		/// <summary>
		/// Writes only profile_data, level and the status enum name; ids and facebook fields are
		/// not sent. The status name is the text DecodeProfileObject parses back with Enum.Parse.
		/// </summary>
		public static Dictionary<string, object> EncodeProfileObject(ServerProfile profile) {
			var dict = new Dictionary<string, object>();
			dict.Add("profile_data", EncodeDataObject( profile.profileData ));

			dict.Add("level", profile.level);
			dict.Add("status", profile.status.ToString());

			return dict;
		}

		/// <summary>
		/// Produces one entry per record in list order, each a profile_id plus a changes object
		/// with win, draw, lose and points; rank and dates are not sent. An empty input gives an
		/// empty list.
		/// </summary>
		public static List<object> EncodeLeaderboardRecordsList(List<ServerLeaderboardRecord> records)
		{
			var elements = new List<object>();
			for (int i = 0; i < records.Count; i++ )
			{
				var row = Utils.EncodeLeaderboardRecordObject(records[i]);
				elements.Add(row);
			}
				return elements;
		}

		public static Dictionary<string, object> EncodeLeaderboardRecordObject(ServerLeaderboardRecord record)
		{
			var dict = new Dictionary<string, object>();
			dict.Add("profile_id", record.profile.id);
			dict.Add("changes", Utils.EncodeLeaderboardRecordFields(record));
			return dict;
		}

		public static Dictionary<string, object> EncodeLeaderboardRecordFields(ServerLeaderboardRecord record)
		{
			var dict = new Dictionary<string, object>();
			dict.Add("win", record.win);
			dict.Add("draw", record.draw);
			dict.Add("lose", record.lose);
			dict.Add("points", record.points);
			return dict;
		}

		/// <summary>
		/// Returns null when there is no profile object or it decodes to null for lack of an id;
		/// the counters parse with int.Parse and default to 0.
		/// </summary>
		public static ServerLeaderboardRecord DecodeLeaderboardRecord(Dictionary<string, object> dict)
		{
			ServerLeaderboardRecord record = null;
			
			var win = int.Parse(DictionaryTool.GetValueString(dict, "win", "0"));
			var draw = int.Parse(DictionaryTool.GetValueString(dict, "draw", "0"));
			var lose = int.Parse(DictionaryTool.GetValueString(dict, "lose", "0"));
			var points = int.Parse(DictionaryTool.GetValueString(dict, "points", "0"));
			var rank = int.Parse(DictionaryTool.GetValueString(dict, "rank", "0"));
            var creationDate = DictionaryTool.GetValueString(dict, "creation_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            var lastUpdate = DictionaryTool.GetValueString(dict, "last_update", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            
            var profileObj = DictionaryTool.GetValue(dict, "profile", null);
			if (profileObj != null)
            {			
                var profile = Utils.DecodeProfileObject(profileObj as Dictionary<string, object>);
                if (profile != null)
                {
				    record = new ServerLeaderboardRecord(profile, win, draw, lose, points, rank, creationDate, lastUpdate);
                }
            }

			return record;
		}

		/// <summary>
		/// With a non-empty data_buffer the text is Base64-decoded and tagged with the stored
		/// version; otherwise a fresh buffer comes from defaultBufferVersion and defaultBufferSize,
		/// and the stored version goes unused. Example: no data_buffer with defaults 1, 1, 32 gives
		/// ServerBaseData(1, 32). Invalid Base64 throws FormatException.
		/// </summary>
		public static ServerBaseData DecodeDataObject(Dictionary<string, object> dict, 
		                                              int defaultVersion, 
		                                              int defaultBufferVersion,
		                                              int defaultBufferSize) {
			int version = int.Parse(DictionaryTool.GetValueString(dict, "version", defaultVersion.ToString()));

			var bufferValue = DictionaryTool.GetValueString(dict, "data_buffer", string.Empty);
			ServerBaseData serverData =  (bufferValue.Length > 0) ? 
			                                new ServerBaseData(version, Convert.FromBase64String( bufferValue )) :
			                                new ServerBaseData(defaultBufferVersion, defaultBufferSize);

			// Each custom_fields entry is copied into fields under its own key.
			var customDataObj = DictionaryTool.GetValue(dict, "custom_fields", null);
			if (customDataObj != null) {
				var list = customDataObj as Dictionary<string, object>;
				foreach(var entry in list) {
					serverData.fields.Add(entry.Key, entry.Value);                            
				}
			}

			return serverData;
		}

		/// <summary>
		/// Mirror of DecodeDataObject: the buffer goes out as Base64 through DataBuffer, and
		/// custom_fields is the fields object itself rather than a copy, so later changes to fields
		/// show in this dictionary until it is serialized.
		/// </summary>
		public static Dictionary<string, object> EncodeDataObject(ServerBaseData serverBaseData) {
			var dict = new Dictionary<string, object>();
			dict.Add("version", serverBaseData.version);
			dict.Add("data_buffer", DataBuffer.ConvertToBase64(serverBaseData.buffer));
			dict.Add("custom_fields", serverBaseData.fields);

			return dict;
		}

		public static Dictionary<string, object> EncodeAuthObject(SessionAuth auth) {
			var dict = new Dictionary<string, object>();
			dict.Add("facebook_token", auth.facebookToken);

			return dict;
		}
		
		/// <summary>
		/// Tokens and language are written as given, null values included.
		/// </summary>
		public static Dictionary<string, object> EncodeNotificationsObject(string iosToken, string androidToken, string language) {
			var dict = new Dictionary<string, object>();
			dict.Add("ios_token", iosToken);
			dict.Add("android_token", androidToken);
			dict.Add("language", language);

			return dict;
		}
		
		/// <summary>
		/// Only the facebook fields are sent; the player's server id is not included.
		/// </summary>
		public static Dictionary<string, object> EncodePlayerObject(ServerPlayer player) {
			var dict = new Dictionary<string, object>();
			dict.Add("facebook_id", player.facebookId);
			dict.Add("facebook_name", player.facebookName);
			dict.Add("facebook_pic_url", player.facebookPicUrl);

			return dict;
		}
		
		/// <summary>
		/// One entry holding only profile_id per profile, in array order.
		/// </summary>
		public static List<object> EncodeJoinListObject(ServerProfile[] profiles) {
			var joinList = new List<object>();
			for (int i = 0 ; i < profiles.Length ; i++) {
				Dictionary<string, object> slot = new Dictionary<string, object>();
				slot.Add("profile_id", profiles[i].id);
				joinList.Add( slot );
			}
			
			return joinList;
		}
		
		/// <summary>
		/// Each invite goes through EncodePlayerObject, so invites are identified by facebook
		/// fields alone.
		/// </summary>
		public static List<object> EncodeInviteListObject(ServerPlayer[] invites) {
			var inviteList = new List<object>();
			for (int i = 0 ; i < invites.Length ; i++) {
				var player = EncodePlayerObject(invites[i]);
				inviteList.Add( player );
			}
			
			return inviteList;
		}
		
		#endregion // known class encodings/decodings

		#endregion // convert
		
		#region internal error converter
		
		/// <summary>
		/// Maps the three failure kinds by name; any other value becomes NoError.
		/// </summary>
		public static ErrorType TransportErrorToErrorType(ProtocolTransportError err) {
			if ( err == ProtocolTransportError.MalformedResponse ) {
				return ErrorType.MalformedResponse;
			} else if ( err == ProtocolTransportError.TransportError ) {
				return ErrorType.TransportError;
			} else if (  err == ProtocolTransportError.ProtocolError ) {
				return ErrorType.ProtocolError;
			} else {
				return ErrorType.NoError;
			}
		}
		
		/// <summary>
		/// Only exactly 200 counts as success: 201, 204 or 404 all give ProtocolError.
		/// </summary>
		public static ErrorType HttpErrorToErrorType(int code) {
			if ( code != 200 ) {
				return ErrorType.ProtocolError;
			} else {
				return ErrorType.NoError;
			}
		}
		
		#endregion // error converters
	}
}
