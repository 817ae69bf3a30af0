using System;
using System.Collections;

namespace HTTPLib.OAuth2
{
	/// <summary>
	/// OAuth2 token renewer.
	/// </summary>
	public class OAuth2TokenRenewer
	{
		/// <summary>
		/// _token stays null until the first parsed response arrives. _tokenCreationTime holds
		/// Time.time at receipt, so expiry follows scaled game time.
		/// </summary>
		private OAuth2Token _token;
		private float _tokenCreationTime;
		private string _url;
		private string _clientId;
		private string _username;
		private string _password;
		private string _clientSecret;
		private float _renewalInterval;
		private float _checkInterval;
		private bool _autoRenewAtExpire;
		private bool _enableRefreshTokenGrant;
		/// <summary>
		/// Only one request is tracked at a time; starting another cancels the current one first.
		/// </summary>
		private HttpsRequest _runningRequest;
		private CJM.CoroutineJob _checkExpireJob;		
		private CJM.CoroutineJob _renewJob;

		/// <summary>
		/// Occurs when event on token renewed.
		/// </summary>
		public event Action<OAuth2TokenRenewer> OnTokenRenewed;

		/// <summary>
		/// Occurs when event on token expired.
		/// </summary>
		public event Action<OAuth2TokenRenewer> OnTokenExpired;

		/// <summary>
		/// Initializes a new instance of the <see cref="HTTPLib.OAuth2.OAuth2TokenRenewer"/> class.
		/// </summary>
		/// <param name="url">Oauth2 token url.</param>
		/// <param name="clientId">Client identifier.</param>
		/// <param name="checkInterval">Token expire check interval.</param>
		/// <param name="renewalInterval">Token renewal interval.</param>
		/// <param name="autoRenewAtExpire">Auto token renewal on expiration.</param>
		/// <param name="enableRefreshTokenGrant">If should use refresh_token grant type.</param>
		public OAuth2TokenRenewer(string url, string clientId, float checkInterval = Oauth2Conf.token_check_interval, float renewalInterval = Oauth2Conf.token_refresh_interval, bool autoRenewAtExpire = true, bool enableRefreshTokenGrant = true)
		{
			_url = url;
			_clientId = clientId;
			_renewalInterval = renewalInterval;
			_checkInterval = checkInterval;
			_autoRenewAtExpire = autoRenewAtExpire;
			_enableRefreshTokenGrant = enableRefreshTokenGrant;
		}

		/// <summary>
		/// Gets the token.
		/// </summary>
		/// <value>The token.</value>
		public OAuth2Token token
		{
			get
			{
				return _token;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="HTTPLib.OAuth2.OAuth2TokenRenewer"/> is running.
		/// </summary>
		/// <value><c>true</c> if running; otherwise, <c>false</c>.</value>
		public bool running
		{
			get
			{
				// True from Start until Stop. A paused renewer still counts as running.
				return _checkExpireJob != null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="HTTPLib.OAuth2.OAuth2TokenRenewer"/> autoRenewal is active.
		/// </summary>
		/// <value><c>true</c> if autoRenewal is active; otherwise, <c>false</c>.</value>
		public bool autoRenewalActive
		{
			get
			{
				// Also depends on the job's own Running flag, so this can be false while running
				// is true.
				return _checkExpireJob != null && _checkExpireJob.Running;
			}
		}

		/// <summary>
		/// Gets a value indicating whether is using refresh token grant.
		/// </summary>
		/// <value><c>true</c> if enable refresh token; otherwise, <c>false</c>.</value>
		public bool refreshTokenGrantEnabled
		{
			get
			{
				return _enableRefreshTokenGrant;
			}
		}

		/// <summary>
		/// Start it with specified client secret.
		/// </summary>
		/// <param name="clientSecret">Client secret.</param>
		public void Start(string clientSecret)
		{
			Start(null, null, clientSecret);
		}

		/// <summary>
		/// Start it with specified username, password and client secret.
		/// </summary>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		/// <param name="clientSecret">Client secret.</param>
		public void Start(string username, string password, string clientSecret = null)
		{
			// A second Start while running is ignored, credentials included. Use SetCredentials or
			// RenewNow to change them.
			if (!running)
			{
				// Start check expire job.
				_checkExpireJob = new CJM.CoroutineJob(CoTokenExpireCheck());
				// The job is assigned before it starts because both loops test running, which
				// reads _checkExpireJob.
				_checkExpireJob.Start(Oauth2Conf.oauth2_job_runner, false);

				// Start renew job.
				_renewJob = new CJM.CoroutineJob(CoTokenRenew());
				_renewJob.Start(Oauth2Conf.oauth2_job_runner, false);

				// Renew token now.
				RenewNow(username, password, clientSecret);
			}
		}

		/// <summary>
		/// Stop this OAuth2TokenRenewer.
		/// </summary>
		public void Stop()
		{
			// Does nothing when not running. The current token is kept, so token still returns it
			// after Stop.
			if (running)
			{
				// Destroy coroutines.
				_checkExpireJob.Kill();
				_renewJob.Kill();

				if (_runningRequest != null)
				{
					_runningRequest.Cancel();
				}

				// Clear null jobs.
				_checkExpireJob = null;
				_renewJob = null;
				_runningRequest = null;
			}
		}

		/// <summary>
		/// Pause token updates.
		/// </summary>
		public void Pause()
		{
			// A cancelled request is not retried. The next renewal comes from the timers after
			// Unpause, or from RenewNow.
			if (running)
			{
				// Pause coroutines.
				_checkExpireJob.Pause();
				_renewJob.Pause();

				if (_runningRequest != null)
				{
					_runningRequest.Cancel();
				}
			}
		}

		/// <summary>
		/// Unpause token updates.
		/// </summary>
		public void Unpause()
		{
			if (running)
			{
				// Unpause coroutines.
				_checkExpireJob.Unpause();
				_renewJob.Unpause();
			}
		}

		/// <summary>
		/// Changes the client secret.
		/// </summary>
		/// <param name="clientSecret">Client secret.</param>
		public void SetCredentials(string clientSecret)
		{
			SetCredentials(null, null, clientSecret);
		}

		/// <summary>
		/// Changes the username and password.
		/// </summary>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		/// <param name="clientSecret">Client secret.</param>
		public void SetCredentials(string username, string password, string clientSecret = null)
		{
			// Takes effect at the next renewal. A null username and password together with a
			// secret select the client_credentials grant.
			_username = username;
			_password = password;
			_clientSecret = clientSecret;
		}

		/// <summary>
		/// Renews the token now with specified client secret.
		/// </summary>
		/// <param name="clientSecret">Client secret.</param>
		public void RenewNow(string clientSecret)
		{
			RenewNow(null, null, clientSecret);
		}

		/// <summary>
		/// Renews the token now with specified username and password.
		/// </summary>
		/// <param name="username">Username.</param>
		/// <param name="password">Password.</param>
		/// <param name="clientSecret">Client secret.</param>
		public void RenewNow(string username, string password, string clientSecret = null)
		{
			// Credentials are stored first so the timed renewals reuse them.
			SetCredentials(username, password, clientSecret);

			// A missing or expired token needs a full grant; a live token can go through the
			// refresh path.
			if (IsTokenExpired(_token, _tokenCreationTime))
			{
				RequestNewToken();
			}
			else
			{
				RequestRefreshedToken();
			}
		}

		private void RequestRefreshedToken()
		{
			if (_runningRequest != null)
			{
				_runningRequest.Cancel();
			}

			// Only null counts here; empty username and password strings fall through to the other
			// grants.
			if (_username == null && _password == null && _clientSecret != null)
			{
				// Request app credential token.
				_runningRequest = OAuth2Utils.StartTokenRequest(OAuth2Utils.CreateAppTokenRequest(_url, _clientId, _clientSecret), OnRequestCompleted);
			}
			else if (_enableRefreshTokenGrant)
			{
				// _token is not null here, because IsTokenExpired treats null as expired. If the
				// server sent no refresh token, the parameter is left out.
				_runningRequest = OAuth2Utils.StartTokenRequest(OAuth2Utils.CreateTokenRequest(_url, _clientId, _token.refreshToken), OnRequestCompleted);
			}
			else
			{
				// With refresh grants disabled, a live token is replaced through a new password
				// grant.
				_runningRequest = OAuth2Utils.StartTokenRequest(OAuth2Utils.CreateTokenRequest(_url, _clientId, _username, _password, _clientSecret), OnRequestCompleted);
			}
		}
		
		private void RequestNewToken()
		{
			if (_runningRequest != null)
			{
				_runningRequest.Cancel();
			}

			if (_username == null && _password == null && _clientSecret != null)
			{
				// Request app credential token.
				_runningRequest = OAuth2Utils.StartTokenRequest(OAuth2Utils.CreateAppTokenRequest(_url, _clientId, _clientSecret), OnRequestCompleted);
			}
			else
			{
				// Request new password credential token.
				_runningRequest = OAuth2Utils.StartTokenRequest(OAuth2Utils.CreateTokenRequest(_url, _clientId, _username, _password, _clientSecret), OnRequestCompleted);
			}
		}

		private void OnRequestCompleted(HttpsRequest request)
		{
			OAuth2Token token = OAuth2Utils.ParseTokenRequest(request);
			// A failed or unparseable response gives null and leaves the old token and time
			// untouched. A response that carries an error still replaces the token.
			SetToken(token);
		}

		private void SetToken(OAuth2Token token)
		{
			if (token != null)
			{
				_token = token;
				// The lifetime counts from when the response is handled.
				_tokenCreationTime = UnityEngine.Time.time;
				RaiseOnTokenRenewed();
			}
		}

		/// <summary>
		/// Determines if a token is expired given its creation time.
		/// </summary>
		/// <param name="token">Token.</param>
		/// <param name="tokenCreationTime">Token creation time.</param>
		public static bool IsTokenExpired(OAuth2Token token, float tokenCreationTime)
		{
			// Example: a token received at 100 s with expiresIn 3600 is expired from Time.time
			// 3700 on. An expiresIn of 0 counts as expired at once.
			return token == null || UnityEngine.Time.time - tokenCreationTime >= token.expiresIn;
		}

		private void RaiseOnTokenRenewed()
		{
			if (OnTokenRenewed != null)
			{
				OnTokenRenewed(this);
			}
		}

		private void RaiseOnTokenExpired()
		{
			if (OnTokenExpired != null)
			{
				OnTokenExpired(this);
			}
		}

		private IEnumerator CoTokenExpireCheck()
		{
			// Both loops stop on their own once Stop clears _checkExpireJob.
			while(running)
			{
				// Expiry is noticed up to one check interval late, which is 300 s with the
				// defaults.
				yield return new UnityEngine.WaitForSeconds(_checkInterval);

				if (IsTokenExpired(_token, _tokenCreationTime))
				{
					// Fires on every check for as long as the token stays expired, not just once.
					RaiseOnTokenExpired();

					if (_autoRenewAtExpire)
					{
						RenewNow(_username, _password, _clientSecret);
					}
				}
			}
		}

		private IEnumerator CoTokenRenew()
		{
			while(running)
			{
				// Renews on this interval whether or not the token has expired, in addition to
				// expiry-driven renewals; 1800 s with the defaults.
				yield return new UnityEngine.WaitForSeconds(_renewalInterval);
				RenewNow(_username, _password, _clientSecret);
			}
		}
	}
}
