/*
 * Decodes player data from HTTP responses without reading protocolData.
 */
using Multiplayer;
using Multiplayer.Converters.HTTP;
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTP {
	public static class PlayerConverter {
		
		/// <summary>
		/// Always reports CannotConvert and leaves player as it was.
		/// </summary>
		public static ConverterError DecodePlayer(HttpProtocolData protocolData, ref ServerPlayer player){
			return ConverterError.CannotConvert;
		}
		
		/// <summary>
		/// Appends one fixed character without clearing, so players must be non-null.
		/// </summary>
		public static ConverterError Decode(HttpProtocolData protocolData, ref List<MultiplayerCharacter> players){
			players.Add(new MultiplayerCharacter(new AccountCredentials("rahool", "cryptarch")));
			return ConverterError.NoError;
		}
		
		
	}
	
}
