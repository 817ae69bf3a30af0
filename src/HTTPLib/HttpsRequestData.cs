/*
 * Holds what a request needs before it is sent: the URL, retry count, wait between retries,
 * timeout, a raw body, and the header, parameter and binary-file collections. The constructor sets
 * the three numeric defaults and creates each collection, so those getters never return null and
 * callers fill them in place. Text is a UTF-8 view over the same bytes as Raw.
 */
using UnityEngine;
using System.Text;

namespace HTTPLib
{
	public class HttpsRequestData
	{
        public const int DEFAULT_RETRY = 1;
        public const float DEFAULT_RETRY_WAITTIME = 1.0f;
        public const float DEFAULT_TIMEOUT = 5.0f;

        private int retry;
        private float retryWaitTime;
        private float timeout;
		private string url;
		private byte[] raw;

		private FormHeaders headers;
		private FormParameters parameters;
		private FormBinaryData binary;
        private UTF8Encoding utf8;
		
		public HttpsRequestData()
		{
            retry = DEFAULT_RETRY;
            retryWaitTime = DEFAULT_RETRY_WAITTIME;
            timeout = DEFAULT_TIMEOUT;
			headers = new FormHeaders();
			parameters = new FormParameters();
			binary = new FormBinaryData();
            utf8 = new UTF8Encoding();
		}

        public int Retry
        {
            get
            {
                return retry;
            }

            set
            {
                // Negative values are clamped to zero, so -3 becomes 0; RetryWaitTime and Timeout
                // clamp the same way.
                retry = Mathf.Max(0, value);
            }
        }

        public float RetryWaitTime
        {
            get
            {
                return retryWaitTime;
            }

            set
            {
                retryWaitTime = Mathf.Max(0, value);
            }
        }

        public float Timeout
        {
            get
            {
                return timeout;
            }

            set
            {
                timeout = Mathf.Max(0, value);
            }
        }

		public string Url
		{
			get
			{
				return url;
			}

			set
			{
				url = value;
			}
		}

		public byte[] Raw
		{
			get
			{
				return raw;
			}
			
			set
			{
				raw = value;
			}
		}

		public string Text
		{
			get
			{
				// Decodes raw, which stays null until Raw or Text is assigned.
				return utf8.GetString(raw);
			}
			
			set
			{
				// A null string is stored as an empty byte array rather than as null.
				raw = utf8.GetBytes(value != null ? value : string.Empty);
			}
		}

		public FormHeaders Headers
		{
			get
			{
				return headers;
			}
		}

		public FormParameters Parameters
		{
			get
			{
				return parameters;
			}
		}

		public FormBinaryData BinaryData
		{
			get
			{
				return binary;
			}
		}
	}
}
