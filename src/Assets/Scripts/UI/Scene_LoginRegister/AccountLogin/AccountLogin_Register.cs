using UnityEngine;

/// <summary>
/// 设置昵称
/// </summary>
public class AccountLogin_Register : MonoBehaviour
{
    /// <summary>
    /// 登录后还没有昵称：打开设置昵称界面
    /// </summary>
    public static void Flashback(GameObject layer)
    {
        UISystem.Instance.CreateLayer("LoginRegister/AccountLogin/AccountLogin_Register");
    }
}
