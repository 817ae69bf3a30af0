namespace HTTPLib.OAuth2
{
	/// <summary>
	/// Holds OAuth2 token data.
	/// </summary>
	public class OAuth2Token
	{
		/// <summary>
		/// Fields are set only in the constructors, so a token never changes after it is built.
		/// </summary>
		private string _accessToken = null;
		
		private string _tokenType = null;

		private string _scope = null;

		private string _refreshToken = null;

		/// <summary>
		/// Lifetime in seconds. It is 0 when the response omits expires_in, which makes the token
		/// count as expired at once.
		/// </summary>
		private int _expiresIn = 0;

		private string _error = null;
		
		private string _errorDescription = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="HTTPLib.OAuth2.OAuth2Token"/> class.
		/// </summary>
		/// <param name="other">Other.</param>
		public OAuth2Token(OAuth2Token other)
		{
			// Copy constructor; other must not be null. The string fields are shared references,
			// and strings are immutable.
			_accessToken = other.accessToken;
			_expiresIn = other.expiresIn;
			_tokenType = other.tokenType;
			_scope = other.scope;
			_refreshToken = other.refreshToken;
			_error = other.error;
			_errorDescription = other.errorDescription;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HTTPLib.OAuth2.OAuth2Token"/> class.
		/// </summary>
		/// <param name="accessToken">Access token.</param>
		/// <param name="expiresIn">The token expiration time.</param>
		/// <param name="tokenType">Token type.</param>
		/// <param name="scope">Scope.</param>
		/// <param name="refreshToken">Refresh token.</param>
		/// <param name="error">Error.</param>
		/// <param name="errorDescription">Error description.</param>
		public OAuth2Token(string accessToken, int expiresIn, string tokenType, string scope, string refreshToken, string error = null, string errorDescription = null)
		{
			_accessToken = accessToken;
			_expiresIn = expiresIn;
			_tokenType = tokenType;
			_scope = scope;
			_refreshToken = refreshToken;
			_error = error;
			_errorDescription = errorDescription;
		}

		/// <summary>
		/// Gets the access token.
		/// </summary>
		/// <value>The token.</value>
		public string accessToken
		{
			get
			{
				return _accessToken;
			}
		}

		/// <summary>
		/// Gets the type of the token.
		/// </summary>
		/// <value>The type of the token.</value>
		public string tokenType
		{
			get
			{
				return _tokenType;
			}
		}

		/// <summary>
		/// Gets the scope.
		/// </summary>
		/// <value>The scope.</value>
		public string scope
		{
			get
			{
				return _scope;
			}
		}

		/// <summary>
		/// Gets the refresh token.
		/// </summary>
		/// <value>The refresh token.</value>
		public string refreshToken
		{
			get
			{
				return _refreshToken;
			}
		}

		/// <summary>
		/// Gets the token expiration time.
		/// </summary>
		/// <value>The token expiration time.</value>
		public int expiresIn
		{
			get
			{
				return _expiresIn;
			}
		}

		/// <summary>
		/// Gets the error.
		/// </summary>
		/// <value>The error.</value>
		public string error
		{
			get
			{
				return _error;
			}
		}

		/// <summary>
		/// Gets the error description.
		/// </summary>
		/// <value>The error description.</value>
		public string errorDescription
		{
			get
			{
				return _errorDescription;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="HTTPLib.OAuth2.OAuth2Token"/> has error.
		/// </summary>
		/// <value><c>true</c> if has error; otherwise, <c>false</c>.</value>
		public bool hasError
		{
			get
			{
				// An empty error string counts as no error. A parsed token can carry an access
				// token and an error at the same time.
				return !string.IsNullOrEmpty(_error);
			}
		}

		/// <summary>
		/// Convert this instance to string.
		/// </summary>
		public override string ToString()
		{
			// Lists every field, including both token strings.
			return string.Format("[OAuth2Token: accessToken={0}, tokenType={1}, scope={2}, refreshToken={3}, expiresIn={4}, error={5}, errorDescription={6}, hasError={7}]", accessToken, tokenType, scope, refreshToken, expiresIn, error, errorDescription, hasError);
		}
	}
}
