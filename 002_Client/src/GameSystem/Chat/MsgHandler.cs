/// <summary>
/// 聊天连接（银河训练营）的状态
/// </summary>
public class MsgHandler : Singleton<MsgHandler>
{
    public enum State
    {
        Disconnected,
        Connected,
        Closed,
    }

    private State m_eState = State.Disconnected;

    public State CurrentState
    {
        get { return m_eState; }
    }

    public void Connect()
    {
        DebugLog.Log("MsgHandler.Connect");
        m_eState = State.Connected;
    }

    public void Disconnect()
    {
        m_eState = State.Disconnected;
    }

    public void Close()
    {
        DebugLog.Log("MsgHandler.Close");
        m_eState = State.Closed;
    }
}
