/*
 * Holds a plain HTTP exchange: a url, request values grouped by kind, and a response made of
 * status code, error and content. HttpRequestData keeps one list per ValueType and treats the
 * field name as a key within each list. SetResponseData swaps in a new response object, which has
 * no setters.
 */
namespace Multiplayer
{
	public class HttpProtocolData : ProtocolData
	{
		private HttpRequestData	requestData;
		private HttpResponseData responseData;
		public	string			Url;

		public HttpProtocolData()
			: base(ProtocolDataType.Http)
		{
			requestData = new HttpRequestData();
			responseData = new HttpResponseData();
		}

		public void SetResponseData(int code, string error, string content)
		{
			// Replaces the response object instead of changing it, so a HttpResponseData read
			// earlier keeps its old values.
			responseData = new HttpResponseData(code, error, content);
		}

		public HttpRequestData RequestData
		{
			get { return requestData; }
		}

		public HttpResponseData ResponseData
		{
			get { return responseData; }
		}

		public class HttpRequestData
		{
			public enum ValueType
				{
					HEADER	= 0,
					GET		= 1,
					POST	= 2,
					URL_ELEM= 3,
					BINARY  = 4,
					RAW     = 5,
                    JSON    = 6
				}

			public class Value
			{
				public string	field;
				public string	value;
				public byte[]	data;

				public Value(string field, string value)
					: this(field, value, null)
				{
				}

				public Value(string field, string value, byte[] data)
				{
					this.field = field;
					this.value = value;
					this.data = data;
				}
			}
			
			private System.Collections.Generic.List<Value>[]	values;
			
			public HttpRequestData()
			{
				// One list per enum member, indexed by the member's number. Members run 0 to 6
				// without gaps, so JSON + 1 gives seven lists, and a member added after JSON needs
				// this size to follow it.
				values = new System.Collections.Generic.List<Value>[(int) ValueType.JSON + 1];
				for(int i = 0; i < values.Length; i++)
				{
					values[i] = new System.Collections.Generic.List<Value>();
				}
			}

			/// <summary>
			/// Upserts within the list for valueType. An entry with the same field gets its value
			/// and data overwritten, and data becomes null when omitted; otherwise a new entry is
			/// appended. Insertion order is kept and each field appears at most once per kind.
			/// </summary>
			public void SetValue(ValueType valueType, string field, string value, byte[] data = null)
			{
				SetValue(ref values[(int)valueType], field, value, data);
			}

			/// <summary>
			/// Enumerates the live list, so adding a new field of the same kind during enumeration
			/// makes the enumerator throw on its next move.
			/// </summary>
			public System.Collections.Generic.List<Value>.Enumerator GetValues(ValueType valueType)
			{
				return values[(int)valueType].GetEnumerator();
			}

			private void SetValue(ref System.Collections.Generic.List<Value> args, string field, string value, byte[] data = null)
			{
				int index = -1;
				
				for(int i = 0; i < args.Count; i++)
				{
					// Ordinal, case-sensitive string equality.
					if(args[i].field == field)
					{
						index = i;
						break;
					}
				}
				
				if(index > -1)
				{
					args[index].value = value;
					args[index].data = data;
				}
				else
				{
					args.Add(new Value(field, value, data));
				}
			}
		}
		
		public class HttpResponseData
		{
			private int		code;
			private string	error;
			private string	content;
			
			public HttpResponseData()
				: this(0, string.Empty, string.Empty)
			{
			}

			public HttpResponseData(int code, string error, string content)
			{
				this.code = code;
				this.error = error;
				this.content = content;
			}

			public int Code
			{
				get { return code; }
			}

			public string Error
			{
				get { return error; }
			}

			public string Content
			{
				get { return content;}
			}
		}
	}
}
