/*
 * Fills a friends list for the Facebook side without reading the protocol data.
 */
using Multiplayer;
using Multiplayer.Converters.Fb;
using System.Collections.Generic;

namespace Multiplayer.Converters.Fb {
	public static class FriendsConverter {
		
		/// <summary>
		/// Appends three fixed entries without clearing, so friends must be non-null and earlier
		/// contents stay.
		/// </summary>
		public static ConverterError Decode(FbProtocolData protocolData, ref List<AccountCredentials> friends){
			friends.Add(new AccountCredentials("sample_friend_one", "sample_friend_one"));
			friends.Add(new AccountCredentials("sample_friend_two", "sample_friend_two"));
			friends.Add(new AccountCredentials("sample_friend_three", "sample_friend_three"));
			
			return ConverterError.NoError;
		}
	}
	
}
