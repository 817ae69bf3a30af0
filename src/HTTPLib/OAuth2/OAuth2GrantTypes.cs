namespace HTTPLib.OAuth2
{
    /// <summary>
    /// OAuth2 grant types constants.
    /// </summary>
    public class OAuth2GrantTypes
    {
        /// <summary>
        /// Client credentials grant type.
        /// </summary>
        public const string client_credentials = "client_credentials";

        /// <summary>
        /// Password grant type.
        /// </summary>
        public const string password = "password";

        /// <summary>
        /// Refresh token grant type.
        /// </summary>
        public const string refresh_token = "refresh_token";
    }
}
