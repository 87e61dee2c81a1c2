/*
 * Wraps an Android Java plugin class behind a lazily created singleton. Each bridged call reads
 * the class's static "platform" object and invokes a Java method by name, passing strings such as
 * the receiving GameObject name and the callback method name. Init also keeps the channel and app
 * credentials in fields. PayChanelInfo and PayChannelProductInfo hold payment channel and product
 * data as strings and refer to each other.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Platform
{
    public class Platform
    {
       
        AndroidJavaClass _adroidjavaclassInstance;  
        /// <summary>
        /// Created on first access and reused afterwards, so the Java class is looked up once per
        /// Platform object.
        /// </summary>
        AndroidJavaClass AdroidjavaclassInstance
        {
            get
            {
                if (_adroidjavaclassInstance == null)
                {
                    _adroidjavaclassInstance = new AndroidJavaClass("com.raldarex.unityplugin.Platform");
                }
                return _adroidjavaclassInstance;
            }
           
        }

        public static Platform instance_;

        string channel_;
        string appId_;
        string appKey_;
        string appSecret_;

        string gameObj;

        public static Platform GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new Platform();


                // The setter writes the static _beInit, so the flag is shared by all Platform
                // objects, not just this one.
                instance_.BeInit = true;
            }

            return instance_;
        }
        public string ReadFile(string fileName) {
            return null;
        }
     
        public void ReadFile(string fileName, string objGame, string callback)
        {
            // The static "platform" object is fetched again on every call; only the Java class
            // itself is cached.
            AndroidJavaObject jo = AdroidjavaclassInstance.GetStatic<AndroidJavaObject>("platform");

            jo.Call("ReadFile", fileName, objGame, callback);
        }

        public void Init(string channel, string appId,string appKey,string appSecret,string gameObj,string callback)
        {
            channel_ = channel;
            appId_ = appId;
            appKey_ = appKey;
            appSecret_ = appSecret;

            this.gameObj = gameObj;

            // Only the credentials and gameObj are kept in fields; the callback name is forwarded
            // but not stored.
            AndroidJavaObject jo = AdroidjavaclassInstance.GetStatic<AndroidJavaObject>("platform");

            jo.Call("Init", channel, appId,appKey,appSecret, gameObj, callback);



        }
        public string getDeviceID() {
            return null;
           
        }
        public void Login(string callback)


        {
            AndroidJavaObject jo = AdroidjavaclassInstance.GetStatic<AndroidJavaObject>("platform");

            jo.Call("Login", callback);
        }
        public void Logout(string callback)
        {
            AndroidJavaObject jo = AdroidjavaclassInstance.GetStatic<AndroidJavaObject>("platform");

            jo.Call("Logout", callback);
        }

        public void InitConfig(string lng, string productID, string msPayUrl, string aliPayUrl)
        {
        }

        public void Pay(string payJsonInfo,string callback)
        {
            AndroidJavaObject jo = AdroidjavaclassInstance.GetStatic<AndroidJavaObject>("platform");

            // The whole payment request travels as a single JSON string built by the caller.
            jo.Call("Pay", payJsonInfo,callback);
        }

        public void Pay(string udid, string userName, string deviceId, PayChannelProductInfo productInfo, string gs, string serverName, Action<string> callback)
        {
            
        }


        public void Quit(string callback)
        {
            AndroidJavaObject jo = AdroidjavaclassInstance.GetStatic<AndroidJavaObject>("platform");

            jo.Call("Quit",callback);
        }

        public void OpenWebview(string strUrl) {
            AndroidJavaObject jo = AdroidjavaclassInstance.GetStatic<AndroidJavaObject>("platform");

            // This Java method name starts with a lowercase letter, unlike the other bridged
            // calls.
            jo.Call("openWebview", strUrl);
        }
        public void ShareWeibo(string strMsg, string appKey, string secret, string redirectUri) { 
        
        }

        public void StartLocalNotification(int min)
        {
        }

        public void EndLocalNotification()
        {
            
        }

        /// <summary>
        /// These are public instance fields, so each Platform object can change its own values.
        /// </summary>
        public string Channel_PassPort = "passport";
        public string Channel_TXWY = "txwy";
        public static bool _beInit = false;
        public bool BeInit
        {
            get
            {
                return _beInit;
            }
            set
            {
                _beInit = value;
            }
        }

    }

    public class PayChanelInfo
    {
        public string appId;
        public string createTime;
        public string gId;
        public string payChannel;
        /// <summary>
        /// Starts empty rather than null, so products can be added without a null check.
        /// </summary>
        public List<PayChannelProductInfo> PayChannelProductInfo = new List<PayChannelProductInfo>();
        public string payType;
        public string pcId;
        public string pcState;
        public string publicKey;
        public string secretKey;
    }

    public class PayChannelProductInfo
    {
        public string gpId;
        /// <summary>
        /// Points back to a PayChanelInfo whose product list can contain this object, forming a
        /// reference cycle.
        /// </summary>
        public PayChanelInfo payChanelInfo;
        public string productCreateDate;
        public string productDefaultCurrency;
        /// <summary>
        /// Price, point and date values are all held as unparsed strings.
        /// </summary>
        public string productDefaultPrice;
        public string productId;
        public string productName;
        public string productPoint;
        public string productState;
        public string productType;

    }
}
