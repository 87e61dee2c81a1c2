/// <summary>
/// 新手引导的触发条件
/// </summary>
public enum GuideCondition
{
    EnterMainUI,
    EnterMazeEntrance,
}
