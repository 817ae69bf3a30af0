/*
 * Collects the parts of a request: the method, a URL built step by step from a base address, and
 * named body fields. Path and query helpers replace _url with the result of Utils.UrlEncoding.
 * ClearProtocol resets the URL and body between uses, but it leaves the method as it was.
 */
using System.Collections.Generic;

namespace Multiplayer
{
	public class MultiplayerRequest
	{
		private string _url;
		private RequestMethod _method;
		private Dictionary<string, object> _bodyFields;
		private string _baseUrl;

		public MultiplayerRequest(RequestMethod method, string baseurl = "http://api-test.example/api")
		{
			_method = method;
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
			// An empty or null argument keeps the current base, so calling ClearProtocol() with no
			// argument only drops the path, the query and the body.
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
			// Unlike the append helpers, this one also passes _baseUrl, so the new element can be
			// placed relative to the base rather than only at the end.
			_url = Utils.UrlEncoding.PrependPathElem(_url, _baseUrl, path);
		}

		public void AddBodyField(string field, object content)
		{
			_bodyFields.Add(field, content);
		}

		public void AddBodyFields(Dictionary<string, object> fields)
		{
			Utils.CopyDict(fields, _bodyFields);
		}
	}
}
