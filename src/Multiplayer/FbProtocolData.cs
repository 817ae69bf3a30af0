/*
 * Holds the data for the Fb protocol type: a request that carries a query string and a response
 * that carries content text. Both start empty, and the transport builds one of these for each
 * exchange.
 */
namespace Multiplayer {
	public class FbProtocolData : ProtocolData {
		private FbRequestData requestData;
		private FbResponseData responseData;

		public FbProtocolData() : base(ProtocolDataType.Fb) {
			requestData = new FbRequestData();
			responseData = new FbResponseData();
		}

		/// <summary>
		/// The whole response object is replaced, not changed in place, so a response read through
		/// ResponseData before this call still holds the old content.
		/// </summary>
		public void SetResponseData(string content) {
			responseData = new FbResponseData(content);
		}

		public FbRequestData RequestData {
			get {
				return requestData;
			}
		}

		public FbResponseData ResponseData {
			get {
				return responseData;
			}
		}

		public class FbRequestData {
			private string _query;

			public FbRequestData() {
				SetQuery(string.Empty);
			}

			public void SetQuery(string query) {
				_query = query;
			}

			public string Query {
				get {
					return _query;
				}
			}
		}

		public class FbResponseData {
			private string _content;

			public FbResponseData() : this(string.Empty) { }

			public FbResponseData(string content) {
				_content = content;
			}

			public string Content {
				get {
					return _content;
				}
			}
		}
	}
}
