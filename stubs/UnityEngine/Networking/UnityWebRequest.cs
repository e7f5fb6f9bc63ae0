// Stand-ins for UnityEngine.Networking: UnityWebRequest (Get, Post, GetAssetBundle, Send /
// SendWebRequest), its download and upload handlers and the async operation it returns. Answered by
// UnityStandIn.Web on the next frame, never by the network.
using System;
using System.Collections.Generic;
using System.Text;
using UnityStandIn;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] received;

        public byte[] data { get { return received; } }

        public string text
        {
            get
            {
                if (received == null)
                    return null;
                string s = Encoding.UTF8.GetString(received);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public bool isDone { get; internal set; }

        public void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www)
        {
            return www.downloadHandler == null ? null : www.downloadHandler.text;
        }
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        public DownloadHandlerAssetBundle(string url, uint crc)
        {
        }

        public DownloadHandlerAssetBundle(string url, uint version, uint crc)
        {
        }

        public AssetBundle assetBundle
        {
            get { return received == null ? null : AssetBundle.LoadFromMemory(received); }
        }

        public static AssetBundle GetContent(UnityWebRequest www)
        {
            DownloadHandlerAssetBundle h = www.downloadHandler as DownloadHandlerAssetBundle;
            return h == null ? null : h.assetBundle;
        }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture()
        {
        }

        public DownloadHandlerTexture(bool readable)
        {
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (received != null)
                    t.LoadImage(received);
                return t;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture h = www.downloadHandler as DownloadHandlerTexture;
            return h == null ? null : h.texture;
        }
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;

        public byte[] data { get { return payload; } }
        public string contentType { get; set; }

        public void Dispose()
        {
        }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            payload = data;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        public enum Result
        {
            InProgress = 0,
            Success = 1,
            ConnectionError = 2,
            ProtocolError = 3,
            DataProcessingError = 4
        }

        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        private Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        private List<KeyValuePair<string, string>> formFields;
        private UnityWebRequestAsyncOperation operation;
        private bool done;
        private string errorText;
        private bool networkError;
        private long status;

        public UnityWebRequest()
        {
            method = kHttpVerbGET;
        }

        public UnityWebRequest(string url) : this()
        {
            this.url = url;
        }

        public UnityWebRequest(string url, string method) : this(url)
        {
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public Uri uri { get { return new Uri(url); } set { url = value == null ? null : value.ToString(); } }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;

        public bool isDone { get { return done; } }
        public bool isNetworkError { get { return done && networkError; } }
        public bool isHttpError { get { return done && !networkError && status >= 400; } }
        public string error { get { return done ? errorText : null; } }
        public long responseCode { get { return done ? status : 0; } }
        public float downloadProgress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public ulong downloadedBytes { get { return downloadHandler == null || downloadHandler.data == null ? 0UL : (ulong)downloadHandler.data.Length; } }
        public ulong uploadedBytes { get { return uploadHandler == null || uploadHandler.data == null ? 0UL : (ulong)uploadHandler.data.Length; } }

        public Result result
        {
            get
            {
                if (!done)
                    return Result.InProgress;
                if (networkError)
                    return Result.ConnectionError;
                return status >= 400 ? Result.ProtocolError : Result.Success;
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            requestHeaders[name] = value;
        }

        public string GetRequestHeader(string name)
        {
            string v;
            return requestHeaders.TryGetValue(name, out v) ? v : null;
        }

        public string GetResponseHeader(string name)
        {
            foreach (KeyValuePair<string, string> h in responseHeaders)
            {
                if (string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase))
                    return h.Value;
            }
            return null;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            return done ? responseHeaders : null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null)
                return operation;
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            byte[] body = uploadHandler == null ? null : uploadHandler.data;
            Web.Send(url, method, formFields, body, new Dictionary<string, string>(requestHeaders), Receive);
            return operation;
        }

        [Obsolete("use SendWebRequest")]
        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        private void Receive(WebResponse response)
        {
            done = true;
            status = response.Error != null ? 0 : response.StatusCode;
            networkError = response.Error != null;
            responseHeaders = new Dictionary<string, string>(response.Headers ?? new Dictionary<string, string>());
            if (networkError)
                errorText = response.Error;
            else if (status >= 400)
                errorText = "HTTP/1.1 " + status + " " + Web.ReasonPhrase(status);
            if (downloadHandler != null)
            {
                downloadHandler.received = response.Bytes ?? new byte[0];
                downloadHandler.isDone = true;
            }
            operation.Complete();
        }

        public void Abort()
        {
        }

        public void Dispose()
        {
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public static UnityWebRequest Delete(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbDELETE);
        }

        public static UnityWebRequest Head(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbHEAD);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            if (formData != null)
            {
                r.formFields = new List<KeyValuePair<string, string>>(formData.fields);
                r.uploadHandler = new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" };
            }
            return r;
        }

        public static UnityWebRequest Post(string uri, string postData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            r.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = "application/x-www-form-urlencoded" };
            return r;
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            WWWForm form = new WWWForm();
            if (formFields != null)
            {
                foreach (KeyValuePair<string, string> f in formFields)
                    form.AddField(f.Key, f.Value);
            }
            return Post(uri, form);
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }

        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? ""));
        }

        public static UnityWebRequest GetAssetBundle(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, 0), null);
        }

        public static UnityWebRequest GetAssetBundle(string uri, uint crc)
        {
            return GetAssetBundle(uri);
        }

        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            return GetAssetBundle(uri);
        }

        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerTexture(), null);
        }

        public static string EscapeURL(string s)
        {
            return s == null ? null : Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return UnityWebRequest.GetTexture(uri);
        }

        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return UnityWebRequest.GetTexture(uri);
        }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri)
        {
            return UnityWebRequest.GetAssetBundle(uri);
        }

        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            return UnityWebRequest.GetAssetBundle(uri);
        }
    }
}
