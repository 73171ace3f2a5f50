using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HTTP requests through WWW, run as coroutines on an object that survives scene changes.
/// </summary>
public class HttpTool : MonoBehaviour
{
    private static HttpTool _inst;
    public static HttpTool GetInstance()
    {
        if (_inst == null)
        {
            GameObject go = new GameObject("HttpTool");
            DontDestroyOnLoad(go);
            _inst = go.AddComponent<HttpTool>();
        }
        return _inst;
    }

    /// <summary>
    /// Posts data to url; onSuccess gets the finished request, onFail its error text.
    /// </summary>
    public void Post(string url, byte[] data, Action<WWW> onSuccess, Action<string> onFail, Dictionary<string, string> headers)
    {
        StartCoroutine(Send(new WWW(url, data, headers), onSuccess, onFail));
    }

    private IEnumerator Send(WWW www, Action<WWW> onSuccess, Action<string> onFail)
    {
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            onSuccess?.Invoke(www);
        }
        else
        {
            onFail?.Invoke(www.error);
        }
    }
}
