namespace HTTPLib.OAuth2
{
    /// <summary>
    /// OAuth2 token request fields.
    /// </summary>
    public class OAuth2RequestFields
    {
        /// <summary>
        /// Grant type request value.
        /// </summary>
        public const string grant_type = "grant_type";

        /// <summary>
        /// Authentication client identifier value.
        /// </summary>
        public const string client_id = "client_id";

        /// <summary>
        /// Authentication client secret value.
        /// </summary>
        public const string client_secret = "client_secret";

        /// <summary>
        /// Password grant type username value.
        /// </summary>
        public const string username = "username";

        /// <summary>
        /// Password grant type password value.
        /// </summary>
        public const string password = "password";

        /// <summary>
        /// Refresh token value.
        /// </summary>
        public const string refresh_token = "refresh_token";
    }
}
