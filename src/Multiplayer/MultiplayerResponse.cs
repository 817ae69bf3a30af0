/*
 * Carries the result of one request: the raw response text, the typed records parsed from it,
 * paging data and an error description. The constructors that take an error fill the other parts
 * with empty text, zero paging and no records. hasError is the single check callers need for
 * failure.
 */
using System.Collections.Generic;

namespace Multiplayer
{
	public class MultiplayerResponse<T>
	{
		private List<T> _records;
		private string _response;
		private PaginationInfo _pagination;
		private ErrorInfo _error;

		public MultiplayerResponse()
		{
			_records = new List<T>();
			Clear();
		}

		public MultiplayerResponse(MultiplayerResponse<T> response)
		{
			// The records list is shared rather than copied, so clearing or editing records here
			// also changes the source response.
			_records = response.records;
			_response = response.response;
			_error = response.error;
			_pagination = response.pagination;
		}

		public MultiplayerResponse(ErrorInfo error)
			: this(string.Empty, new PaginationInfo(0, 0, 0, 0), error, null)
		{
		}

		public MultiplayerResponse(string response, ErrorInfo error)
			: this(response, new PaginationInfo(0, 0, 0, 0), error, null)
		{
		}

		public MultiplayerResponse(string response, PaginationInfo pagination, ErrorInfo error)
			: this(response, pagination, error, null)
		{
		}

		public MultiplayerResponse(string response, PaginationInfo pagination, ErrorInfo error, List<T> records)
		{
			// The records are copied into a new list, so later changes to the caller's list do not
			// reach this response; null gives an empty list.
			_records = (records != null) ? new List<T>(records) : new List<T>();
			_response = response;
			_pagination = pagination;
			_error = error;
		}

		public string response { get { return _response; } }
		public List<T> records { get { return _records; } }
		public PaginationInfo pagination { get { return _pagination; } }
		public ErrorInfo error { get { return _error; } }
		/// <summary>
		/// A null error counts as success, as does an ErrorInfo whose type is NoError.
		/// </summary>
		public bool hasError { get { return _error != null && _error.errorType != ErrorType.NoError; } }

		public void Clear()
		{
			_records.Clear();
			_response = string.Empty;
			_pagination = new PaginationInfo(0, 0, 0, 0);
			_error = new ErrorInfo(0, string.Empty, ErrorType.NoError);
		}
	}
}
