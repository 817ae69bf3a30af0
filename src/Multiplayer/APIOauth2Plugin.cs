using System;
using System.Collections.Generic;
using UnityEngine;
using HTTPLib;
using HTTPLib.OAuth2;

namespace Multiplayer
{
	/// <summary>
	/// Gets the OAuth2 token of the API through a password grant, once, before the first /auth.
	/// The token is kept in the APICommand args (APIArgs.oauth_token, with
	/// APIFlags.enable_oauth set); nothing in the API commands reads it.
	/// </summary>
	public class APIOauth2Plugin
	{
		private static APIOauth2Plugin instance;

		private bool _initialized;
		private HttpsRequest _request;
		private List<Action> _pendingDone;

		private APIOauth2Plugin()
		{
			_initialized = false;
			_pendingDone = new List<Action>();
		}

		public static APIOauth2Plugin Instance
		{
			get
			{
				if (instance == null)
					instance = new APIOauth2Plugin();
				return instance;
			}
		}

		/// <summary>
		/// True once a token has been granted. A failed grant leaves it false, so the next Init
		/// asks again.
		/// </summary>
		public bool initialized
		{
			get { return _initialized; }
		}

		/// <summary>
		/// done is called when the grant ends, whether it succeeded or not. An Init made while a
		/// grant is running waits for that grant instead of starting another.
		/// </summary>
		public void Init(string tokenUrl, string clientId, string username, string password, Action done)
		{
			_pendingDone.Add(done);
			if (_request != null)
				return;

			_request = OAuth2Utils.CreateTokenRequest(tokenUrl, clientId, username, password);
			OAuth2Utils.StartTokenRequest(_request, HandleOnTokenRequestComplete, HandleOnTokenRequestCancel);
		}

		private void HandleOnTokenRequestComplete(HttpsRequest request)
		{
			var token = OAuth2Utils.ParseTokenRequest(request);
			if (token != null && !token.hasError && !string.IsNullOrEmpty(token.accessToken))
			{
				_initialized = true;
				APICommand.SetAPIArg(APICommand.APIArgs.oauth_token, token.accessToken);
				APICommand.SetAPIFlag(APICommand.APIFlags.enable_oauth);
			}
			else
			{
				Debug.Log("APIOauth2Plugin: token grant failed " + (token != null ? token.ToString() : (request.HasResponse ? request.ResponseData.Error : "no response")));
			}
			Done();
		}

		private void HandleOnTokenRequestCancel(HttpsRequest request)
		{
			Debug.Log("APIOauth2Plugin: token grant canceled");
			Done();
		}

		/// <summary>
		/// The waiting callbacks are taken out first, so one of them may call Init again.
		/// </summary>
		private void Done()
		{
			_request = null;
			var pending = _pendingDone;
			_pendingDone = new List<Action>();
			for (int i = 0; i < pending.Count; i++)
			{
				if (pending[i] != null)
					pending[i]();
			}
		}
	}
}
