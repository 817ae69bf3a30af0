namespace Multiplayer
{
	/// <summary>
	/// Base of the caches and the session: holds the SessionAuth and lets the derived class pick
	/// its policies for each auth state, at construction and again whenever the auth changes.
	/// </summary>
	public abstract class SessionAuthHolder
	{
		private SessionAuth _auth;

		public SessionAuthHolder(SessionAuth auth)
		{
			SetAuth(auth);
		}

		protected SessionAuth auth
		{
			get { return _auth; }
		}

		/// <summary>
		/// A null auth counts as anonymous. The policies are configured again at once.
		/// </summary>
		public void SetAuth(SessionAuth auth)
		{
			_auth = (auth != null) ? auth : new SessionAuth();

			if (_auth.valid)
				ConfigureAuthorizedAuth();
			else if (_auth.anonymous)
				ConfigureAnonymousAuth();
			else
				ConfigureUnauthorizedAuth();
		}

		/// <summary>
		/// By default an anonymous auth gets the unauthorized policies, so a holder that does not
		/// override this one is still configured.
		/// </summary>
		protected virtual void ConfigureAnonymousAuth()
		{
			ConfigureUnauthorizedAuth();
		}

		protected virtual void ConfigureUnauthorizedAuth()
		{
		}

		protected virtual void ConfigureAuthorizedAuth()
		{
		}
	}
}
