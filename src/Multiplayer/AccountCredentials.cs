/*
 * Holds a user's name, display name and auth token, and treats the account as authorized whenever
 * the token differs from INVALID_TOKEN. ValidateAuth and InvalidateAuth guard with a processing
 * flag and run an overridable implementation. When that implementation reports back, the flag is
 * cleared and the per-call callback runs, then the public event. The default implementations only
 * switch the token to LOCAL_TOKEN or INVALID_TOKEN and report back at once. Equality and hashing
 * use the user name alone.
 */
using System;

namespace Multiplayer
{
	public class AccountCredentials
	{
		// Constants
		public const string LOCAL_TOKEN = "account-credentials-local-token";
		public const string INVALID_TOKEN = "account-credentials-invalid-token";
		
		// Protected
		protected		string			_username			= null;
		protected		string			_displayname		= null;
		protected		string			_token				= null;

		private			bool			_processing			= false;
		
		// Constructor	
		public 	AccountCredentials( AccountCredentials credentials )
						: this( credentials.UserName, credentials.DisplayName, credentials.AuthToken )
		{
		}
		
		/// <summary>
		/// Copies another credentials object's identity but takes a new token.
		/// </summary>
		public 	AccountCredentials( AccountCredentials credentials, string token )
						: this( credentials.UserName, credentials.DisplayName, token )
		{
		}		
		
		/// <summary>
		/// No token is given, so these credentials start unauthorized.
		/// </summary>
		public 	AccountCredentials( string username, string displayname )
						: this( username, displayname, INVALID_TOKEN )
		{
		}		
		
		public 	AccountCredentials( string username, string displayname, string token )
		{
			// Assign properties
			_username 				= username;
			_displayname 			= displayname;
			// Null or empty tokens are stored as INVALID_TOKEN, so Authorized is false for them.
			_token					= string.IsNullOrEmpty( token ) ? INVALID_TOKEN : token;			
		
			// A virtual call from the constructor: a subclass override runs before that subclass's
			// own constructor body.
			Init( _username, _displayname, _token );
		}
		
		// Events
		public event		Action<AccountCredentials>			OnValidateAuth;
		public event		Action<AccountCredentials>			OnInvalidateAuth;		
		
		
		// Public accessors
		public 		string			UserName
		{
			get
			{
				return _username;
			}		
		}
		
		public 		string			DisplayName
		{
			get
			{
				return _displayname;
			}			
		}
		
		public		string			AuthToken
		{
			get
			{
				return _token;
			}			
		}
		
		public		bool		 	Authorized
		{
			get
			{
				return IsAuthorized();
			}
		}
		
		public		bool		 	Processing
		{
			get
			{
				return _processing;
			}	
		}
		
		// Protected Accessors
		protected	virtual			bool		IsAuthorized( )
		{
			// Strings compare by value, so any token other than INVALID_TOKEN, LOCAL_TOKEN
			// included, counts as authorized.
			return _token != INVALID_TOKEN;
		}	
		
		// Initialization		
		protected	virtual		void		Init( string username, string displayname, string token )
		{
		}	
		
		// Validate/Retrieve auth-token functions
		Action<AccountCredentials>	OnValidateAuthCallback		= null;
		Action<AccountCredentials>	OnInvalidateAuthCallback	= null;
		
		public			void		ValidateAuth( Action<AccountCredentials> onValidateAuth )
		{
			// A call made while already authorized or while a request is in flight is dropped, and
			// its callback is never invoked.
			if( Authorized == false && Processing == false )
			{
				_processing 			= true;			
				OnValidateAuthCallback	= onValidateAuth;			
			
				// The implementation must call InternalOnValidateAuth back, or Processing stays
				// true and every later request is refused.
				ValidateAuthImplementation( InternalOnValidateAuth );
			}
		}
		
		public			void		InvalidateAuth( Action<AccountCredentials> onInvalidateAuth )
		{
			if( Authorized == true && Processing == false )
			{
				_processing 			= true;			
				OnInvalidateAuthCallback	= onInvalidateAuth;			
			
				InvalidateAuthImplementation( InternalOnInvalidateAuth );
			}
		}
		
		protected		virtual			void	ValidateAuthImplementation( Action<AccountCredentials> onValidateAuth )
		{
			// The default grants a local token synchronously, so the callbacks fire before
			// ValidateAuth returns.
			_token	 =  LOCAL_TOKEN;
			
			onValidateAuth( this );
		}					
		
		protected		virtual			void	InvalidateAuthImplementation( Action<AccountCredentials> onInvalidateAuth )
		{
			_token	 =  INVALID_TOKEN;
			
			onInvalidateAuth( this );
		}				
						
		private			void		InternalOnValidateAuth( AccountCredentials cred	 )
		{
			// The flag is cleared before the callbacks run, so a callback can start a new request.
			_processing = false;
		
			if( OnValidateAuthCallback != null )
				OnValidateAuthCallback( this );
			if( OnValidateAuth != null )
				OnValidateAuth( this );				
		}
		
		private			void		InternalOnInvalidateAuth( AccountCredentials cred	 )
		{
			_processing = false;
		
			if( OnInvalidateAuthCallback != null )
				OnInvalidateAuthCallback( this );
			if( OnInvalidateAuth != null )
				OnInvalidateAuth( this );				
		}



		// Object
		public override bool Equals (object obj)
		{
			AccountCredentials userToCompare = (AccountCredentials) obj;
			
			if( userToCompare != null)
			{
				// Equal user names make two credentials equal whatever their tokens or display
				// names, which matches GetHashCode below.
				return userToCompare.UserName 		== 	_username;
			}
			return false;
		}

		public override int GetHashCode ()
		{
			return _username.GetHashCode();
		}		
		
	    public override string ToString()
	    {
			return string.Format("[AccountCredentials: UserName={0}, DisplayName={1}, AuthToken={2}, Authorized={3}, Processing={4}]",
								this.UserName, this.DisplayName, this.AuthToken, this.Authorized, this.Processing);
	    }						
	}
}
