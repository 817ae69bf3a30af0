/*
 * Wraps a credentials object as a login session. Login and Logout ask the credentials to validate
 * or invalidate their token, and the credentials' reply decides whether connect or disconnect
 * notifications go out. LoggedIn reads straight from the credentials, so it changes as soon as
 * they do. Each notification calls the per-call callback first and then the public event.
 */
using System;

namespace Multiplayer
{
	public class Account
	{
		// Protected
		protected	AccountCredentials		_credentials			= null;
		
		public 	Account( AccountCredentials credentials )
		{
			_credentials 			= credentials;
		}
		
		public event	Action<Account>			OnAccountConnect;
		public event	Action<Account>			OnAccountDisconnect;
		
		// Account credentials access	
		protected		virtual		void	OnLoginRequest( Action<Account> onConnect )
		{
			NotifyAction( onConnect, this );
			NotifyAction( OnAccountConnect, this );
		}
		
		protected		virtual		void	OnLogoutRequest( Action<Account> onDisconnect )
		{
			NotifyAction( onDisconnect, this );
			NotifyAction( OnAccountDisconnect, this );
		}		
		
		// Public
		public 		void		Login( Action<Account> onConnect = null)
		{
			// Login is ignored while already authorized, and in that case the given callback is
			// not stored.
			if( LoggedIn == false )
			{
				// Kept in a field because the credentials reply through OnValidateAuth, which
				// cannot see this argument.
				OnAccountConnectCallback = onConnect;
				_credentials.ValidateAuth( OnValidateAuth );
			}
		}
		public 		void		Logout( Action<Account> onDisconnect = null )
		{
			if( LoggedIn == true )
			{
				OnAccountDisconnectCallback = onDisconnect;
				_credentials.InvalidateAuth( OnInvalidateAuth );
			}
		}
		
		
		private  Action<Account>	OnAccountConnectCallback	= null;
		private  Action<Account>	OnAccountDisconnectCallback	= null;

	    private		void	OnValidateAuth( AccountCredentials credentials		)
		{
		    // Connect notifications go out only if validation actually left the credentials
		    // authorized.
		    if( credentials.Authorized )
		    {
		        OnLoginRequest( OnAccountConnectCallback );		        
		    }
		}
		
		private		void	OnInvalidateAuth( AccountCredentials credentials	)
		{
		    // Disconnect notifications go out only once the token is no longer valid.
		    if( credentials.Authorized == false )
		    {
		        OnLogoutRequest( OnAccountDisconnectCallback );		        
		    }
		}		
		
		
		public 		bool		LoggedIn
		{
			get
			{
				return _credentials.Authorized;
			}		
		}
		public 		AccountCredentials	Credentials
		{
			get
			{
				return _credentials;
			}		
		}
		
		protected			void			NotifyOnAccountConnect()
		{
			NotifyAction( OnAccountConnect,  this );
		}

		protected			void			NotifyOnAccountDisconnect()
		{
			NotifyAction( OnAccountDisconnect,  this );
		}	
		
		protected			void			NotifyAction( Action<Account> action, Account account )
		{
			if( action != null )
				action( account );				
		}
		
		public override string ToString()
		{
			return string.Format("[Account: LoggedIn={0}, Credentials={1}]", LoggedIn, Credentials );
		}						
	}
}
