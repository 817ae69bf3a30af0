namespace Multiplayer
{
	/// <summary>
	/// Wraps one reply of the generic API: the raw text and the error details, with no records.
	/// </summary>
	public class GenericAPIResponse
	{
		private string _response;
		private ErrorInfo _error;

		/// <summary>
		/// Empty text and a NoError error, so hasError is false.
		/// </summary>
		public GenericAPIResponse()
			: this(string.Empty, new ErrorInfo(0, string.Empty, ErrorType.NoError))
		{
		}

		public GenericAPIResponse(string response, ErrorInfo error)
		{
			_response = response;
			_error = error;
		}

		public string response { get { return _response; } }
		public ErrorInfo error { get { return _error; } }
		/// <summary>
		/// A null error counts as no error, as does ErrorType.NoError.
		/// </summary>
		public bool hasError { get { return _error != null && _error.errorType != ErrorType.NoError; } }
	}
}
