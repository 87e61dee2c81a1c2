/*
 * Holds the passport settings in static fields and talks to the passport server by posting a form
 * to the stored URL plus an action. Init must run first: it stores the values that every Post
 * sends and fetches the server list that backs ServerInfo, GetServer and ServerIDIsValid. Post
 * turns each HTTP reply into a CallbackData (res, errMsg, data) before its caller sees it. Login
 * saves passport data on success, then reshapes the reply for an HttpClient callback.
 */
using UnityEngine;
using LitJson;

namespace Renbemex
{
    /// <summary>
    /// SPP 通行证：服务器列表与 UDID 登录
    /// 通行证的应答：{"res":0,"errMsg":"","data":{}}，res 为 0 表示成功
    /// </summary>
    public static class SPP
    {
        private static string s_strUrl = string.Empty;
        private static string s_strUdid = string.Empty;
        private static string s_strClientType = string.Empty;
        private static string s_strGameName = string.Empty;
        private static string s_strLocale = string.Empty;
        private static string s_strOrigin = string.Empty;
        private static JsonData s_pobjServerInfo;

        /// <summary>
        /// Filled from the list's "current" value whenever the server list arrives, and stays empty
        /// until then.
        /// </summary>
        public static string SelectServerId = string.Empty;

        /// <summary>
        /// 服务器列表，没有取到时为 null
        /// </summary>
        public static JsonData ServerInfo
        {
            get { return s_pobjServerInfo; }
        }

        /// <summary>
        /// 上次登录的服务器（保存在 PlayerPrefs 中）
        /// </summary>
        public static string SaveServerId
        {
            // Reads as empty when nothing has been saved. The setter calls PlayerPrefs.Save so the
            // value is written at once.
            get { return PlayerPrefs.GetString("SPP_Server", string.Empty); }
            set
            {
                PlayerPrefs.SetString("SPP_Server", value);
                PlayerPrefs.Save();
            }
        }

        public static void Init(string url, string udid, string clientType, string gameName, string locale, string origin)
        {
            s_strUrl = url;
            s_strUdid = udid;
            s_strClientType = clientType;
            s_strGameName = gameName;
            s_strLocale = locale;
            s_strOrigin = origin;
            // Cleared before the request, so lookups return null until the new list arrives, or
            // for good if the request fails.
            s_pobjServerInfo = null;

            Post("spp.php?do=GetServerList", delegate(CallbackData ret)
            {
                if (!ret.Success)
                {
                    DebugLog.Log("SPP GetServerList failed: " + ret.errMsg);
                    return;
                }
                s_pobjServerInfo = ret.data;
                SelectServerId = ret.data["current"].ToString();
                // Listeners are told through UISystem only after the list and current id are
                // stored, so ServerInfo is ready when they react.
                UISystem.Instance.BroadcastMessage("OnGetServerList");
            });
        }

        public static bool ServerIDIsValid(string id)
        {
            return GetServer(id) != null;
        }

        public static JsonData GetServer(string id)
        {
            // Scans the "servers" array linearly, comparing each GS_ID as a string. Returns null
            // when no list is loaded or no entry matches.
            if (s_pobjServerInfo == null) return null;
            JsonData servers = s_pobjServerInfo["servers"];
            for (int i = 0; i < servers.Count; i++)
            {
                if (servers[i]["GS_ID"].ToString() == id) return servers[i];
            }
            return null;
        }

        public static void LoginByUdid(HttpClient.OnResponse cb)
        {
            Login("spp.php?do=LoginByUdid", cb);
        }

        /// <summary>
        /// 通行证登录，成功时保存登录密钥；新的账户返回成功但没有数据
        /// </summary>
        public static void Login(string action, HttpClient.OnResponse cb)
        {
            Post(action, delegate(CallbackData ret)
            {
                // A new account succeeds with no data, so nothing is saved but the callback still
                // reports success.
                if (ret.Success && ret.data != null)
                {
                    UserPassportData.SavePassPort(ret.data["Uid"].ToString(), ret.data["Uid"].ToString(),
                        ret.data["UserName"].ToString(), string.Empty, ret.data["LoginKey"].ToString());
                }

                if (ret.WWWError)
                {
                    // A transport failure is reported the way HttpClient reports one: no body and
                    // the network-error flag set.
                    cb(new Response(null, true));
                    return;
                }
                JsonData body = new JsonData();
                // status is 1 when the passport call succeeded, else 0, and errMsg becomes the
                // message.
                body["status"] = ret.Success ? 1 : 0;
                body["data"] = ret.data;
                body["message"] = ret.errMsg;
                cb(new Response(body, false));
            });
        }

        private static void Post(string action, System.Action<CallbackData> cb)
        {
            WWWForm form = new WWWForm();
            form.AddField("udid", s_strUdid);
            form.AddField("clienttype", s_strClientType);
            form.AddField("gamename", s_strGameName);
            form.AddField("locale", s_strLocale);
            form.AddField("origin", s_strOrigin);

            // SppParam is appended right after the action, so the action already carries the query
            // string, e.g. "spp.php?do=GetServerList".
            HttpClient.Instance.RequestUrl(s_strUrl + action + GameClient.Instance.SppParam, form, delegate(Response ret)
            {
                CallbackData data = new CallbackData();
                // Fields are filled only when the body has "res". Otherwise the callback gets a
                // CallbackData left at its defaults.
                if (!ret.NetError && ret.Body.Contains("res"))
                {
                    data.res = int.Parse(ret.Body["res"].ToString());
                    data.errMsg = ret.Body.Contains("errMsg") ? ret.Body["errMsg"].ToString() : string.Empty;
                    data.data = ret.Body.Contains("data") ? ret.Body["data"] : null;
                }
                cb(data);
            });
        }
    }
}
