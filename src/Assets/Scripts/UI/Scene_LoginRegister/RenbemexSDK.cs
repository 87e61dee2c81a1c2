/*
 * Wraps third-party account login and small UI helpers. Facebook authorization goes through the
 * platform plugin, and game login goes through SPP with the result reduced to an int. The
 * remaining methods open a message box or a web view.
 */
using UnityEngine;

/// <summary>
/// Renbemex SDK：第三方账户登录、提示框、分享与网页
/// </summary>
public class RenbemexSDK : Singleton<RenbemexSDK>
{
    /// <summary>
    /// Facebook 授权由平台插件完成，插件的应答经 PlatformCallback 交给 cb
    /// </summary>
    public void GetOAuth_Facebook(CallbackInt cb)
    {
        // The delegate is stored before Login starts, so the plugin's reply can find it.
        PlatformCallback.GetInstance().FacebookLoginDelegate = cb;
        Platform.Platform.GetInstance().Login("facebookLoginCallback");
    }

    public void LoginGameByFacebook(CallbackInt cb)
    {
        // Success becomes 0 and any failure becomes 1.
        Renbemex.SPP.Login("spp.php?do=LoginByFacebook", delegate(Response ret) { cb(ret.Success ? 0 : 1); });
    }

    public void LoginGameByVK(CallbackInt cb)
    {
        Renbemex.SPP.Login("spp.php?do=LoginByVK", delegate(Response ret) { cb(ret.Success ? 0 : 1); });
    }

    public static void ShowAlphaMsgBox(string textId)
    {
        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
        {
            layer.GetComponent<Alpha_MsgBox>().Init(textId, "dialog_sclose");
        });
    }

    /// <summary>
    /// 分享数据：这部分代码不带分享内容
    /// </summary>
    public static void ShareData()
    {
    }

    public static void OpenWebView(string url, GameObject obj)
    {
        Platform.Platform.GetInstance().OpenWebview(url);
    }
}
