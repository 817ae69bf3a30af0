/*
 * Requests an account's player characters. Encoding sets the request target and then defers to the
 * base, and decoding turns the reply into a list of characters once base decoding has succeeded.
 * The callbacks then publish that list to local subscribers and then to global ones.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer
{
	
	// PlayersList Command
	public class PlayersListCommand : MultiplayerCommand
	{
	 	// constants   
		public const  string PublicID = "PlayersListCommand";
				
		// protected fields
		protected	List<MultiplayerCharacter>			_retrievedPlayers	= null;		
		
		// Events
		public static event Action<List<MultiplayerCharacter>>	OnGlobalPlayersListUpdate; // globals
		public event 		Action<List<MultiplayerCharacter>>	OnPlayersListUpdate; // locals
		
		// Constructors	
		public PlayersListCommand( AccountCredentials credentials )
			: base( PublicID )
		{		
			_retrievedPlayers	= new List<MultiplayerCharacter>();
		}
		
		
		// Overrides
		protected 	override	ConverterError		OnEncode()
		{		
			// The target is set on the protocol data before base.OnEncode runs.
			transport.protocolData.Url = "https://www.google.com";
				
			return base.OnEncode();			
		}			
		
		protected 	override	ConverterError		OnDecode()
		{		
			ConverterError converterError = base.OnDecode();
			// If base decoding fails, the player decode is skipped and the base error is returned
			// unchanged.
			if( converterError == ConverterError.NoError )
			{
				converterError = Converters.HTTP.PlayerConverter.Decode( transport.protocolData, ref _retrievedPlayers);

			}
			return converterError;
		}
		
		
		protected 	override	void		OnReceiveCallbacks()
		{			
			// No player events fire when decoding failed.
			if( DecodingError == ConverterError.NoError )
			{
				RaiseEvent(OnPlayersListUpdate, _retrievedPlayers);
				RaiseEvent(OnGlobalPlayersListUpdate, _retrievedPlayers);
            }
			// Base callbacks run on every reply, after this command's own events.
			base.OnReceiveCallbacks();
		}


        // factory method
        public static PlayersListCommand Create(AccountCredentials credentials)
        {
            return new PlayersListCommand(credentials);
        }

        public static void Execute(AccountCredentials credentials)
        {
            Create(credentials).Execute();
        }
	}
}
