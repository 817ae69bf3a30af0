/*
 * Uploads a multiplayer character and, when the reply arrives, decodes the returned character list
 * and publishes it to the local event and then to the static global one. Nothing is published when
 * decoding reports an error.
 */
using System;
using System.Collections.Generic;
using Actions;
using HTTP;

namespace Multiplayer
{
    public class UploadPlayerCommand : MultiplayerCommand
    {
 	 	// Constants   
		public const string PublicID = "UploadPlayerCommand";

		// Events
		public static event Action<List<MultiplayerCharacter>>     OnGlobalUploadPlayer; // globals
		public event 		Action<List<MultiplayerCharacter>>     OnUploadPlayer; // locals
		
		// Local fields
		private		List<MultiplayerCharacter>			_retrievedPlayers	= null;		

		// Constructors
		public UploadPlayerCommand(MultiplayerCharacter player)
			: base( PublicID )
		{
		}
		
		// Overrides
		protected override void InternalReceive()
		{
			// Base receive handling runs before the player list is decoded from the transport
			// data.
			base.InternalReceive();
			
			ConverterError converterError = Multiplayer.Converters.HTTP.PlayerConverter.Decode( transport.protocolData, ref _retrievedPlayers);
			if( converterError == ConverterError.NoError)
			{
				RaiseEvent(OnUploadPlayer, _retrievedPlayers );
				RaiseEvent(OnGlobalUploadPlayer, _retrievedPlayers );
			}
		}

        public override void Dispose()
        {
            // Drops the per-instance subscribers before base disposal; the static global event
            // keeps its subscribers.
            OnUploadPlayer = null;
            base.Dispose();
        }
			
		// Factory
		public  static  UploadPlayerCommand   Create( MultiplayerCharacter player )
		{
			return new UploadPlayerCommand( player );
		}
		
		public  static  void   Execute( MultiplayerCharacter player )
		{
			Create( player ).Execute();
		}
	
	}
}
