/*
 * Builds and reads the HTTP form of account credentials; neither method reports an error.
 */
using Multiplayer;
using Multiplayer.Converters.HTTP;

namespace Multiplayer.Converters.HTTP {
	public static class AccountConverter {
		
		public static ConverterError EncodeCredentials(AccountCredentials credentials, ref HttpProtocolData protocolData){
			protocolData.Url = "https://www.google.com";
			return ConverterError.NoError;
		}
		
		/// <summary>
		/// Ignores protocolData and replaces credentials with a new object built from the old one
		/// and a fixed token.
		/// </summary>
		public static ConverterError DecodeAccount(HttpProtocolData protocolData, ref AccountCredentials credentials){
			string requestToken = "1234";
			credentials = new AccountCredentials(credentials, requestToken);
			return ConverterError.NoError;
		}
		
	}
}
