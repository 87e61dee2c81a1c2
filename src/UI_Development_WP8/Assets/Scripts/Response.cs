/*
 * Wraps one reply from the game server. FromText parses the text, and every accessor reads a
 * top-level key through Get, which gives null when the body is missing or lacks that key. A reply
 * that fails to parse, or whose root is not a JSON object, keeps a null body and counts as a net
 * error. In that case Success is false and the string getters return empty.
 */
using System;
using LitJson;

/// <summary>
/// 游戏服务器的应答：{"status":1,"data":{},"message":"","type":"","achievements":[],"version":{"http":1},"time":0}
/// status 为 1 表示成功；网络错误或超时时 NetError 为 true
/// </summary>
public class Response
{
    private JsonData m_pobjBody;
    private bool m_bNetError;
    private bool m_bHasNewVersion;

    public Response(JsonData body, bool netError)
    {
        m_pobjBody = body;
        // A null body counts as a net error even when the caller passed false, so a reply with no
        // body never reports Success.
        m_bNetError = netError || body == null;
    }

    public static Response FromText(string text)
    {
        try
        {
            JsonData body = JsonMapper.ToObject(text);
            return new Response(body.IsObject ? body : null, false);
        }
        catch (Exception)
        {
            return new Response(null, true);
        }
    }

    public bool NetError { get { return m_bNetError; } }

    public bool Success
    {
        // status may arrive as a number or a string; comparing its ToString() with "1" accepts
        // both 1 and "1".
        get { return !m_bNetError && Get("status") != null && Get("status").ToString() == "1"; }
    }

    public JsonData Body { get { return m_pobjBody; } }
    public JsonData Data { get { return Get("data"); } }
    public JsonData Achievements { get { return Get("achievements"); } }
    public JsonData Version { get { return Get("version"); } }

    public string ErrorMessage
    {
        get { return Get("message") == null ? string.Empty : Get("message").ToString(); }
    }

    public string ErrorType
    {
        get { return Get("type") == null ? string.Empty : Get("type").ToString(); }
    }

    public bool HasNewVersion
    {
        get { return m_bHasNewVersion; }
        set { m_bHasNewVersion = value; }
    }

    public bool IsServerTime { get { return Get("time") != null; } }

    public DateTime ServerTime
    {
        get
        {
            // Without a time key the device clock is used instead.
            if (!IsServerTime) return DateTime.Now;
            // time must be a whole number of seconds since the Unix epoch; it is turned into the
            // device's local time.
            return DateTimeOffset.FromUnixTimeSeconds(long.Parse(Get("time").ToString())).LocalDateTime;
        }
    }

    public string ToJson()
    {
        return m_pobjBody == null ? string.Empty : m_pobjBody.ToJson();
    }

    private JsonData Get(string key)
    {
        if (m_pobjBody == null || !m_pobjBody.Contains(key)) return null;
        return m_pobjBody[key];
    }
}
