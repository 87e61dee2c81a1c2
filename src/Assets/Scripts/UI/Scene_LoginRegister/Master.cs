/*
 * Posts the channel, token and device id to the master server's login endpoint. When the reply
 * succeeds and carries a current server, it keeps that server in currentServer, saves the passport
 * fields and stores the server's GS_ID in PlayerPrefs. The callback runs afterwards in every case,
 * so callers also see failures.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Master 登录：渠道 SDK 登录后向 master 服务器换取账户与服务器
/// </summary>
public static class Master
{
    public static JsonData currentServer;

    public static void Login(HttpClient.OnResponse cb)
    {
        // Sends an empty token.
        Login(cb, string.Empty);
    }

    public static void Login(HttpClient.OnResponse cb, string token)
    {
        WWWForm form = new WWWForm();
        form.AddField("plat", GameClient.Instance.m_strChannel);
        form.AddField("token", token);
        form.AddField("udid", GameClient.Instance.UDID);

        HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=Login" + GameClient.Instance.Param, form, delegate(Response ret)
        {
            if (ret.Success && ret.Data.Contains("current"))
            {
                currentServer = ret.Data["current"];
                UserPassportData.SavePassPort(ret.Data["Uid"].ToString(), ret.Data["Uin"].ToString(),
                    ret.Data["Uin"].ToString(), token, ret.Data["LoginKey"].ToString());
                PlayerPrefs.SetString("Master_Server", currentServer["GS_ID"].ToString());
            }
            cb(ret);
        });
    }
}
