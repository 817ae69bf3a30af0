/*
 * Converts leaderboards to and from HTTP data: ToHttp writes nothing into protocolData, and
 * FromHttp empties the given list, so callers receive zero leaderboards.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTP {
	public static class LeaderboardConverter {
		
		public static ConverterError ToHttp(List<ServerLeaderboard> leaderboards, ref HttpProtocolData protocolData){
			 return ConverterError.NoError;
		}
		
		public static ConverterError FromHttp(HttpProtocolData protocolData, ref List<ServerLeaderboard> leaderboards){
			 leaderboards.Clear();
			 return ConverterError.NoError;
		}

	}
	
}
