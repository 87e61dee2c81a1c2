/// <summary>
/// 聊天界面：私聊对象与开关
/// </summary>
public class ChatUI : Singleton<ChatUI>
{
    public string m_strWisperUid = string.Empty;

    /// <summary>
    /// This is static, so it resets the whisper target stored by OnWisperToFriend through the
    /// shared Instance.
    /// </summary>
    public static void Shutdown()
    {
        Instance.m_strWisperUid = string.Empty;
    }

    public void OnWisperToFriend(string uid)
    {
        m_strWisperUid = uid;
    }
}
