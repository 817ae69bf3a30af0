/*
 * Credentials for a Facebook account that start with fixed default user and display names; the
 * overridden init and auth hooks only forward to AccountCredentials, so behaviour is unchanged
 * from the base class.
 */
using System;

namespace Multiplayer {
	
	public class FacebookAccountCredentials : AccountCredentials {
		
		private const string DEFAULT_USERNAME = "default-username";
		private const string DEFAULT_DISPLAYNAME = "default-displayname";
		
		public FacebookAccountCredentials() : base(DEFAULT_USERNAME, DEFAULT_DISPLAYNAME){}
		protected override void Init(string username, string displayname, string token){
			base.Init(username, displayname, token);
		}
		
		protected override void ValidateAuthImplementation(Action<AccountCredentials> onValidateAuth){
			base.ValidateAuthImplementation(onValidateAuth);
		}
		
		protected override void InvalidateAuthImplementation(Action<AccountCredentials> onInvalidateAuth){
			base.InvalidateAuthImplementation(onInvalidateAuth);
		}
	}
	
}
