// Stand-in base for the channel sign-in and billing SDKs (not rebuilt here): each call is written to the console;
// a sign-in answers as a signed-in user, a payment answers unpaid, and a product list answers the products a test
// gives it, else none. Every answer comes on a later frame, as an SDK's does. Not any SDK's code.
using System;
using LitJson;
using UnityEngine;

public static class SdkStandIn
{
    /// <summary>The products a product list answers: none unless a test gives some.</summary>
    public static JsonData Products;
    public const string Token = "standin-token";

    internal static void Log(string call) { Console.WriteLine("[sdk] " + call); }

    // An SDK answers its callback later, as a native message arrives: next frame.
    internal static void Answer<T>(Action<T> cb, T value) { PlayerLoop.Queue(() => cb(value)); }

    internal static JsonData ProductList()
    {
        if (Products != null) return Products;
        JsonData none = new JsonData();
        none.SetJsonType(JsonType.Array);
        return none;
    }

    // A native sign-in without a callback answers by a message to the login screen, as the SDK does.
    internal static void AnswerLogin(string call)
    {
        Log(call);
        PlayerLoop.Queue(() =>
        {
            GameObject login = GameObject.Find("LoginRegisterUI");
            if (login != null) login.SendMessage("masterLoginCallback", Token, SendMessageOptions.DontRequireReceiver);
        });
    }
}

public class ChannelSdk<T> where T : ChannelSdk<T>, new()
{
    private static T s_pobjInstance;
    public static T Instance { get { return s_pobjInstance ?? (s_pobjInstance = new T()); } }
    public static bool m_bInit;
    public static bool m_bInitCompleted;

    private string Name { get { return typeof(T).Name; } }

    public void Init() { SdkStandIn.Log(Name + ".Init"); m_bInit = true; m_bInitCompleted = true; }
    public void Login(Action<int> cb) { SdkStandIn.Log(Name + ".Login"); SdkStandIn.Answer(cb, 0); }
    public void Logout() { SdkStandIn.Log(Name + ".Logout"); }
    public void Logout(Action<int> cb) { SdkStandIn.Log(Name + ".Logout"); SdkStandIn.Answer(cb, 0); }
    public void Pay(string arguments, Action<int> cb) { SdkStandIn.Log(Name + ".Pay " + arguments); SdkStandIn.Answer(cb, 1); }
    public void GetPaymentProducts(Action<JsonData> cb) { SdkStandIn.Log(Name + ".GetPaymentProducts"); SdkStandIn.Answer(cb, SdkStandIn.ProductList()); }
    // No billing order is made here: the order answers nothing, so the payment fails.
    public void GetPaymentOrderId(Action<JsonData> cb) { SdkStandIn.Log(Name + ".GetPaymentOrderId"); SdkStandIn.Answer(cb, (JsonData)null); }
    public void GetPatmentOrderId(Action<JsonData> cb) { GetPaymentOrderId(cb); }
}
