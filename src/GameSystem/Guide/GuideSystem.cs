/// <summary>
/// 新手引导：记录收到的触发事件（写入日志）
/// </summary>
public class GuideSystem : Singleton<GuideSystem>
{
    public void InitGuideData()
    {
    }

    public void OnEvent(GuideCondition condition)
    {
        // Forwards with a null param. The two-argument overload only logs the condition name.
        OnEvent(condition, null);
    }

    public void OnEvent(GuideCondition condition, object param)
    {
        DebugLog.Log("GuideSystem.OnEvent " + condition);
    }

    /// <summary>
    /// 引导进行中不弹出活动界面；没有进行中的引导
    /// </summary>
    public bool IsShowActivityUI()
    {
        // Always returns true, so callers that check it are never held back.
        return true;
    }

    public void Clear()
    {
    }
}
