/*
 * Exposes four on/off settings stored in PlayerPrefs as 1 or 0. ShowVIPAvatar and NotificationOn
 * default to on and the other two to off, and any non-zero stored number reads as on. The setters
 * don't call PlayerPrefs.Save, so a change reaches disk only when Unity saves on its own, such as
 * at quit.
 */
using UnityEngine;

/// <summary>
/// 玩家设置：保存在 PlayerPrefs 中
/// </summary>
public static class UserSettings
{
    public static bool ShowVIPAvatar
    {
        get { return PlayerPrefs.GetInt("ShowVIPAvatar", 1) != 0; }
        set { PlayerPrefs.SetInt("ShowVIPAvatar", value ? 1 : 0); }
    }

    public static bool D3CameraMoving
    {
        get { return PlayerPrefs.GetInt("D3CameraMoving", 0) != 0; }
        set { PlayerPrefs.SetInt("D3CameraMoving", value ? 1 : 0); }
    }

    public static bool AutoBoss
    {
        get { return PlayerPrefs.GetInt("AutoBoss", 0) != 0; }
        set { PlayerPrefs.SetInt("AutoBoss", value ? 1 : 0); }
    }

    public static bool NotificationOn
    {
        get { return PlayerPrefs.GetInt("NotificationOn", 1) != 0; }
        set { PlayerPrefs.SetInt("NotificationOn", value ? 1 : 0); }
    }
}
