/*
 * Sends an account's credentials to the server and decodes the reply into a second credentials
 * reference. On receipt it raises, in order, the command-complete event, the per-command account
 * event and the static global event shared by all instances.
 */
using System;
using Actions;
using HTTP;

namespace Multiplayer
{
    public class ConnectAccountCommand : MultiplayerCommand
    {
	 	// Constants   
		public const string PublicID = "ConnectAccountCommand";
		
		// Private
		private Account			 	_account			= null;

		private AccountCredentials 	_credentials 		= null;
		private AccountCredentials 	_authCredentials	= null;
		
		// Constructors 
		public ConnectAccountCommand( Account account )
			: base( PublicID )
		{
            _account			= account;
            
			_credentials		= account.Credentials;
			// Both fields start as the same object. DecodeAccount takes _authCredentials by ref
			// and may update or replace it, and AuthCredentials returns the result.
			_authCredentials	= account.Credentials;
		}
		
		// Events
		public event Action<ConnectAccountCommand>  OnConnectAccountCommandComplete;
		public static event Action<Account>			OnGlobalConnectAccount;
		        
        public event Action<Account> 				OnConnectAccount;
        
		// Properties
		public AccountCredentials AuthCredentials 
		{
			get { return _authCredentials; }
		}
		
		// Overrides
		protected override void InternalSend()
		{	
			// The base send runs first, and the credentials are encoded into the transport's
			// protocol data afterwards.
			base.InternalSend();
			
			Converters.HTTP.AccountConverter.EncodeCredentials( _credentials, ref transport.protocolData );					
		}				
		
		protected override void InternalReceive()
		{
			base.InternalReceive();
			
			Converters.HTTP.AccountConverter.DecodeAccount( transport.protocolData, ref _authCredentials );
			
			RaiseEvent(OnConnectAccountCommandComplete, this );
			RaiseEvent(OnConnectAccount, _account );			
			RaiseEvent(OnGlobalConnectAccount, _account );	
		}

        public override void Dispose()
        {
            OnConnectAccount = null;
            base.Dispose();
        }
		
		// Factory
		public  static  ConnectAccountCommand   Create(Account account)
		{
			return new ConnectAccountCommand( account );
		}
		
		public  static  void   					Execute(Account account)
		{
			// The created command is not returned, so callers can only observe the result through
			// OnGlobalConnectAccount.
			Create(account).Execute();
		}
    }
}
