/*
 * Logs into the chosen game server. It takes the server from Master in master mode or from SPP
 * otherwise, copies its ID, IP and name into the client and passport data, then posts the user ID,
 * the stored login key and the device ID to the passport login.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 用登录密钥登录选中的游戏服务器
/// </summary>
public static class GameServerLogin
{
    public static void Login(HttpClient.OnResponse cb)
    {
        JsonData server = GameClient.Instance.isMaster ? Master.currentServer : Renbemex.SPP.GetServer(Renbemex.SPP.SelectServerId);
        // With no server selected, no request is sent, and the callback runs at once with a
        // Response built here.
        if (server == null)
        {
            DebugLog.Log("GameServerLogin: no server selected");
            cb(new Response(null, true));
            return;
        }

        // The host and passport fields are set before the request is sent, whether or not the
        // login succeeds.
        GameClient.Instance.m_strHost = server["GS_IP"].ToString();
        UserPassportData.GameServerID = server["GS_ID"].ToString();
        UserPassportData.GameServerIP = server["GS_IP"].ToString();
        UserPassportData.ServerName = server["GS_NAME"].ToString();

        WWWForm form = new WWWForm();
        form.AddField("Uin", UserPassportData.Uin);
        form.AddField("LoginKey", UserPassportData.LoginGameKey);
        form.AddField("Udid", GameClient.Instance.UDID);
        HttpClient.Instance.Request("login.php?do=PassportLogin", form, cb);
    }
}
