/*
 * Fetches the matches visible to one account. Encoding puts the credentials into the request,
 * decoding turns the reply into a list of server matches, and the receive callbacks publish that
 * list. Events are raised only when decoding reported no error, to local subscribers first and
 * then to the static ones shared by all instances.
 */
using System;
using System.Collections.Generic;
using Actions;
using HTTP;
using Time;

namespace Multiplayer
{
    public class MatchListCommand : MultiplayerCommand
    {
 	 	// Constants   
		public const  string PublicID = "MatchListCommand";
		
		// Private
		private 	AccountCredentials		requiredCredentials		= null;
		private		List<ServerMatch>		retrievedMatches		= null;

		// Events
		public static event Action<List<ServerMatch>>     OnGlobalMatchListUpdate; // globals
		public event 		Action<List<ServerMatch>>     OnMatchListUpdate; // locals
		
		// Constructors	
		public MatchListCommand(AccountCredentials credentials)
			: this( PublicID, credentials )
		{
		}
		
		/// <summary>
		/// Takes a command id, so derived commands can reuse this request and decoding under their
		/// own id.
		/// </summary>
		public MatchListCommand(string commandId, AccountCredentials credentials)
			: base( commandId )
		{		
			requiredCredentials  = credentials;
			retrievedMatches	 = new List<ServerMatch>();
		}
		
		// Overrides
		protected 	override	ConverterError		OnEncode()
		{			
			return	Multiplayer.Converters.HTTP.MatchConverter.EncodeMatchListRequest( requiredCredentials, ref transport.protocolData );
		}			
		
		protected 	override	ConverterError		OnDecode()
		{						
			// Base decoding runs first, and the match list is decoded only if it succeeded; the
			// first error found is what gets returned.
			ConverterError converterError = base.OnDecode();
			
		    if( converterError == ConverterError.NoError )
		    {		
			    converterError = Multiplayer.Converters.HTTP.MatchConverter.DecodeMatchListRequest(transport.protocolData, ref retrievedMatches);	    
			}
			return converterError;
		}

		protected 	override	void		OnReceiveCallbacks()
		{			
			// On a decoding error no event fires, and RetrievedMatches keeps whatever the list
			// held before.
			if( DecodingError == ConverterError.NoError )
			{
				RaiseEvent(OnMatchListUpdate, retrievedMatches);					
				RaiseEvent(OnGlobalMatchListUpdate, retrievedMatches);	
			}
		}

		public override void Dispose()
		{
			OnMatchListUpdate = null;
			
			base.Dispose();
		}
		
		// Accessors
		public AccountCredentials RequiredCredentials 
		{
			get { return requiredCredentials; }
		}
		
		public List<ServerMatch> RetrievedMatches 
		{
			get { return retrievedMatches; }
		}		

        // factory method
        public static MatchListCommand Create(AccountCredentials credentials)
        {
            return new MatchListCommand(credentials);
        }

        public static void Execute(AccountCredentials credentials)
        {
            Create(credentials).Execute();
        }           
    }
}
