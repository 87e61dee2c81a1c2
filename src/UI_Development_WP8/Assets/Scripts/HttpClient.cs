/*
 * Runs HTTP requests as coroutines on one self-created component that survives scene loads, each
 * request with a timeout and the remembered cookie. Send polls a WWW until it finishes or times
 * out, keeps any Set-Cookie value, hands the WWW to a delegate and disposes it. Request targets
 * the game host, routes network failures to the error handler and other replies to the filter,
 * then calls the caller's callback. The RequestUrl overloads skip the filter. Only the Response2
 * overload uses the second error handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// HTTP 请求：游戏服务器的请求经过过滤器与错误处理，其他 URL 直接回调
/// </summary>
public class HttpClient : MonoBehaviour
{
    public delegate void OnResponse(Response ret);
    public delegate void OnResponse2(Response2 ret);

    public float Timeout = 10f;             // 普通请求超时（秒）
    public float BattleTimeout = 30f;       // 战斗请求超时（秒）

    private OnResponse m_pfunErrorHandler;
    private OnResponse2 m_pfunErrorHandler2;
    private OnResponse m_pfunFilter;
    /// <summary>
    /// Holds only the name=value part of the last Set-Cookie. It is sent on every later request
    /// until ClearCookie.
    /// </summary>
    private string m_strCookie;

    private static HttpClient s_pobjInstance;

    public static HttpClient Instance
    {
        get
        {
            // Created lazily and kept across scene loads, so all callers share one instance and
            // one cookie.
            if (s_pobjInstance == null)
            {
                GameObject obj = new GameObject("HttpClient");
                DontDestroyOnLoad(obj);
                s_pobjInstance = obj.AddComponent<HttpClient>();
            }
            return s_pobjInstance;
        }
    }

    public void SetErrorHandler(OnResponse handler)
    {
        m_pfunErrorHandler = handler;
    }

    public void SetErrorHandler2(OnResponse2 handler)
    {
        m_pfunErrorHandler2 = handler;
    }

    public void SetFilter(OnResponse filter)
    {
        m_pfunFilter = filter;
    }

    public void ClearCookie()
    {
        m_strCookie = null;
    }

    /// <summary>
    /// 请求游戏服务器：网络错误交给错误处理，其余应答先经过过滤器，再回调
    /// </summary>
    public void Request(string path, WWWForm form, OnResponse cb)
    {
        string url = GameClient.Instance.m_strHost + path + GameClient.Instance.Param;
        // Paths containing do=Battle or do=Fight get BattleTimeout (30 s by default) instead of
        // Timeout (10 s).
        bool battle = path.Contains("do=Battle") || path.Contains("do=Fight");
        StartCoroutine(Send(url, form, battle ? BattleTimeout : Timeout, delegate(WWW www)
        {
            Response ret = Parse(www);
            if (ret.NetError)
            {
                if (m_pfunErrorHandler != null) m_pfunErrorHandler(ret);
            }
            else if (m_pfunFilter != null)
            {
                m_pfunFilter(ret);
            }
            // Runs after the handler or filter, even on network errors, when the body is null.
            if (cb != null) cb(ret);
        }));
    }

    public void RequestUrl(string url, WWWForm form)
    {
        RequestUrl(url, form, (OnResponse)null);
    }

    public void RequestUrl(string url, WWWForm form, OnResponse cb)
    {
        StartCoroutine(Send(url, form, Timeout, delegate(WWW www)
        {
            if (cb != null) cb(Parse(www));
        }));
    }

    public void RequestUrl(string url, WWWForm form, OnResponse2 cb)
    {
        StartCoroutine(Send(url, form, Timeout, delegate(WWW www)
        {
            // Uses the same failure test as Parse: not finished within the timeout, or a non-empty
            // error. On failure the text is dropped.
            bool netError = !www.isDone || !string.IsNullOrEmpty(www.error);
            Response2 ret = new Response2(netError ? null : www.text, netError);
            if (!ret.Success && m_pfunErrorHandler2 != null) m_pfunErrorHandler2(ret);
            if (cb != null) cb(ret);
        }));
    }

    public void RequestUrl(string url, Action<WWW> cb)
    {
        // The WWW is disposed right after this callback returns, so it must not be kept.
        StartCoroutine(Send(url, null, Timeout, cb));
    }

    public JsonData Process(WWW www)
    {
        return JsonMapper.ToObject(www.text);
    }

    private Response Parse(WWW www)
    {
        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            DebugLog.Log("http error " + www.url + " " + (www.isDone ? www.error : "timeout"));
            return new Response(null, true);
        }
        return Response.FromText(www.text);
    }

    private IEnumerator Send(string url, WWWForm form, float timeout, Action<WWW> done)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(m_strCookie))
        {
            headers["Cookie"] = m_strCookie;
        }
        WWW www = new WWW(url, form == null ? null : form.data, headers);
        float start = Time.realtimeSinceStartup;
        // Polls once per frame against real time. On expiry the WWW stays unfinished, and the
        // callback sees isDone false.
        while (!www.isDone && Time.realtimeSinceStartup - start < timeout)
        {
            yield return null;
        }
        if (www.isDone && www.responseHeaders.ContainsKey("SET-COOKIE"))
        {
            // Keeps the text before the first ';', so "sid=abc; path=/" becomes "sid=abc".
            m_strCookie = www.responseHeaders["SET-COOKIE"].Split(';')[0];
        }
        if (done != null) done(www);
        www.Dispose();
    }
}
