/// <summary>
/// 聊天连接（银河训练营）：连接与关闭写入日志
/// </summary>
public class MsgHandler : Singleton<MsgHandler>
{
    public void Connect()
    {
        DebugLog.Log("MsgHandler.Connect");
    }

    /// <summary>
    /// Unlike Connect and Close, this does nothing and writes no log line.
    /// </summary>
    public void Disconnect()
    {
    }

    public void Close()
    {
        DebugLog.Log("MsgHandler.Close");
    }
}
