/// <summary>
/// 日志输出，转到 UnityEngine.Debug
/// </summary>
public static class DebugLog
{
    /// <summary>
    /// Passes the message unchanged to UnityEngine.Debug. The warning and error methods below map
    /// the same way.
    /// </summary>
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        UnityEngine.Debug.LogError(message);
    }
}
