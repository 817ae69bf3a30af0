namespace HTTPLib.OAuth2
{
    /// <summary>
    /// OAuth2 endpoint response constants.
    /// </summary>
    public class OAuth2ResponseFields
    {
        /// <summary>
        /// Token string.
        /// </summary>
        public const string access_token = "access_token";

        /// <summary>
        /// Expiration time for the token in seconds.
        /// </summary>
        public const string expires_in = "expires_in";

        /// <summary>
        /// Token type (Bearer, Mac, etc.)
        /// </summary>
        public const string token_type = "token_type";

        /// <summary>
        /// Access scope.
        /// </summary>
        public const string scope = "scope";

        /// <summary>
        /// Refresh token.
        /// </summary>
        public const string refresh_token = "refresh_token";

        /// <summary>
        /// Access error.
        /// </summary>
        public const string error = "error";

        /// <summary>
        /// Access error description.
        /// </summary>
        public const string error_description = "error_description";
    }
}
