namespace HTTPLib.OAuth2
{
	/// <summary>
	/// Shared OAuth2 settings. Intervals are in seconds: renew every 1800 (30 minutes), check
	/// expiry every 300 (5 minutes).
	/// </summary>
	public class Oauth2Conf
	{
		/// <summary>
		/// Runner identifier.
		/// </summary>
		public const string coroutine_runner_id = "oauth2_token";

		/// <summary>
		/// The default refresh token interval.
		/// </summary>
		public const float token_refresh_interval = 1800;

		/// <summary>
		/// The default token check interval.
		/// </summary>
		public const float token_check_interval = 300;

		/// <summary>
		/// Content type field in HTTP request.
		/// </summary>
		public const string json_request_content_type_field = "Content-Type";

		/// <summary>
		/// Content type json value in HTTP request.
		/// </summary>
		public const string json_request_content_type_value = "application/json";
	
		/// <summary>
		/// Gets the oauth2 job runner.
		/// </summary>
		/// <value>The oauth2 job runner.</value>
		public static CJM.CoroutineJobRunner oauth2_job_runner
		{
			get
			{
				// Each read calls CreateRunner with the same id, so all token jobs and requests
				// use the runner named oauth2_token.
				return CJM.CoroutineJobManager.Instance.CreateRunner(coroutine_runner_id, true);
			}
		}
	}
}
