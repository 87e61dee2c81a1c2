// Stand-ins for the channel sign-in and billing SDKs this client calls (not rebuilt here): the shared members
// come from ChannelSdk; the rest are written here, each writing its call to the console. Not any SDK's code.
using System;
using LitJson;

public class AnzhiSDK : ChannelSdk<AnzhiSDK> { }
public class BaiduDkSDK : ChannelSdk<BaiduDkSDK> { }
public class BaiduSDK : ChannelSdk<BaiduSDK> { }
public class DownjoySDK : ChannelSdk<DownjoySDK> { }
public class HuaweiSDK : ChannelSdk<HuaweiSDK> { }
public class LenovoSDK : ChannelSdk<LenovoSDK> { }
public class MeizuSDK : ChannelSdk<MeizuSDK> { }
public class OppoSDK : ChannelSdk<OppoSDK> { }
public class P91SDK : ChannelSdk<P91SDK> { }
public class WDJSDK : ChannelSdk<WDJSDK> { }
public class XiaoMiSDK : ChannelSdk<XiaoMiSDK> { }

public class P360SDK : ChannelSdk<P360SDK>
{
    public static bool isFromLogout;
}

public class TxwySDK : ChannelSdk<TxwySDK>
{
    public int m_n32LoingCount;
}

public class KudongSDK : ChannelSdk<KudongSDK>
{
    public void SendServerId(string serverId) { SdkStandIn.Log("KudongSDK.SendServerId " + serverId); }
}

public class VivoSDK : ChannelSdk<VivoSDK>
{
    public string orderDesc = string.Empty;
    public void GetVivoOrder(string cpOrder, string orderAccessNo, string price, string name, Action<JsonData> cb)
    {
        SdkStandIn.Log("VivoSDK.GetVivoOrder " + cpOrder);
        SdkStandIn.Answer(cb, (JsonData)null);
    }
}

public class HaimaSdk : ChannelSdk<HaimaSdk>
{
    public void exchangeGoods(string price, int iap, string billno) { SdkStandIn.Log("HaimaSdk.exchangeGoods " + billno); }
}

public class XySdk : ChannelSdk<XySdk>
{
    public static void loginQuickly() { SdkStandIn.AnswerLogin("XySdk.loginQuickly"); }
    public static void exchangeGoods(string price, string billno) { SdkStandIn.Log("XySdk.exchangeGoods " + billno); }
}

public class UCSDK : ChannelSdk<UCSDK>
{
    public bool Inited { get { return m_bInitCompleted; } }
    public bool Uninited { get { return !m_bInit; } }
}

public static class AsSdk
{
    public static void initSDK() { SdkStandIn.Log("AsSdk.initSDK"); }
    public static void loginQuickly() { SdkStandIn.AnswerLogin("AsSdk.loginQuickly"); }
    public static void exchangeGoods(int price, string billno, string name, string account, int count) { SdkStandIn.Log("AsSdk.exchangeGoods " + billno); }
}

public static class KYPlugin
{
    public static void loginQuickly() { SdkStandIn.AnswerLogin("KYPlugin.loginQuickly"); }
    public static void showPayView(string billno, string amount, string appId, string callbackInfo, string itemName, string key, string payway) { SdkStandIn.Log("KYPlugin.showPayView " + billno); }
}

public static class Bonjour
{
    public static void showLoginView() { SdkStandIn.AnswerLogin("Bonjour.showLoginView"); }
    public static void exchangeGoods(double price, string billno, string name, string roleId, int zoneId) { SdkStandIn.Log("Bonjour.exchangeGoods " + billno); }
}

public static class SdkConector_91ios
{
    public static void NdLoginEx() { SdkStandIn.AnswerLogin("SdkConector_91ios.NdLoginEx"); }
    public static void NdShowToolBar(int place) { SdkStandIn.Log("SdkConector_91ios.NdShowToolBar " + place); }
    public static void NdUniPayAsyn(string serial, string productId, string productName, float price, int count, string serverId) { SdkStandIn.Log("SdkConector_91ios.NdUniPayAsyn " + productId); }
}

public static class TxwySDKIOS
{
    public static void OnBtnLoginClick() { SdkStandIn.AnswerLogin("TxwySDKIOS.OnBtnLoginClick"); }
}

public static class UCConfig
{
    public static bool debugMode = false;
    public static int logLevel = 0;
    public static int cpid = 0;
    public static int gameid = 0;
    public static int serverid = 0;
    public static string servername = string.Empty;
    public static bool enablePayHistory = true;
    public static bool enableLogout = true;
    public static bool haveSentLoginData = false;
}

public static class UCGameSdk
{
    public static void initSDK(bool debugMode, int logLevel, int cpId, int gameId, int serverId, string serverName, bool enablePayHistory, bool enableLogout)
    {
        SdkStandIn.Log("UCGameSdk.initSDK");
        UCSDK.Instance.Init();
    }
    public static void login(bool enableGameAccount, string gameAccountTitle) { SdkStandIn.AnswerLogin("UCGameSdk.login"); }
    public static void logout() { SdkStandIn.Log("UCGameSdk.logout"); }
    public static void exitSDK() { SdkStandIn.Log("UCGameSdk.exitSDK"); }
    public static void notifyZone(string zoneName, string roleId, string roleName) { SdkStandIn.Log("UCGameSdk.notifyZone " + zoneName); }
    public static void submitExtendData(string type, string data) { SdkStandIn.Log("UCGameSdk.submitExtendData " + type); }
    public static void pay(bool customPay, float amount, int serverId, string roleId, string roleName, string grade, string payId, string notifyUrl) { SdkStandIn.Log("UCGameSdk.pay " + payId); }
}
