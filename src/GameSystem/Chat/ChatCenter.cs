/// <summary>
/// 聊天记录：这部分代码不带聊天记录
/// </summary>
public class ChatCenter : Singleton<ChatCenter>
{
    public void ClearChat()
    {
    }
}
