using System.Collections.Generic;
using System.Text;
using System;
using MiniJSON;

namespace HTTPLib.OAuth2
{
	/// <summary>
	/// OAuth2 utils.
	/// </summary>
	public class OAuth2Utils
	{
		/// <summary>
		/// Starts the token request.
		/// </summary>
		/// <returns>Running request.</returns>
		/// <param name="request">Request.</param>
		/// <param name="onRequestComplete">On request complete.</param>
		/// <param name="onRequestCancel">On request cancel.</param>
		public static HttpsRequest StartTokenRequest(HttpsRequest request, System.Action<HttpsRequest> onRequestComplete, System.Action<HttpsRequest> onRequestCancel = null)
		{
			// Handlers are attached before Start so that no completion is missed.
			request.OnCompleted += onRequestComplete;

			if (request != null)
			{
				// Adding a null handler to an event does nothing, so the default onRequestCancel
				// adds no handler.
				request.OnCanceled += onRequestCancel;
			}
			
			request.Start(Oauth2Conf.oauth2_job_runner);

			return request;
		}

		/// <summary>
		/// Creates the application token request.
		/// </summary>
		/// <returns>The application token request.</returns>
		/// <param name="url">Token url.</param>
		/// <param name="clientId">Client identifier.</param>
		/// <param name="clientSecret">Client secret.</param>
		public static HttpsRequest CreateAppTokenRequest(string url, string clientId, string clientSecret)
		{
			// The client_credentials grant sends only the grant type, client id and secret.
			return CreateTokenRequest(OAuth2GrantTypes.client_credentials, url, clientId, null, null, null, clientSecret);
		}

		/// <summary>
		/// Creates the token request.
		/// </summary>
		/// <returns>The token request.</returns>
		/// <param name="url">Token url.</param>
		/// <param name="clientId">Client identifier.</param>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		/// <param name="clientSecret">Client secret.</param>
		public static HttpsRequest CreateTokenRequest(string url, string clientId, string username, string password, string clientSecret)
		{
			return CreateTokenRequest(OAuth2GrantTypes.password, url, clientId, username, password, null, clientSecret);
		}

		/// <summary>
		/// Creates the token request.
		/// </summary>
		/// <returns>The token request.</returns>
		/// <param name="url">Token url.</param>
		/// <param name="clientId">Client identifier.</param>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		public static HttpsRequest CreateTokenRequest(string url, string clientId, string username, string password)
		{
			// Overloads are picked by argument count. Three strings mean a refresh grant, four a
			// password grant without a secret, five a password grant with a secret.
			return CreateTokenRequest(OAuth2GrantTypes.password, url, clientId, username, password, null, null);
		}

		/// <summary>
		/// Creates the token request.
		/// </summary>
		/// <returns>The token request.</returns>
		/// <param name="url">Token url.</param>
		/// <param name="clientId">Client identifier.</param>
		/// <param name="refreshToken">Refresh token.</param>
		public static HttpsRequest CreateTokenRequest(string url, string clientId, string refreshToken)
		{
			// The refresh_token grant sends no client secret.
			return CreateTokenRequest(OAuth2GrantTypes.refresh_token, url, clientId, null, null, refreshToken, null);
		}

		/// <summary>
		/// Creates the token request.
		/// </summary>
		/// <returns>The token request.</returns>
		/// <param name="grantType">Grant type.</param>
		/// <param name="url">Token url.</param>
		/// <param name="clientId">Client identifier.</param>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		/// <param name="refreshToken">Refresh token.</param>
		/// <param name="clientSecret">Client secret.</param>
		private static HttpsRequest CreateTokenRequest(string grantType, string url, string clientId, string username, string password, string refreshToken, string clientSecret)
		{
			// grant_type and client_id are always added. Optional fields that are null or empty
			// are left out instead of being sent empty.
			HttpsRequest request = new HttpsRequest(url);
			request.RequestData.Parameters.AddParameter(OAuth2RequestFields.grant_type, grantType);
			request.RequestData.Parameters.AddParameter(OAuth2RequestFields.client_id, clientId);

			if (!string.IsNullOrEmpty(username))
			{
				request.RequestData.Parameters.AddParameter(OAuth2RequestFields.username, username);
			}

			if (!string.IsNullOrEmpty(password))
			{
				request.RequestData.Parameters.AddParameter(OAuth2RequestFields.password, password);
			}

			if (!string.IsNullOrEmpty(refreshToken))
			{
				request.RequestData.Parameters.AddParameter(OAuth2RequestFields.refresh_token, refreshToken);
			}

			if (!string.IsNullOrEmpty(clientSecret))
			{
				request.RequestData.Parameters.AddParameter(OAuth2RequestFields.client_secret, clientSecret);
			}

			return request;
		}

		/// <summary>
		/// Parses the token request.
		/// </summary>
		/// <returns>The token request.</returns>
		/// <param name="httpsRequest">Https request.</param>
		public static OAuth2Token ParseTokenRequest(HttpsRequest httpsRequest)
		{
			OAuth2Token token = null;

			// Returns null when there is no request, no response or a response error; the renewer
			// then keeps its current token.
			if (httpsRequest != null && httpsRequest.HasResponse && !httpsRequest.ResponseData.HasError)
			{
				UTF8Encoding utf8 = new UTF8Encoding();
				string response = utf8.GetString(httpsRequest.ResponseData.Data);
				// A body that is not a JSON object gives null here, and so a null token.
				Dictionary<string, object> jsonRequest = Json.Deserialize(response) as Dictionary<string, object>;

				if (jsonRequest != null)
				{
					string accessToken = DictionaryTool.GetValueString(jsonRequest, OAuth2ResponseFields.access_token);
					// Falls back to "0" when the field is absent. Text that is not an integer
					// makes int.Parse throw.
					int expiresIn = int.Parse(DictionaryTool.GetValueString(jsonRequest, OAuth2ResponseFields.expires_in, "0"));
					string tokenType = DictionaryTool.GetValueString(jsonRequest, OAuth2ResponseFields.token_type);
					string scope = DictionaryTool.GetValueString(jsonRequest, OAuth2ResponseFields.scope);
					string refreshToken = DictionaryTool.GetValueString(jsonRequest, OAuth2ResponseFields.refresh_token);
					string error = DictionaryTool.GetValueString(jsonRequest, OAuth2ResponseFields.error);
					string errorDescription = DictionaryTool.GetValueString(jsonRequest, OAuth2ResponseFields.error_description);

					// Built even when the body holds an error, so callers must check hasError.
					token = new OAuth2Token(accessToken, expiresIn, tokenType, scope, refreshToken, error, errorDescription);
				}
			}

			return token;
		}
	}
}
