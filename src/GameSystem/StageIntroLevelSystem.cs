/// <summary>
/// PVE 关卡的对话数据：这部分代码不带关卡对话
/// </summary>
public static class StageIntroLevelSystem
{
    public static void Init()
    {
    }
}
