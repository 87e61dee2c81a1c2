/*
 * Wraps a reply from the casual-play server and parses the text itself. A reply flagged as a net
 * error is not parsed, and text that fails to parse becomes a net error. Success needs ret to be
 * 0; a missing body or missing ret reads as -1.
 */
using System;
using LitJson;

/// <summary>
/// 休闲玩法服务器的应答：{"ret":0,"data":{}}，ret 为 0 表示成功
/// </summary>
public class Response2
{
    private JsonData m_pobjBody;
    private bool m_bNetError;

    public Response2(string text, bool netError)
    {
        m_bNetError = netError;
        if (netError) return;
        try
        {
            m_pobjBody = JsonMapper.ToObject(text);
        }
        catch (Exception)
        {
            m_bNetError = true;
        }
    }

    public bool NetError { get { return m_bNetError; } }
    public bool Success { get { return !m_bNetError && Ret == 0; } }

    public int Ret
    {
        get { return m_pobjBody != null && m_pobjBody.Contains("ret") ? int.Parse(m_pobjBody["ret"].ToString()) : -1; }
    }

    public JsonData Data
    {
        get { return m_pobjBody != null && m_pobjBody.Contains("data") ? m_pobjBody["data"] : null; }
    }
}
