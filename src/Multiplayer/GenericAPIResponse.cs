namespace Multiplayer
{
	/// <summary>
	/// Stands for one reply of the generic API (its text and error details), with no records.
	/// </summary>
	public class GenericAPIResponse
	{
		/// <summary>
		/// Empty text and a NoError error.
		/// </summary>
		public GenericAPIResponse()
			: this(string.Empty, new ErrorInfo(0, string.Empty, ErrorType.NoError))
		{
		}

		public GenericAPIResponse(string response, ErrorInfo error)
		{
		}
	}
}
