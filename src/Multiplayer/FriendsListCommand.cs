/*
 * Requests the friends list over the Facebook transport, decodes the reply into a list of
 * credentials and hands that list to the local event and then to the global one.
 */
using System;
using System.Collections.Generic;

using Fb=Multiplayer.Converters.Fb;

namespace Multiplayer
{
	
	// FriendsList Command
	public class FriendsListCommand : FacebookCommand
	{
	 	// constants   
		public const  string PublicID = "FriendListCommand";
				
		// protected fields
		protected	List<AccountCredentials>			_retrievedFriends	= null;		
		
		// Events
		public static event Action<List<AccountCredentials>>	OnGlobalFriendsListUpdate; // globals
		public event 		Action<List<AccountCredentials>>	OnFriendsListUpdate; // locals
		
		// Constructors	
		public FriendsListCommand(AccountCredentials credentials)
			: base( PublicID )
		{		
			_retrievedFriends	= new List<AccountCredentials>();
		}
		
		
		// Overrides
		protected 	override	void	InternalSend()
		{			
			base.InternalSend();			
		}			
		
		protected 	override	void	InternalReceive()
		{
			base.InternalReceive();
				
			// The list is passed by ref, so the decoder may replace it; both events then receive
			// the list as it stands after decoding.
			Fb.FriendsConverter.Decode( transport.protocolData, ref _retrievedFriends );

			RaiseEvent(OnFriendsListUpdate, _retrievedFriends);
			RaiseEvent(OnGlobalFriendsListUpdate, _retrievedFriends);
		}


        // factory method
        public static FriendsListCommand Create(AccountCredentials credentials)
        {
            return new FriendsListCommand(credentials);
        }

        public static void Execute(AccountCredentials credentials)
        {
            // The instance is not returned, so only the global event can observe a command started
            // this way.
            Create(credentials).Execute();
        }
	}
}
