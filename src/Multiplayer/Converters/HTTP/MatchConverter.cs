/*
 * Translates match, player and signal data to and from HTTP protocol data for the match commands;
 * every method reports NoError, the encoders at most set a fixed Url, and the match list is read
 * from FakeServerRepository rather than from the response.
 */
using Multiplayer;
using Multiplayer.Converters.HTTP;
using Multiplayer.UI;

using System.Collections.Generic;

namespace Multiplayer.Converters.HTTP {
	public static class MatchConverter {
		
		//Match Request and Parsing
		
		public static ConverterError EncodeMatchListRequest(AccountCredentials credentials, ref HttpProtocolData protocolData){
			protocolData.Url = "https://www.google.com";
			return ConverterError.NoError;
		}
		
		/// <summary>
		/// Clear empties the list the caller passed in, then the ref parameter is pointed at a
		/// fresh copy of the repository's matches, so other holders of the old list see it empty;
		/// FakeServerRepository.Init must have run first, because GetMatches copies its list.
		/// </summary>
		public static ConverterError DecodeMatchListRequest(HttpProtocolData protocolData, ref List<ServerMatch> matches){
			matches.Clear();
			matches = FakeServerRepository.GetMatches();
			return ConverterError.NoError;
		}
		
		/// <summary>
		/// Leaves match unchanged.
		/// </summary>
		public static ConverterError DecodeMatchUpdateRequest(HttpProtocolData protocolData, ref ServerMatch match){
			return ConverterError.NoError;
		}
		
		public static ConverterError EncodeMatchData(ServerMatch match, ref HttpProtocolData protocolData){
			protocolData.Url = "https://www.google.com";
			return ConverterError.NoError;
		}
		
		public static ConverterError EncodeMatchParticipants(ServerMatch match, ref HttpProtocolData protocolData){
			return ConverterError.NoError;
		}
		
		public static ConverterError EncodePlayerData(ServerMatch match, ServerPlayer player, ref HttpProtocolData protocolData){
			return ConverterError.NoError;
		}
		
		public static ConverterError EncodePlayerSlot(ServerMatch match, ServerPlayer player, ref HttpProtocolData protocolData){
			protocolData.Url = "https://www.google.com";
			return ConverterError.NoError;
		}
		
		public static ConverterError EncodePlayerStatus(ServerMatch match, ServerPlayer player, ref HttpProtocolData protocolData){
			return ConverterError.NoError;
		}
		
		public static ConverterError EncodeConcludeTurnSignal(ServerMatch match, ref HttpProtocolData protocolData){
			return ConverterError.NoError;
		}
		
		public static ConverterError EncodeConcludeMatchSignal(ServerMatch match, ref HttpProtocolData protocolData){
			return ConverterError.NoError;
		}
		
	}
}
