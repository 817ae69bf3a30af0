// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm over System.Net.Http.
// The environment variable STANDIN_WEB_HOST (or WWW.standInHost, stand-in only) sends every request
// to that scheme://host:port, keeping the path and query of the URL given.
// A reply becomes visible (isDone) at the start of a frame (see EngineLoop), so runs repeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Each WWW builds its HttpRequestMessage in the constructor, sends it on a thread-pool task
    /// through one shared HttpClient with a 60-second timeout, and registers itself with
    /// EngineLoop. A URL that cannot be built becomes an already-completed request whose error is
    /// the exception message. The reply stays hidden, with error null and bytes empty, until it is
    /// published, which isDone does once the task has finished and no frame is running. Status
    /// codes of 400 and above set error to the code and reason phrase while bytes still holds the
    /// response body, and Dispose cancels a pending send, which then reports "aborted". WWWForm
    /// gives a URL-encoded body while it holds only fields, or a multipart body with a
    /// counter-based boundary once binary data is added.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        // Stand-in only: overrides STANDIN_WEB_HOST when set.
        public static string standInHost;

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        internal Task task;
        internal float waitedSeconds;
        bool published;
        internal bool disposed;
        byte[] body = new byte[0];
        string errorText;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request;
            try
            {
                request = BuildRequest(url, postData, headers);
            }
            catch (Exception e)
            {
                errorText = e.Message;
                task = Task.CompletedTask;
                EngineLoop.AddRequest(this);
                return;
            }
            task = Task.Run(() => Send(request));
            EngineLoop.AddRequest(this);
        }

        public bool isDone
        {
            get
            {
                if (!published && task.IsCompleted && !EngineLoop.InFrame) Publish();
                return published;
            }
        }

        public string error { get { return published ? errorText : null; } }
        public byte[] bytes { get { return published ? body : new byte[0]; } }

        internal void Publish() { published = true; }
        internal bool Completed { get { return task.IsCompleted; } }

        public void Dispose()
        {
            disposed = true;
            if (!task.IsCompleted) cancel.Cancel();
            EngineLoop.RemoveRequest(this);
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }

        internal static string TargetUrl(string url)
        {
            string host = standInHost ?? Environment.GetEnvironmentVariable("STANDIN_WEB_HOST");
            if (string.IsNullOrEmpty(host)) return url;
            int scheme = url.IndexOf("://", StringComparison.Ordinal);
            if (scheme < 0) return url;
            int rest = url.IndexOfAny(new[] { '/', '?', '#' }, scheme + 3);
            string tail = rest < 0 ? "/" : url.Substring(rest);
            if (tail[0] != '/') tail = "/" + tail;
            return host.TrimEnd('/') + tail;
        }

        static HttpRequestMessage BuildRequest(string url, byte[] postData, Dictionary<string, string> headers)
        {
            // Uri escapes only the characters that can't travel as they are (spaces, braces, ...).
            Uri uri = new Uri(TargetUrl(url), UriKind.Absolute);
            HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        if (request.Content == null) continue;
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else
                    {
                        request.Headers.Remove(h.Key);
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            return request;
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token).ConfigureAwait(false))
                {
                    byte[] data = await response.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                    body = data;
                    if ((int)response.StatusCode >= 400) errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                string message = null;
                for (Exception x = e; x != null; x = x.InnerException)
                    if (!string.IsNullOrEmpty(x.Message)) message = x.Message;
                errorText = cancel.IsCancellationRequested ? "aborted" : string.IsNullOrEmpty(message) ? e.GetType().Name : message;
            }
            finally
            {
                request.Dispose();
            }
        }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<Binary> files = new List<Binary>();
        static int forms;
        readonly string boundary = "StandInFormBoundary" + (++forms).ToString("D8") + "x7Qk";

        struct Binary
        {
            public string field, fileName, mimeType;
            public byte[] contents;
        }

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(new Binary { field = fieldName, contents = contents ?? new byte[0], fileName = fileName ?? fieldName + ".dat", mimeType = mimeType ?? "application/octet-stream" });
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = files.Count > 0 ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                if (files.Count == 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<string, string> f in fields)
                    {
                        if (sb.Length > 0) sb.Append('&');
                        sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
                    }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                MemoryStream ms = new MemoryStream();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    Write(ms, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n");
                    Write(ms, f.Value);
                    Write(ms, "\r\n");
                }
                foreach (Binary b in files)
                {
                    Write(ms, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + b.field + "\"; filename=\"" + b.fileName + "\"\r\nContent-Type: " + b.mimeType + "\r\n\r\n");
                    ms.Write(b.contents, 0, b.contents.Length);
                    Write(ms, "\r\n");
                }
                Write(ms, "--" + boundary + "--\r\n");
                return ms.ToArray();
            }
        }

        static void Write(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }
}
