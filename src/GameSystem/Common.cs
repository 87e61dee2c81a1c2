/*
 * Static helpers for buttons and image paths. They grey a button's sprites, redirect its
 * UIButtonMessage while handing back the old target and function, and build card or player head
 * paths under Imgs.
 */
using UnityEngine;

/// <summary>
/// 公用方法
/// </summary>
public static class Common
{
    /// <summary>
    /// 按钮显示为不可用（仍可点击，用来提示解锁等级）
    /// </summary>
    public static void disabledBtn(GameObject btn)
    {
        foreach (UISprite sprite in btn.GetComponentsInChildren<UISprite>())
        {
            sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    /// <summary>
    /// 按钮改为向 target 发送 functionName，原来的目标与方法存入 objTarget、strFunction
    /// </summary>
    public static void setLevelfunctionName(GameObject btn, string functionName, GameObject target, ref GameObject objTarget, ref string strFunction)
    {
        // btn must carry a UIButtonMessage. The old target and function go out through ref so that
        // the caller can later restore them.
        UIButtonMessage msg = btn.GetComponent<UIButtonMessage>();
        objTarget = msg.target;
        strFunction = msg.functionName;
        msg.target = target;
        msg.functionName = functionName;
    }

    public static string GetCardHeadPath(string cardId)
    {
        return "Imgs/CardHead/" + cardId;
    }

    /// <summary>
    /// 玩家头像：有头像卡牌时用卡牌头像，否则按性别
    /// </summary>
    public static string GetCardHeadPath(string avatar, string sex)
    {
        // An avatar of "0" counts as no avatar, so avatar "0" with sex "1" gives
        // "Imgs/PlayerHead/sex_1".
        if (!string.IsNullOrEmpty(avatar) && avatar != "0")
        {
            return GetCardHeadPath(avatar);
        }
        return "Imgs/PlayerHead/sex_" + sex;
    }
}
