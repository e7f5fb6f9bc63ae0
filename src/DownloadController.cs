/*
 * Runs web requests as coroutines on a singleton and hands results to callbacks: text and response
 * headers for GET and form POST, textures backed by a file cache in persistentDataPath, and asset
 * bundles either straight from the network or through Unity's versioned cache. Each public call
 * starts its own coroutine, so requests overlap; the error callback gets the error string. A null
 * success callback only logs a message, and a null error callback drops the error. The WWW or
 * UnityWebRequest object is disposed after the callbacks return.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;
using System.IO;

public class DownloadController : MonoSingleton<DownloadController>
{
    protected bool isBusy;
    protected EventHandlerHTTPString stringCallback;
    protected EventHandlerOnError errorCallback;
    /// <summary>
    /// Coroutines waiting for DownNext, which starts them one per call.
    /// </summary>
    protected Queue<IEnumerator> transactionsQueue = new Queue<IEnumerator>();

    public void PostForm(string url, WWWForm formData, EventHandlerHTTPString stringCallback, EventHandlerOnError errorCallback)
    {
        StartCoroutine(RunPostFormCoroutine(url, formData, stringCallback, errorCallback));
    }

    public void GetString(string url, EventHandlerHTTPString stringCallback, EventHandlerOnError errorCallback)
    {
        StartCoroutine(RunGetStringCoroutine(url, stringCallback, errorCallback));
    }

    /// <summary>
    /// Returns an enumerator, so nothing is loaded until the caller yields it inside a coroutine or
    /// starts it; yielding it also waits for the whole load, cache write included.
    /// </summary>
    public IEnumerator GetTexture(string url, EventHandlerHTTPTextrue textureCallback, int width, int height , bool useCached = true, EventHandlerOnError errorCallback = null)
    {
        yield return StartCoroutine(RunLoadPictureCoroutine(url, textureCallback, width, height, useCached ,errorCallback));
    }

    public void GetAssetBundleOrCache(string url, int version, EventHandlerHTTPAssetBundle assetBundle , EventHandlerOnError errorCallback)
    {
        StartCoroutine(RunGetAssetCoroutine(url, version , assetBundle, errorCallback));
    }

    /// <summary>
    /// Does nothing when the queue is empty or isBusy is set; otherwise dequeues exactly one
    /// coroutine and starts it.
    /// </summary>
    protected void DownNext()
    {
        if (transactionsQueue.Count == 0 || isBusy == true)
            return;

        StartCoroutine(transactionsQueue.Dequeue());
    }

    #region Corotines
    private IEnumerator RunPostFormCoroutine(string url, WWWForm formData, EventHandlerHTTPString stringCallback, EventHandlerOnError errorCallback)
    {
        WWW www = new WWW(url, formData);
        // Polls once per frame until the request finishes; a failed request also ends with isDone
        // true.
        while (!www.isDone)
        {
            yield return null;
        }
        // An empty error string is the success test; the response text and headers are read before
        // the dispose below.
        if (string.IsNullOrEmpty(www.error))
        {
            if (stringCallback != null)
            {
                stringCallback(www.text, www.responseHeaders);
            }
            else
            {
                Debug.Log("<Color=#4f3c3c>no request callback method.</color>");
                yield return null;
            }
        }
        else
        {
            if (errorCallback != null)
                errorCallback(www.error);
        }
        www.Dispose();
        www = null;
    }

    private IEnumerator RunGetStringCoroutine(string url, EventHandlerHTTPString stringCallback, EventHandlerOnError errorCallback)
    {
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            if (stringCallback != null)
            {
                stringCallback(www.text, www.responseHeaders);
            }
            else
            {
                Debug.Log("<Color=#4f3c3c>no request callback method.</color>");
                yield return null;
            }
        }
        else
        {
            if (errorCallback != null)
                errorCallback(www.error);
        }
        www.Dispose();
        www = null;
    }

    /// <summary>
    /// Cache first: with useCached and a readable local image, the callback fires and no request is
    /// made. Otherwise the URL is downloaded; on success the callback gets the texture and the raw
    /// bytes overwrite the cache file, with write errors ignored. On failure the cached file is
    /// tried even when useCached was false. For example, useCached false with no network still
    /// delivers an earlier saved copy. If both fail, neither callback nor errorCallback runs.
    /// </summary>
    public IEnumerator RunLoadPictureCoroutine(string url, EventHandlerHTTPTextrue callback, int width, int height ,bool useCached , EventHandlerOnError errorCallback)
    {
        // Null for a URL that Uri cannot parse; then the cache read returns false and the write
        // throws inside the empty catch.
        string localPath = GetLocalPath(url);
        bool loaded = false;
        if (useCached)
        {
            loaded = LoadFromLocal(callback, localPath, width, height);
        }
        if (!loaded)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.isDone && string.IsNullOrEmpty(www.error))
            {
                if (callback != null)
                    callback(www.texture);
                try
                {
                    System.IO.File.WriteAllBytes(localPath, www.bytes);
                }
                catch { }
            }
            else
            {
                // The fallback's result is ignored; if no cached image exists the callback simply
                // never fires.
                LoadFromLocal(callback, localPath, width, height);
            }
            www.Dispose();
            www = null;
        }
    }

    /// <summary>
    /// Goes to the network every time, without the version cache that GetAssetBundleOrCache uses.
    /// </summary>
    public IEnumerator RunGetAssetBundleCoroutine(string url, EventHandlerHTTPAssetBundle assetBundle, EventHandlerOnError errorCallback)
    {
        UnityWebRequest webRequest = UnityWebRequest.GetAssetBundle(url);
        yield return webRequest.Send();

        if (string.IsNullOrEmpty(webRequest.error))
        {
            if (assetBundle != null)
            {
                assetBundle(DownloadHandlerAssetBundle.GetContent(webRequest));
            }
            else
            {
                Debug.Log("<Color=#4f3c3c>no request callback method.</color>");
                yield return null;
            }
        }
        else
        {
            if (errorCallback != null)
                errorCallback(webRequest.error);
        }
        webRequest.Dispose();
        webRequest = null;
    }

    private IEnumerator RunGetAssetCoroutine(string url, int version, EventHandlerHTTPAssetBundle assetBundle, EventHandlerOnError errorCallback)
    {
        // Unity returns the bundle from its cache when this URL was already stored with the same
        // version; passing a higher version forces a new download.
        WWW www = WWW.LoadFromCacheOrDownload(url, version);
        while (!www.isDone)
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            if (assetBundle != null)
            {
                assetBundle(www.assetBundle);
            }
            else
            {
                Debug.Log("<Color=#4f3c3c>no request callback method.</color>");
                yield return null;
            }
        }
        else
        {
            if (errorCallback != null)
                errorCallback(www.error);
        }
        www.Dispose();
        www = null;
    }
    #endregion Corotines

    #region Local

    protected string GetLocalPath(string url)
    {
        try
        {
            var filename = Path.GetFileName(new System.Uri(url).LocalPath);
            return Application.persistentDataPath + "/" + filename;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Returns true only when the file exists and decodes as an image; any exception, such as a
    /// null path or a read error, yields false.
    /// </summary>
    private bool LoadFromLocal(EventHandlerHTTPTextrue callback, string localPath , int width , int height)
    {
        try
        {
            if (File.Exists(localPath))
            {
                byte[] data = File.ReadAllBytes(localPath);
                // width and height only set the initial size, because LoadImage resizes the
                // texture to the decoded image's own dimensions.
                Texture2D tx = new Texture2D(width, height, TextureFormat.ARGB32, false);
                // A truncated or non-image file fails here and counts as not cached.
                if (tx.LoadImage(data))
                {
                    if (callback != null)
                        callback(tx);
                    return true;
                }
            }
            return false;
        }
        catch
        {
            return false;
        }
    }
    #endregion Local
}
