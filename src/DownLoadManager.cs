using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public delegate void EventHandlerHTTPString(string text, Dictionary<string, string> responseHeaders);
public delegate void EventHandlerOnError(string error);
public delegate void EventHandlerHTTPTextrue(Texture2D texture);
public delegate void EventHandlerHTTPAssetBundle(AssetBundle assetBundle);

/// <summary>
/// 下载管理
/// <para>The manager AppFacade holds under "DownloadManager": DownloadController (reached as
/// MonoSingleton&lt;DownloadController&gt; by older code, which finds this same object) with a
/// timed GET, byte downloads kept in a file cache under persistentDataPath (one file per url file
/// name), and the removal of a cached file.</para>
/// </summary>
public class DownLoadManager : DownloadController
{
    /// <summary>
    /// A GET that gives up after timeout seconds: errorCallback gets "time out" and a later answer
    /// is dropped.
    /// </summary>
    public void GetStringWithTimeOut(string url, EventHandlerHTTPString stringCallback, EventHandlerOnError errorCallback, float timeout)
    {
        StartCoroutine(RunGetStringWithTimeOutCoroutine(url, stringCallback, errorCallback, timeout));
    }

    /// <summary>
    /// With useCache a cached copy answers at once; otherwise the download answers and is cached.
    /// </summary>
    public void GetBytes(string url, Action<byte[]> bytesCallback, bool useCache, EventHandlerOnError errorCallback)
    {
        StartCoroutine(RunGetBytesCoroutine(url, bytesCallback, useCache, errorCallback));
    }

    public void DelLocalFile(string url)
    {
        string localPath = GetLocalPath(url);
        if (localPath != null && File.Exists(localPath))
        {
            File.Delete(localPath);
        }
    }

    private IEnumerator RunGetStringWithTimeOutCoroutine(string url, EventHandlerHTTPString stringCallback, EventHandlerOnError errorCallback, float timeout)
    {
        WWW www = new WWW(url);
        float startTime = Time.realtimeSinceStartup;
        while (!www.isDone && Time.realtimeSinceStartup - startTime < timeout)
        {
            yield return null;
        }
        if (!www.isDone)
        {
            if (errorCallback != null)
                errorCallback("time out");
        }
        else if (string.IsNullOrEmpty(www.error))
        {
            if (stringCallback != null)
                stringCallback(www.text, www.responseHeaders);
        }
        else
        {
            if (errorCallback != null)
                errorCallback(www.error);
        }
        www.Dispose();
    }

    private IEnumerator RunGetBytesCoroutine(string url, Action<byte[]> bytesCallback, bool useCache, EventHandlerOnError errorCallback)
    {
        string localPath = GetLocalPath(url);
        if (useCache && localPath != null && File.Exists(localPath))
        {
            if (bytesCallback != null)
                bytesCallback(File.ReadAllBytes(localPath));
            yield break;
        }
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (useCache && localPath != null)
            {
                try
                {
                    File.WriteAllBytes(localPath, www.bytes);
                }
                catch { }
            }
            if (bytesCallback != null)
                bytesCallback(www.bytes);
        }
        else
        {
            if (errorCallback != null)
                errorCallback(www.error);
        }
        www.Dispose();
    }
}
