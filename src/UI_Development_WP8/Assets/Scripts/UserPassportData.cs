/*
 * Keeps the logged-in account in static fields and mirrors it as a JSON string in PlayerPrefs,
 * under a key chosen by the login entry GameClient reports. Init loads it back. SavePassPort sets
 * the fields, saves them and then raises m_EvSavePassPort. The delete methods blank the account
 * fields and remove one stored entry. Plat and the server fields are neither saved nor loaded
 * here.
 */
using UnityEngine;

/// <summary>
/// 账户信息：保存在 PlayerPrefs 中
/// </summary>
public static class UserPassportData
{
    public static event Callback m_EvSavePassPort;

    public static string Plat = string.Empty;
    public static string Uid = string.Empty;
    public static string Uin = string.Empty;
    public static string UserName = string.Empty;
    public static string AccessToken = string.Empty;
    public static string LoginGameKey = string.Empty;
    public static string GameServerID = string.Empty;
    public static string GameServerIP = string.Empty;
    public static string ServerName = string.Empty;

    // 各登录入口保存账户的键
    private static string Key
    {
        get
        {
            // The checks run in order, so isMaster wins over isPassport; with neither set, the SPP
            // key is used.
            if (GameClient.Instance.isMaster) return "Master_User";
            if (GameClient.Instance.isPassport) return "PassPort";
            return "SPP_User";
        }
    }

    public static void Init()
    {
        string str = PlayerPrefs.GetString(Key, string.Empty);
        if (string.IsNullOrEmpty(str)) return;

        // The stored string must hold all five keys, since the indexer throws on a missing one.
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(str);
        Uid = data["Uid"].ToString();
        Uin = data["Uin"].ToString();
        UserName = data["UserName"].ToString();
        AccessToken = data["AccessToken"].ToString();
        LoginGameKey = data["LoginGameKey"].ToString();
    }

    /// <summary>
    /// 保存登录返回的账户
    /// </summary>
    public static void SavePassPort(string uid, string uin, string userName, string accessToken, string loginGameKey)
    {
        Uid = uid;
        Uin = uin;
        UserName = userName;
        AccessToken = accessToken;
        LoginGameKey = loginGameKey;

        LitJson.JsonData data = new LitJson.JsonData();
        data["Uid"] = uid;
        data["Uin"] = uin;
        data["UserName"] = userName;
        data["AccessToken"] = accessToken;
        data["LoginGameKey"] = loginGameKey;
        PlayerPrefs.SetString(Key, data.ToJson());
        PlayerPrefs.Save();

        // Listeners run after PlayerPrefs.Save, so they see the new account both in the fields and
        // on disk.
        if (m_EvSavePassPort != null) m_EvSavePassPort();
    }

    public static bool hasLoginGameKey()
    {
        return !string.IsNullOrEmpty(LoginGameKey);
    }

    public static void deleteLoginGameKey()
    {
        LoginGameKey = string.Empty;
        // Removes the SPP entry whichever entry Key currently selects.
        Delete("SPP_User");
    }

    public static void deletePassPort()
    {
        Delete("PassPort");
    }

    public static void deleteMaster()
    {
        Delete("Master_User");
        // Also removes Master_Server along with the account.
        PlayerPrefs.DeleteKey("Master_Server");
    }

    public static void deleteSPP()
    {
        Delete("SPP_User");
    }

    private static void Delete(string key)
    {
        // Every delete blanks all five account fields, even when the removed key is not the one
        // Key selects. The fields can then differ from what is stored until Init runs again.
        Uid = Uin = UserName = AccessToken = LoginGameKey = string.Empty;
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
