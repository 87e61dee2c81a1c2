using System.Collections.Generic;

/// <summary>
/// 新手引导：记录引导进度与收到的触发事件
/// </summary>
public class GuideSystem : Singleton<GuideSystem>
{
    private bool m_bInited = false;
    private List<GuideCondition> m_listEvents = new List<GuideCondition>();

    /// <summary>
    /// 引导数据已初始化（主界面加载完成后）
    /// </summary>
    public bool Inited
    {
        get { return m_bInited; }
    }

    public List<GuideCondition> Events
    {
        get { return m_listEvents; }
    }

    public void InitGuideData()
    {
        m_bInited = true;
    }

    public void OnEvent(GuideCondition condition)
    {
        OnEvent(condition, null);
    }

    public void OnEvent(GuideCondition condition, object param)
    {
        DebugLog.Log("GuideSystem.OnEvent " + condition);
        m_listEvents.Add(condition);
    }

    /// <summary>
    /// 引导进行中不弹出活动界面；没有进行中的引导
    /// </summary>
    public bool IsShowActivityUI()
    {
        return true;
    }

    public void Clear()
    {
        m_bInited = false;
        m_listEvents.Clear();
    }
}
