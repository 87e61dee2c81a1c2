/// <summary>
/// 声音系统：这里没有声音设备
/// </summary>
public class AudioSystem : Singleton<AudioSystem>
{
    public void Init()
    {
    }

    /// <summary>
    /// This is static and needs no instance. It only writes its own name to the debug log.
    /// </summary>
    public static void PlayMainSound()
    {
        DebugLog.Log("AudioSystem.PlayMainSound");
    }
}
