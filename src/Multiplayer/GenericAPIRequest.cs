/*
 * Holds a request under construction: an HTTP method, a URL that starts as the base address, and a
 * table of body fields. Each Append or Prepend call rewrites the URL through Utils.UrlEncoding, so
 * repeated calls build on each other. ClearProtocol puts the URL back to the base and empties the
 * body, so one instance can be reused for the next call.
 */
using System.Collections.Generic;

namespace Multiplayer
{
	public class GenericAPIRequest
	{
		private string _url;
		private RequestMethod _method;
		private Dictionary<string, object> _bodyFields;
		private string _baseUrl;

		public GenericAPIRequest(RequestMethod method, string baseurl = "http://api-test.example/api")
		{
			_method = method;
			// A null or empty baseurl falls back to the default address, so _baseUrl is never
			// empty and the URL starts equal to it.
			_url = _baseUrl = (!string.IsNullOrEmpty(baseurl)) ? baseurl : "http://api-test.example/api";
			_bodyFields = new Dictionary<string, object>();
		}

		public string url { get { return _url; } }
		public RequestMethod method { get { return _method; } }
		public string baseUrl { get { return _baseUrl; } }
		public Dictionary<string, object> bodyFields { get { return _bodyFields; } }

		public void SetMethod(RequestMethod method)
		{
			_method = method;
		}

		public void ClearProtocol(string baseUrl = "")
		{
			_url = _baseUrl = (!string.IsNullOrEmpty(baseUrl)) ? baseUrl : _baseUrl;
			_bodyFields.Clear();
		}

		public void AppendPath(string path)
		{
			_url = Utils.UrlEncoding.AppendPathElem(_url, path);
		}

		public void AppendQuery(string key, string value)
		{
			_url = Utils.UrlEncoding.AppendQueryElem(_url, key, value);
		}

		public void PrependPath(string path)
		{
			_url = Utils.UrlEncoding.PrependPathElem(_url, _baseUrl, path);
		}

		public void AddBodyField(string field, object content)
		{
			// Dictionary.Add throws ArgumentException when the field name is already present.
			_bodyFields.Add(field, content);
		}

		public void AddBodyFields(Dictionary<string, object> fields)
		{
			Utils.CopyDict(fields, _bodyFields);
		}
	}
}
