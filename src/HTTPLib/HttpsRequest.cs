using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace HTTPLib
{
	/// <summary>
	/// The reply of an HttpsRequest: the body, and the error text when the request failed.
	/// </summary>
	public class HttpsResponseData
	{
		private byte[] data;
		private string error;

		public HttpsResponseData(byte[] data, string error)
		{
			this.data = data != null ? data : new byte[0];
			this.error = error;
		}

		public bool HasError
		{
			get { return !string.IsNullOrEmpty(error); }
		}

		public string Error
		{
			get { return error; }
		}

		public byte[] Data
		{
			get { return data; }
		}
	}

	/// <summary>
	/// An HTTP request run as a coroutine job over WWW. Raw bytes are POSTed with the headers, form
	/// parameters and binary data are POSTed as a form, otherwise it is a GET. A failed attempt is
	/// retried RequestData.Retry times, RetryWaitTime seconds apart; a Timeout of 0 waits forever.
	/// </summary>
	public class HttpsRequest
	{
		private HttpsRequestData requestData;
		private HttpsResponseData responseData;
		private CJM.CoroutineJob job;
		private WWW www;

		public event Action<HttpsRequest> OnCompleted;
		public event Action<HttpsRequest> OnCanceled;

		public HttpsRequest(string url)
		{
			requestData = new HttpsRequestData();
			requestData.Url = url;
		}

		public HttpsRequestData RequestData
		{
			get { return requestData; }
		}

		public HttpsResponseData ResponseData
		{
			get { return responseData; }
		}

		public bool HasResponse
		{
			get { return responseData != null; }
		}

		public bool Running
		{
			get { return job != null && job.Running; }
		}

		public void Start(CJM.CoroutineJobRunner runner)
		{
			if (job == null)
			{
				job = new CJM.CoroutineJob(CoRequest());
				job.Start(runner, false);
			}
		}

		/// <summary>
		/// Stops a running request and raises OnCanceled; a finished request is left as it is.
		/// </summary>
		public void Cancel()
		{
			if (Running)
			{
				job.Kill();
				DisposeWWW();

				if (OnCanceled != null)
				{
					OnCanceled(this);
				}
			}
		}

		private IEnumerator CoRequest()
		{
			int attempt = 0;

			while (responseData == null)
			{
				www = CreateWWW();
				float startTime = Time.time;

				while (!www.isDone && (requestData.Timeout <= 0 || Time.time - startTime < requestData.Timeout))
				{
					yield return null;
				}

				string error = www.isDone ? www.error : "timeout";

				if (string.IsNullOrEmpty(error) || attempt >= requestData.Retry)
				{
					responseData = new HttpsResponseData(www.isDone ? www.bytes : null, error);
				}

				DisposeWWW();

				if (responseData == null)
				{
					attempt++;
					yield return new WaitForSeconds(requestData.RetryWaitTime);
				}
			}

			if (OnCompleted != null)
			{
				OnCompleted(this);
			}
		}

		private WWW CreateWWW()
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();

			if (requestData.Raw != null)
			{
				AddHeaders(headers);
				return new WWW(requestData.Url, requestData.Raw, headers);
			}

			if (requestData.Parameters.Count > 0 || requestData.BinaryData.Count > 0)
			{
				WWWForm form = new WWWForm();

				foreach (FormParameters.FormParametersDescriptor parameter in requestData.Parameters.GetParameters())
				{
					form.AddField(parameter.paramName, parameter.paramContent);
				}

				foreach (FormBinaryData.FormBinaryDataDescriptor binary in requestData.BinaryData.GetBinaryData())
				{
					form.AddBinaryData(binary.fieldName, binary.dataContent, binary.fileName, binary.mimeType);
				}

				foreach (KeyValuePair<string, string> header in form.headers)
				{
					headers[header.Key] = header.Value;
				}

				AddHeaders(headers);
				return new WWW(requestData.Url, form.data, headers);
			}

			AddHeaders(headers);
			return new WWW(requestData.Url, null, headers);
		}

		private void AddHeaders(Dictionary<string, string> headers)
		{
			foreach (FormHeaders.FormHeaderDescriptor header in requestData.Headers.GetHeaders())
			{
				headers[header.headerName] = header.headerContent;
			}
		}

		private void DisposeWWW()
		{
			if (www != null)
			{
				www.Dispose();
				www = null;
			}
		}
	}
}
