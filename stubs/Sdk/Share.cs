// Stand-ins for the share SDK (cn.sharesdk.unity3d.ShareSDK, not rebuilt here: each call is written to the
// console) and for MiniJSON's jsonEncode, which really encodes on System.Text.Json.
using System;
using System.Collections;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo = 1, TencentWeibo = 2, WeChat = 22 }
    public enum ResponseState { Begin, Success, Fail, Cancel }

    public static class ShareSDK
    {
        public static void setCallbackObjectName(string name) { Console.WriteLine("[share] setCallbackObjectName " + name); }
        public static void open(string appKey) { Console.WriteLine("[share] open"); }
        public static void setPlatformConfig(PlatformType type, Hashtable config) { Console.WriteLine("[share] setPlatformConfig " + type); }
    }
}

public static class MiniJSON
{
    public static string jsonEncode(object json) { return System.Text.Json.JsonSerializer.Serialize(json); }
}
