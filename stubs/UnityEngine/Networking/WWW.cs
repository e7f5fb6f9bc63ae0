// Stand-in for UnityEngine.WWW: a GET, or a POST with a form, answered by UnityStandIn.Web on the next
// frame. `error` is null on success, "404 Not Found" style for an HTTP error status, or the transport
// error. Also a custom yield instruction: a coroutine yielding it waits until it is done.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private bool done;
        private byte[] data = new byte[0];
        private string errorText;
        private Dictionary<string, string> headers = new Dictionary<string, string>();
        private Texture2D loadedTexture;
        private AssetBundle loadedBundle;

        public WWW(string url)
        {
            Web.Send(url, null, Receive);
        }

        public WWW(string url, WWWForm form)
        {
            Web.Send(url, form == null ? null : new List<KeyValuePair<string, string>>(form.fields), Receive);
        }

        private void Receive(WebResponse response)
        {
            done = true;
            data = response.Bytes ?? new byte[0];
            if (response.Error != null)
                errorText = response.Error;
            else if (response.StatusCode >= 400)
                errorText = response.StatusCode + " " + Web.ReasonPhrase(response.StatusCode);
            if (response.Error == null)
                headers["STATUS"] = Web.StatusLine(response.StatusCode);
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so every call downloads again, where Unity
        /// keeps the bundle on disk by URL and version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public bool isDone { get { return done; } }
        public string error { get { return done ? errorText : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }

        public string text
        {
            get { return done ? TextAsset.Decode(data) : ""; }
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

        public AssetBundle assetBundle
        {
            get
            {
                if (loadedBundle == null && done && errorText == null)
                    loadedBundle = AssetBundle.LoadFromMemory(data);
                return loadedBundle;
            }
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose aborts an unfinished download and frees its memory.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
