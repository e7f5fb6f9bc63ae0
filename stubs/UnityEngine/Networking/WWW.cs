// Stand-in for UnityEngine.WWW: a GET (or a POST with a form or body) answered by UnityStandIn.Web on
// the next frame. `error` is null on success, "404 Not Found" style for an HTTP error status, or the
// transport error. Also a custom yield instruction: a coroutine yielding it waits until it is done.
using System;
using System.Collections.Generic;
using System.Text;
using UnityStandIn;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly string requestUrl;
        private bool done;
        private byte[] data = new byte[0];
        private string errorText;
        private Dictionary<string, string> headers = new Dictionary<string, string>();
        private Texture2D loadedTexture;
        private AssetBundle loadedBundle;

        public WWW(string url)
        {
            requestUrl = url;
            Web.Send(url, "GET", null, null, null, Receive);
        }

        public WWW(string url, WWWForm form)
        {
            requestUrl = url;
            if (form == null)
                Web.Send(url, "GET", null, null, null, Receive);
            else
                Web.Send(url, "POST", new List<KeyValuePair<string, string>>(form.fields), form.data, form.headers, Receive);
        }

        public WWW(string url, byte[] postData)
        {
            requestUrl = url;
            Web.Send(url, postData == null ? "GET" : "POST", null, postData, null, Receive);
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url;
            Web.Send(url, postData == null ? "GET" : "POST", null, postData, headers, Receive);
        }

        private void Receive(WebResponse response)
        {
            done = true;
            data = response.Bytes ?? new byte[0];
            headers = new Dictionary<string, string>(response.Headers ?? new Dictionary<string, string>());
            if (response.Error != null)
                errorText = response.Error;
            else if (response.StatusCode >= 400)
                errorText = response.StatusCode + " " + Web.ReasonPhrase(response.StatusCode);
            if (response.Error == null && !headers.ContainsKey("STATUS"))
                headers["STATUS"] = "HTTP/1.1 " + response.StatusCode + " " + Web.ReasonPhrase(response.StatusCode);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return s == null ? null : Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public string url { get { return requestUrl; } }
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public int bytesDownloaded { get { return done ? data.Length : 0; } }
        public string error { get { return done ? errorText : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }

        public string text
        {
            get
            {
                if (!done)
                    return "";
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return done ? headers : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                if (loadedTexture == null)
                {
                    loadedTexture = new Texture2D(2, 2);
                    if (done)
                        loadedTexture.LoadImage(data);
                }
                return loadedTexture;
            }
        }

        public Texture2D textureNonReadable
        {
            get { return texture; }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex != null && done)
                tex.LoadImage(data);
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (loadedBundle == null && done && errorText == null)
                    loadedBundle = AssetBundle.LoadFromMemory(data);
                return loadedBundle;
            }
        }

        public void Dispose()
        {
        }
    }
}
