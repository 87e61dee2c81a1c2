using UnityEngine;

/// <summary>
/// 游戏菜单：微博与论坛地址由 config.cfg 设置
/// </summary>
public class GameMenu : MonoBehaviour
{
    public static string m_WeiBoUrl = string.Empty;
    public static string m_ForumUrl = string.Empty;
}
