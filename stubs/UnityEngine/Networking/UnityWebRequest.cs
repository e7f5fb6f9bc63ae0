// Stand-ins for UnityEngine.Networking: UnityWebRequest (GetAssetBundle and Send) and its download
// handlers (the bundle one hands over the downloaded bundle). Answered by UnityStandIn.Web on the
// next frame, never by the network.
using System;
using UnityStandIn;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] received;

        public byte[] data { get { return received; } }
    }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        public static AssetBundle GetContent(UnityWebRequest www)
        {
            return AssetBundle.LoadFromMemory(www.downloadHandler.data);
        }
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly string url;
        private readonly DownloadHandler handler = new DownloadHandler();
        private AsyncOperation operation;
        private bool done;
        private string errorText;

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public DownloadHandler downloadHandler { get { return handler; } }

        public string error { get { return done ? errorText : null; } }

        public AsyncOperation Send()
        {
            // A second Send returns the first operation here; Unity refuses to send one request
            // twice.
            if (operation == null)
            {
                operation = new AsyncOperation();
                Web.Send(url, null, Receive);
            }
            return operation;
        }

        private void Receive(WebResponse response)
        {
            done = true;
            if (response.Error != null)
                errorText = response.Error;
            else if (response.StatusCode >= 400)
                errorText = Web.StatusLine(response.StatusCode);
            handler.received = response.Bytes ?? new byte[0];
            operation.Complete();
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose aborts a request still running and frees its native
        /// memory.
        /// </summary>
        public void Dispose()
        {
        }

        public static UnityWebRequest GetAssetBundle(string uri)
        {
            return new UnityWebRequest(uri);
        }
    }
}
