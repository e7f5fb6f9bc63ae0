// Host-facing stand-in part (not a Unity type): what answers WWW and UnityWebRequest. A local path,
// file:// or jar:file:// URL is read from disk; http(s) goes to Web.Handler, which the host (or the
// game-server stand-in) sets; with no handler, http answers a connection error. Nothing touches the
// network. A request completes at the start of the next frame's coroutine phase (isDone false until then).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace UnityStandIn
{
    public sealed class WebRequest
    {
        public string Url { get; internal set; }
        // Form fields in order (a WWWForm's AddField calls); empty for a request without a form.
        public IReadOnlyList<KeyValuePair<string, string>> Form { get; internal set; }

        // The value of a form field, or null.
        public string Field(string name)
        {
            foreach (KeyValuePair<string, string> f in Form)
            {
                if (f.Key == name)
                    return f.Value;
            }
            return null;
        }

        public string Path
        {
            get
            {
                Uri uri;
                return Uri.TryCreate(Url, UriKind.Absolute, out uri) ? uri.AbsolutePath : Url;
            }
        }
    }

    public sealed class WebResponse
    {
        // HTTP status; 0 with Error set for a request that reached no server.
        public long StatusCode { get; set; } = 200;
        public byte[] Bytes { get; set; } = new byte[0];
        // A transport error ("Cannot connect to destination host"); null if a server answered.
        public string Error { get; set; }

        public static WebResponse Ok(string text)
        {
            return Status(200, text);
        }

        public static WebResponse Status(long statusCode, string text = "")
        {
            return new WebResponse { StatusCode = statusCode, Bytes = Encoding.UTF8.GetBytes(text ?? "") };
        }

        public static WebResponse NetworkError(string message = "Cannot connect to destination host")
        {
            return new WebResponse { StatusCode = 0, Error = message };
        }
    }

    public static class Web
    {
        private sealed class Job
        {
            internal WebRequest request;
            internal int frame;
            internal Action<WebResponse> done;
        }

        private static readonly List<Job> pending = new List<Job>();

        // Answers http(s) requests. Kept across Player.Boot.
        public static Func<WebRequest, WebResponse> Handler { get; set; }

        internal static void Reset()
        {
            pending.Clear();
        }

        internal static void Send(string url, List<KeyValuePair<string, string>> form, Action<WebResponse> done)
        {
            WebRequest request = new WebRequest
            {
                Url = url ?? "",
                Form = form ?? new List<KeyValuePair<string, string>>()
            };
            pending.Add(new Job { request = request, frame = Time.frameCount, done = done });
        }

        // Completes the requests made in earlier frames.
        internal static void CompleteDue()
        {
            foreach (Job job in pending.ToArray())
            {
                if (job.frame >= Time.frameCount)
                    continue;
                pending.Remove(job);
                job.done(Answer(job.request));
            }
        }

        private static WebResponse Answer(WebRequest request)
        {
            string url = request.Url;
            string lower = url.ToLowerInvariant();
            if (lower.StartsWith("http://") || lower.StartsWith("https://"))
            {
                Func<WebRequest, WebResponse> handler = Handler;
                if (handler == null)
                    return WebResponse.NetworkError();
                try
                {
                    return handler(request) ?? WebResponse.NetworkError();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    return WebResponse.NetworkError(e.Message);
                }
            }
            string path = LocalPath(url);
            if (path == null)
                return WebResponse.NetworkError("Unsupported URL");
            if (!File.Exists(path))
                return WebResponse.NetworkError("Couldn't open file " + path);
            return new WebResponse { StatusCode = 200, Bytes = File.ReadAllBytes(path) };
        }

        private static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
                url = url.Substring("jar:file://".Length);
            else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                url = url.Substring("file://".Length);
            else if (url.Contains("://"))
                return null;
            int bang = url.IndexOf("!/", StringComparison.Ordinal);
            if (bang >= 0)
                url = url.Substring(bang + 2);
            return Uri.UnescapeDataString(url);
        }

        // "HTTP/1.1 404 Not Found".
        internal static string StatusLine(long code)
        {
            return "HTTP/1.1 " + code + " " + ReasonPhrase(code);
        }

        internal static string ReasonPhrase(long code)
        {
            switch (code)
            {
                case 200: return "OK";
                case 201: return "Created";
                case 204: return "No Content";
                case 301: return "Moved Permanently";
                case 302: return "Found";
                case 304: return "Not Modified";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                case 405: return "Method Not Allowed";
                case 408: return "Request Timeout";
                case 500: return "Internal Server Error";
                case 502: return "Bad Gateway";
                case 503: return "Service Unavailable";
                default: return "Error";
            }
        }
    }
}
