/*
 * Acts as the single persistent Unity object that starts the client, holds its configuration and
 * routes app-wide events. On Awake the one surviving instance asks the platform layer to read
 * config.cfg, and readFileCallback fills in URLs and names, then resolves the login entry and
 * channel SDK from the channel strings before raising configLoaded. The Start_ coroutine waits for
 * that flag and then brings up the game subsystems, the channel SDK, the HTTP error handlers, the
 * HTML engine and analytics, in a fixed order. Later, HTTP filters, scene loads, logout,
 * patch-version checks, throttled asset unloading and local notifications all work through the
 * fields set here.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Renbemex;
using LitJson;
using HTMLEngine;
using Connector;

/// <summary>
/// The object is kept alive across scene loads, so its fields hold client state for the whole
/// session.
/// </summary>
public class GameClient : MonoBehaviour
{
    private AndroidJavaClass commonUtilAndroidClasss = null;
    private AndroidJavaObject mainActivity = null;
    // android
    private AndroidJavaClass jc = null;
    // android
    private AndroidJavaObject m_objPlugin = null;
    /// <summary>
    /// Fetched lazily on first use: the static "platform" field of the Java plugin class is read
    /// once and cached, so the notification methods below reuse one Java object.
    /// </summary>
    public AndroidJavaObject Plugin
    {
        get 
        {
            if (m_objPlugin == null)
            {
                m_objPlugin = new AndroidJavaClass(
                    "com.raldarex.unityplugin.Platform")
                    .GetStatic<AndroidJavaObject>("platform");
            }
            return m_objPlugin;
        }
    }

    /// <summary>
    /// Picks which login backend the client uses. readFileCallback sets it from the Channel string,
    /// and the isPassport, isMaster and isSpp checks read it.
    /// </summary>
    public enum LoginEntry
    {
        Passport,
        Master,
        Spp
    }
    public LoginEntry m_eLoginEngry = LoginEntry.Spp;

    /// <summary>
    /// These are bit flags with values 1 and 2, so m_ePassportPlatforms can hold both at once and
    /// is tested with a bitwise AND.
    /// </summary>
    public enum PassportPlatform
    {
        None = 0,
        Facebook = 1 << 0,
        VK = 1 << 1,		//vkontakte
    }
    /// <summary>
    /// Only one value is active at a time. GetMasterEChannel maps the configured channel string to
    /// one of these, and any string it does not know gives None.
    /// </summary>
    public enum MasterPlatform
    {
        None,
        QQ_MSDK,
        WeiXin,
        YKH,
        UC,
        KY,
        Android91,
        Android360,
        BaiduDk,
        XiaoMi,
        LenovoStore,
        Oppo,
        WDJ,
        IOS_91,
        PP,
        DL,
        IOS_TXWY,
        TXWY,
        As,
        Xy,
        Anzhi,
        Huawei,
        Meizu,
        Vivo,
        Kudong,
        Baidu,
        MELVOFEN,
        IOS_MELVOFEN
    }
    /// <summary>
    /// Not read anywhere in the code shown here.
    /// </summary>
    public int hycltver = 3;
    /// <summary>
    /// This default lasts only until a config file is parsed, and then GetMasterEChannel replaces
    /// it, or sets None when the login entry is not Master.
    /// </summary>
    public MasterPlatform m_eMasterPlatforms = MasterPlatform.UC;

    public enum SppLoginSdkPlatform
    {
        None,
        Haima
    }
    public SppLoginSdkPlatform m_eSppLoginSdkPlatforms = SppLoginSdkPlatform.Haima;
    
    public PassportPlatform m_ePassportPlatforms;            // 使用何种Passport运营平台

    public bool m_bOpenMTA = false;                                     // 是否打开MTA
    public string m_strPassPortLoginURL = "http://spp.gamehub.example/";    // Passport登陆URL
    public string m_strPassPortPayURL = "http://im.paygate-one.example/pp/";
    public string m_strMasterLoginURL = "http://master.gamehub.example/";    // master登陆URL
    public string m_strPleasureGroundURL = "http://lucky.wp.leisure-zone.example/";    // 休闲玩法URL
    public string m_strHost = string.Empty;         // Host
    public string m_strGameName = "HXHY_WP8_CHS";              // 游戏名：TW GL
    public string m_strOrigin = "WP8";               // 平台：IOS Android WinPhone8
    public string m_strLocale = "ZH_CN_HY";            // 地区：CHS CHT ENG JPN TR
    public string m_strLanguage = "chs";   // 当前语言：chs cht eng jpn tr

    public string m_strClientType = "wp8";          // 平台，android／ios／winphone
    public string m_strChannel = "TXWY";            // 渠道
    public string SppLoginSdk = "TXWY";            // SppSdk

    public bool m_bDebugPlat = false;                                   // 调试运营逻辑
    public bool m_bUseFakeUDID = false;                                 // 使用假UDID
    public bool m_bQuitIfUpdateFailed = false;                          // 强制升级目录更新失败是否退出游戏

    public bool m_bLocalTest = false;                                    // 本地测试开关，设置false后，所有热控开关无效
    public bool m_bEditorLoadLocalPackages = true;                      // 编辑器是否加载本地包
    public bool m_bEditorForcePlesureGround = false;                    // 强制开启休闲玩法
	public bool m_bEditorUsePatch = false;                              // 是否启用补丁包
    public bool m_bGuideStepSimulate = false;                           // 开启新手引导模拟
    public bool m_bFakeVIP = false;                                     // 开启VIP功能（14必开）

    public string m_strGameVersion = "1.2.0";                           // 游戏详细版本号
    public string m_strGameFullVersion = string.Empty;                  // 游戏详细版本号pp返回整合
    public string m_strBuildTime = "2013-07-31 20:30:00";               // 打包时间

    public string m_strSupportEmail = "support@gamehub.example";           // 支持邮件
    public string m_strPayCenterPID = "HY-WP8-CHS-REUP";                // 支付中心ProductID
    public string m_strPayCenterUrl = string.Empty;                     // 支付中心商品信息获取URL
    public string m_strReceiptUrl = string.Empty;                       // 票据上报URL
    public string m_strPayListUrl = "http://pay.paycenter.example/channels/wp8/list.php";
    public string m_strAliDoPayUrl = "http://pay.paycenter.example/channels/alipay/pay.php";
    public string m_strALIPayListUrl = "http://pay.paycenter.example/channels/alipay/list.php?product_id=HY-DROID-CHS&lng=CHS&channel_id=ALIPAY_WEB";
    public string m_strChanelInfoUrl = "http://pay.paycenter.example/web/clients/channelswitch.php?platform=wp";

    public string m_strUmengKey = string.Empty;                         // 友盟送积分平台 AndroidKey
    public string m_strUmengChannel = string.Empty;                     // 友盟送积分平台 AndroidChannel
    public string m_appver = string.Empty;

    public string m_strSinaAppKey = "SINA_APP_KEY";
    public string m_strSinaAppSectret = "SINA_APP_SECRET";
    public string m_strSinaRedirectUrl = "http://t0.gamehub.example/weibo.php";

    public int m_n32MapStageNum = 10;

    public float m_fGCInterval = 30.0f;

    /// <summary>
    /// Holds realtimeSinceStartup as it was at the last unload, so GC(false) can skip frames until
    /// m_fGCInterval seconds have passed.
    /// </summary>
    protected float m_fLastGCTime = 0;

    public string m_deviceMac = string.Empty;

    public enum UpgradeType
    {
        FullClient,
        StaticUpgrading,
        DynamicUpgrading
    }
    public string m_strTestUDID = string.Empty;
    public UpgradeType m_eUpgradeType = UpgradeType.StaticUpgrading;

    public string m_strTestUserName = string.Empty;
    public string m_strTestPassword = "TEST_PASSWORD";
    public bool m_bConnectTcp = true;
    //////////////////
    // 平台接口
    [SerializeField]
    public enum PlatType
    {
        Plat_TXWY,
        Plat_Kingsoft
    }
    public PlatType m_PlatType = PlatType.Plat_TXWY;
    /// <summary>
    /// Created lazily by the Utils property.
    /// </summary>
    protected Connector.Connector m_pobjPlugin = null;
    protected HttpClient.OnResponse m_pfunLoginCallback = null;

    /// <summary>
    /// Holds the patch version last reported by the server. MessageFilter updates it, while
    /// m_n32LocalHttpVersion holds the version already applied and saved under PlayerPrefs
    /// "PatchVersion".
    /// </summary>
    protected int m_n32HttpVersion;
    protected int m_n32LocalHttpVersion;

    /// <summary>
    /// Starts as true, so server version reports cannot trigger an update scene until
    /// UppdatePatchVersion sets it to false. Logout sets it back to true.
    /// </summary>
    protected bool m_bUpdating = true;
	public bool QuitIfUpdateFailed
	{
		get { return m_bQuitIfUpdateFailed; }
	}

    public bool IsLocalTest
    {
        // This can only be true inside the editor, so the flag has no effect in a device build.
        get { return Application.isEditor && m_bLocalTest; }
    }

    public bool EditorNotUsePatch
    {
        // Outside the editor this is always false.
        get { return Application.isEditor && !m_bEditorUsePatch; }
    }

    public bool isPassport
    {
        get { return m_eLoginEngry == LoginEntry.Passport; }
    }

    public bool isMaster
    {
        get { return m_eLoginEngry == LoginEntry.Master; }
    }

    public bool isSpp
    {
        get { return m_eLoginEngry == LoginEntry.Spp; }
    }

    /// <summary>
    /// Matches only when the Passport login entry is active. Example: with flags 3 (both bits set),
    /// hasPlatform of the value-2 flag gives 3 &amp; 2 = 2, which is non-zero, so the result is
    /// true.
    /// </summary>
    public bool hasPlatform(PassportPlatform platform)
    {
        return isPassport && (m_ePassportPlatforms & platform) != 0;
    }

    /// <summary>
    /// Both this overload and the SPP one combine an equality check with the login entry, so each
    /// of them returns false when that entry is not active.
    /// </summary>
    public bool hasPlatform(MasterPlatform platform)
    { 
        return isMaster && (m_eMasterPlatforms == platform);
    }

    public bool hasPlatform(SppLoginSdkPlatform platform)
    {
        return isSpp && (m_eSppLoginSdkPlatforms == platform);
    }

    public string Param
    {
        get
        {
            // The build time is URL-escaped because it contains spaces and colons, while the other
            // values are appended raw. With the defaults this begins
            // "&OpenCardChip=1&phpp=WP8&phpl=ZH_CN_HY&pvc=1.2.0&pvb=".
            return "&OpenCardChip=1&phpp=" + m_strOrigin + "&phpl=" + m_strLocale
                + "&pvc=" + m_strGameVersion + "&pvb=" + WWW.EscapeURL(m_strBuildTime);
        }
    }

    public string SppParam
    {
        get
        {
            return "&myp=" + m_strOrigin + "&myl=" + m_strLocale;
        }
    }

    public string AccountLoginUrl
    {
        // SPP login also falls through to the passport URL here, because only Master selects a
        // different address.
        get { return isMaster ? m_strMasterLoginURL : m_strPassPortLoginURL; }
    }

    //////////////////
    // Note:获取设备的UDID，android与ios有区别，请查阅具体文档
    public string UDID
    {
        get
        {
            // The test UDID is returned even when it is empty, so m_strTestUDID must be set
            // whenever m_bUseFakeUDID is on.
            if (m_bUseFakeUDID)
            {
                return m_strTestUDID;
            }
            return SystemInfo.deviceUniqueIdentifier;
        }
    }

    public bool DynamicUpgrading
    {
        get { return m_eUpgradeType == UpgradeType.DynamicUpgrading; }
    }
    public bool FullClient
    {
        get { return m_eUpgradeType == UpgradeType.FullClient; }
    }
    public Connector.Connector Utils
    {
        get
        {
            if (m_pobjPlugin == null)
            {
                m_pobjPlugin = new Connector.Connector();
            }
            return m_pobjPlugin;
        }
    }

    // 加载http版本号
    public int HttpVersion
    {
        get { return m_n32HttpVersion; }
    }

    public int LocalHttpVersion
    {
        get { return m_n32LocalHttpVersion; }
    }

    public bool HasNewVersion
    {
        // Both values start at -1 when no patch has been saved. Example: saved version 5 with the
        // server reporting 6 makes this true until UppdatePatchVersion copies 6 into the local
        // value.
        get { return m_n32HttpVersion != m_n32LocalHttpVersion; }
    }

    /// <summary>
    /// configStartLoad keeps LoadConfig from starting a second read. configLoaded is raised by
    /// readFileCallback whether or not parsing worked, so Start_ never waits forever.
    /// </summary>
    protected bool configStartLoad = false;
    public bool configLoaded = false;

    private bool m_bUmengInited = false;

    private static GameClient _instance = null;

    /// <summary>
    ///  GameClient 实例
    /// </summary>
    public static GameClient Instance
    {
        // Uses the existing scene component if there is one, and otherwise creates a host object.
        // The object is renamed "GameClient" because ReadFile and ShareSDK are handed that name as
        // their callback target.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(
                    typeof(GameClient)) as GameClient;
                if (_instance == null)
                {
                    GameObject obj = new GameObject();
                    _instance = obj.AddComponent<GameClient>();
                }
                _instance.gameObject.name = "GameClient";
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// 有效性检查
    /// </summary>
    private void Awake()
    {
        // Reading Instance here binds the first GameClient to wake up. Any later copy, for example
        // one placed in a scene that is loaded again, removes its whole GameObject before it can
        // load config a second time.
        if (Instance != this)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        LoadConfig();
    }

    void Start()
    {
        StartCoroutine(Start_());
    }

    /// <summary>
    /// Notifications are cancelled first so that none scheduled by an earlier pause or quit fire
    /// while the game is open.
    /// </summary>
    IEnumerator Start_()
    { 
        // 停止推送
        CancelNotification();

        // Yields one frame at a time until readFileCallback has run, because the channel, login
        // entry and URLs it sets are needed by the SDK and SPP setup below.
        while (!configLoaded)
        {
            yield return null;
        }

        if (!Application.isPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Sets the running frame rate of 30.
        SetFPS(false);

        Application.RegisterLogCallback(new Application.LogCallback(HandleLog)); 
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Initialises the Loom helper before the subsystems that follow.
        Loom.Current.Init();

        // aduio init
        AudioSystem.Instance.Init();

        // language
        LanguageSystem.Instance.Init();

        // 基本资源信息及账户初始化
        UserPassportData.Init();

        // 功能开关
        FunctionCtlSystem.Init();

        // 初始化PVE关卡的对话数据
        StageIntroLevelSystem.Init();

        // platform init
        InitPlatformSDK();

        // Both versions are reset to -1 and then replaced by the saved patch version if one
        // exists, so HasNewVersion starts out false.
        m_n32HttpVersion = -1;
        m_n32LocalHttpVersion = -1;

        if (PlayerPrefs.HasKey("PatchVersion"))
        {
            m_n32HttpVersion = PlayerPrefs.GetInt("PatchVersion");
            m_n32LocalHttpVersion = m_n32HttpVersion;
        }

        // These handlers must be in place before any request goes out: the two error handlers show
        // message boxes and the filter checks every response for achievements and a new patch
        // version.
        HttpClient.Instance.SetErrorHandler(new HttpClient.OnResponse(ErrorHandler));
        HttpClient.Instance.SetErrorHandler2(new HttpClient.OnResponse2(ErrorHandler2));
        HttpClient.Instance.SetFilter(new HttpClient.OnResponse(MessageFilter));

        if (UISystem.Instance == null)
        {
            DebugLog.LogError("UISystem Init Error");
        }

        // HTML Engine初始化
        HtEngine.RegisterLogger(new HTMLEngine.Unity3D.Unity3DLogger());
        // Only HTML-engine messages at Error level are logged.
        HtEngine.LogLevel = HtLogLevel.Error;
        HtEngine.RegisterDevice(new HTMLEngine.NGUI.NGUIDevice());
        HtEngine.DefaultFontFace = "Font_chat_common";
        HtEngine.DefaultFontSize = 31;

        // SPP 环境初始化
        if (isSpp)
            Renbemex.SPP.Init(m_strPassPortLoginURL, UDID, m_strClientType, m_strGameName, m_strLocale, m_strOrigin);
        

		DebugLog.Log("UDID "+UDID);

        // Each time passport data is saved, the MAT user ID is updated on the next frame with the
        // current Uid.
        UserPassportData.m_EvSavePassPort += delegate()
        {
            Instance.NextTick(() => { MATPlugins.MATSetUserID(UserPassportData.Uid); });
        };

        // This runs after the config has been read, so it overrides any "Plat" value that
        // readFileCallback stored.
        UserPassportData.Plat = m_strGameName;

        // The key marks that the game has been started at least once, and it is written only on
        // the first run.
        if (!PlayerPrefs.HasKey("InstallGame"))
            PlayerPrefs.SetString("InstallGame", "true");

        // Analytics and sharing start last, because they use the key, channel and share settings
        // loaded from config.
        InitUmeng();
        InitShareSDK();
    }

    protected void SetFPS(bool isPause)
    {
        // 1 fps while paused, to save power in the background, and 30 fps while running.
        Application.targetFrameRate = isPause ? 1 : 30;
    }

    void OnApplicationPause(bool isPause)
    { 
      Instance.SetFPS(isPause);

        // Pending notifications are always cleared first. On pause a new set is scheduled from the
        // current time, so resuming leaves none queued.
        Instance.CancelNotification();

        if (isPause)
        {
            Instance.SetNotification();
        }
        else
        {
            if (Instance.hasPlatform(MasterPlatform.Android91))
            {
            }
        }
    }

    /// <summary>
    /// The message connection is closed before the notifications are rescheduled and the channel
    /// SDK is asked to exit.
    /// </summary>
    void OnApplicationQuit()
    {
        // 关闭银河训练营的连接
        MsgHandler.Instance.Close();

        // 停止推送
        Instance.CancelNotification();

        Instance.SetNotification();

        Instance.QuitPlatform();
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Only errors and exceptions are reported to the server. Plain logs and warnings are
        // ignored.
        if(type == LogType.Error || type == LogType.Exception)
        {
            string error = "HandleLog " + logString + "\n" + stackTrace;
            DebugLog.Log(error);

            // Errors whose stack trace mentions WinRTBridge, or whose message contains "Closing
            // file", are logged on the device but never sent.
            if (stackTrace.LastIndexOf("WinRTBridge") != -1
                || logString.IndexOf("Closing file") != -1)
            {
                return;
            }

            // The nickname stays empty when no user info has been loaded yet, for example for
            // errors raised before login.
            string nickName = string.Empty;
            if (UserData.Instance.Info != null)
            {
                nickName = UserData.Instance.Info.NickName;
            }

            WWWForm form = new WWWForm();
            form.AddField("plat", m_strClientType);
            form.AddField("gamename", m_strGameName);
            form.AddField("origin", m_strOrigin);
            form.AddField("gs", m_strHost);
            form.AddField("nick", nickName);
            form.AddField("error", error);

            HttpClient.Instance.RequestUrl("http://203.0.113.72/client/log.php", form);
        }
    }
    /// <summary>
    /// Called once a patch has been applied. It allows version checks again and saves the server
    /// version as the applied one, so HasNewVersion becomes false and the version survives a
    /// restart.
    /// </summary>
    public void UppdatePatchVersion() 
    {
        m_bUpdating = false;
        m_n32LocalHttpVersion = m_n32HttpVersion;

        PlayerPrefs.SetInt("PatchVersion", m_n32HttpVersion);
        PlayerPrefs.Save();
    }

    public void GC()
    {
        GC(false);
    }

    /// <summary>
    /// GC(false) unloads unused assets at most once per m_fGCInterval seconds (30 by default).
    /// GC(true) unloads straight away and also runs a managed collection.
    /// </summary>
    public void GC(bool bForce)
    {
        if ((Time.realtimeSinceStartup - m_fLastGCTime) > m_fGCInterval || bForce)
        {
            ImmediateGC();
        }
        if (bForce)
            System.GC.Collect();
    }

    public void ImmediateGC()
    {
        // The timestamp is set before unloading, so a forced call also restarts the interval.
        m_fLastGCTime = Time.realtimeSinceStartup;

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Starts from the device clock and is moved forward each frame. The ServerTime setter lets a
    /// server value replace it, and it then keeps advancing from there.
    /// </summary>
    private DateTime m_objServerTime = DateTime.Now;

    void Update()
    {
        // Uses scaled deltaTime, so the clock advances more slowly when the game slows time.
        m_objServerTime = m_objServerTime.AddSeconds(Time.deltaTime);
        UISystem.Instance.OnUpdate();

        // Asset unloading and the user info refresh are skipped during battle.
        if (!UserData.Instance.InBattle)
        {
            GC();

            // User info is refreshed only after the player presses something once it has gone
            // stale, not on a timer.
            if (Input.anyKeyDown && UserData.Instance.UserInfoTimeout)
            {
                UserData.Instance.RequestUserInfo();
            }
        }

    }

    void PreChangeScene()
    {
        UISystem.Instance.OnPreChangeScene();
    }

    void PostChangeScene()
    {
        UISystem.Instance.OnPostChangeScene();
    }

    /// <summary>
    /// Unity calls this after each level load. It completes the pre/post pair that LoadScene starts
    /// with PreChangeScene.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        PostChangeScene();
    }

    public void LoadScene(string sceneName)
    {
        // A second request while UISystem is still changing is dropped with a warning, so the
        // pre-change and post-change hooks stay paired.
        if (UISystem.Instance.InChanging)
        {
            DebugLog.LogWarning("Don't load scene when another load operation in progress!");
            return;
        }
        PreChangeScene();
        Application.LoadLevelAsync(sceneName);
    }

    /// <summary>
    /// A delay of exactly 0 still waits one frame before the callback runs, which is why
    /// NextTick(func) defers the call rather than running it at once.
    /// </summary>
    protected static IEnumerator DelayCall(Callback cb, float delay)
    {
        if (delay == 0f)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }
        cb();
    }

    protected static IEnumerator DelayCall(CallbackInt cb, int ret, float delay)
    {
        if (delay == 0f)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }
        cb(ret);
    }

    /// <summary>
    /// A null callback is ignored, and no coroutine is started for it.
    /// </summary>
    public void NextTick(CallbackInt func, int ret, float delay)
    {
        if (func != null)
        {
            StartCoroutine(DelayCall(func, ret, delay));
        }
    }

    public void NextTick(Callback func)
    {
        NextTick(func, 0f);
    }

    public void NextTick(Callback func, float delay)
    {
        if (func != null)
        {
            StartCoroutine(DelayCall(func, delay));
        }
    }

    /// <summary>
    /// When this is true, a logout reported by the native SDK through logOutCallBack also logs out
    /// the game. Setting it to false makes those reports have no effect.
    /// </summary>
    bool logoutBySDK =true;
    public bool LogoutBySDK
    {
        get { return logoutBySDK; }
        set { logoutBySDK = value; }
    }

    /// <summary>
    /// The order matters: the battle state and the stored credentials for the active login entry
    /// are cleared first, then user data, the socket connection, chat, guide state and cookies, and
    /// only then is the login scene loaded. m_bUpdating is set to true so that a version report
    /// arriving in the meantime cannot send the client to the update scene.
    /// </summary>
    public void Logout()
    {
        BattleGround.Reset();

        m_bUpdating = true;

        if (isPassport)
        {
            UserPassportData.deletePassPort();
            
        }
        else if (isMaster)
        {
            UserPassportData.deleteMaster();
            // On Master logins the channel SDK is also told to log out, after the saved
            // credentials are deleted.
            LogoutPlatform();
        }
        else if (isSpp)
        {
            UserPassportData.deleteSPP();
        }

        UserData.Instance.Clear();
        MsgHandler.Instance.Disconnect();
        ChatCenter.Instance.ClearChat();

        GuideSystem.Instance.Clear();

		HttpClient.Instance.ClearCookie();

		Instance.LoadScene("login");
    }

    /// <summary>
    /// Shared by both error handlers, so at most one network error box is open at a time. It is
    /// cleared only by the box's close callback.
    /// </summary>
    protected bool m_bHasErrorBox = false;

    void ErrorHandler(Response ret)
    { 
        // Responses that arrive while a box is already showing are dropped, so no message is shown
        // for them.
        if (m_bHasErrorBox) return;
  
        m_bHasErrorBox = true;
        UISystem.Instance.CreateMessageBox(
            "CommonWindows/Alpha_MsgBox", UISystem.Layer.Layer_MessageBox_High,
            delegate(GameObject layer)
            {
                Alpha_MsgBox box = layer.GetComponent<Alpha_MsgBox>();
                box.Init("http_io", "dialog_sclose");
                box.SetCallback(delegate(int ret2)
                {
                    m_bHasErrorBox = false;
                });
            }
        );
    }

    void ErrorHandler2(Response2 ret)
    {
        // Successful responses reach this handler too, and they return here.
        if (ret.Success) return;
        if (m_bHasErrorBox) return;

        m_bHasErrorBox = true;
        // Network failures show the generic "http_io" text. Server error codes instead use a text
        // key built from the code, for example code 2003 gives "arcade_2003".
        if (ret.NetError)
        {
            UISystem.Instance.CreateMessageBox(
                "CommonWindows/Alpha_MsgBox", UISystem.Layer.Layer_MessageBox_High,
                delegate(GameObject layer)
                {
                    Alpha_MsgBox box = layer.GetComponent<Alpha_MsgBox>();
                    box.Init("http_io", "dialog_sclose");
                    box.SetCallback(delegate(int ret2)
                    {
                        m_bHasErrorBox = false;
                    });
                }
            );
        }
        else
        {
            // Server code 10006 shows no box, and the flag is cleared again so that later errors
            // can still be shown.
            if (ret.Ret == 10006)
            {
                m_bHasErrorBox = false;
                return;
            }

            UISystem.Instance.CreateMessageBox(
                "CommonWindows/Alpha_MsgBox", UISystem.Layer.Layer_MessageBox_High,
                delegate(GameObject layer)
                {
                    Alpha_MsgBox box = layer.GetComponent<Alpha_MsgBox>();
                    box.Init("arcade_" + ret.Ret, "dialog_sclose");
                    box.SetCallback(delegate(int ret2)
                    {
                        m_bHasErrorBox = false;
                    });
                }
            );
        }
    }

    /// <summary>
    /// Every HTTP response passes through here. Failures show the server's message in a box with no
    /// title key, and this box does not use m_bHasErrorBox, so several can be open at once.
    /// </summary>
    void MessageFilter(Response ret)
    {
        if (!ret.Success)
        {
            UISystem.Instance.CreateMessageBox(
                "CommonWindows/Alpha_MsgBox", UISystem.Layer.Layer_MessageBox_High,
                delegate(GameObject layer)
                {
                    Alpha_MsgBox box = layer.GetComponent<Alpha_MsgBox>();
                    box.Init(string.Empty, "dialog_sclose");
                    box.setInfoText(ret.ErrorMessage);
                }
            );
            return;
        }

        if (ret.Achievements != null && ret.Achievements.Count > 0)
        {
            DebugLog.Log(ret.Achievements.ToJson());
            // Each achievement becomes a bonus key of the form Achieve_<Name>_<AchievementId>, and
            // the bonus display is run for each one.
            for (int n32 = 0; n32 < ret.Achievements.Count; n32++)
            {
                BonusShow.AddBonus("Achieve_" + ret.Achievements[n32]["Name"].ToString() + "_" + ret.Achievements[n32]["AchievementId"].ToString());
                BonusShow.Show(null);
            }
        }

        if (ret.Version != null)
        {
            // The server's "http" version must parse as an int, or int.Parse throws.
            m_n32HttpVersion = int.Parse(ret.Version["http"].ToString());

            // The client jumps to the update scene only when updating is allowed and the version
            // differs. m_bUpdating is set first, so further responses with the same version do not
            // start the scene again.
            if (!m_bUpdating && HasNewVersion)
            {
                m_bUpdating = true;
                // Leaving battle state here lets the next Update resume asset unloading and user
                // info refresh.
                UserData.Instance.InBattle = false;
                ret.HasNewVersion = true;
                LoadScene("update");
            }
        }
    }

    public DateTime ServerTime
    {
        get { return m_objServerTime; }
        set { m_objServerTime = value; }
    }

    private void LoadConfig()
    {
        if (configStartLoad)
            return;
        configStartLoad = true;
        // The path is relative, and Platform resolves it. The result arrives later through
        // readFileCallback on this object.
        string configFilePath = "config.cfg";

        // The device identifier is captured before config loads, so it comes from the fake test
        // UDID only if that flag was set in the inspector.
        m_deviceMac = UDID;
        Platform.Platform.GetInstance().ReadFile(configFilePath, "GameClient", "readFileCallback");
    }
    /// <summary>
    /// Invoked by name from the platform layer once ReadFile finishes. The string is expected to be
    /// a JSON object, and each key that is absent leaves the field's inspector default in place.
    /// </summary>
    public void readFileCallback(string str)
    {
        DebugLog.Log("readFileCallback");
        DebugLog.Log(str);
        if (!string.IsNullOrEmpty(str))
        {
            JsonData jsonObj = JsonMapper.ToObject(str);
            if (jsonObj != null)
            {
                if (jsonObj.Contains("Passport"))
                {
                    m_strPassPortLoginURL = jsonObj["Passport"].ToString();
                }
                if (jsonObj.Contains("PassportPay"))
                {
                    m_strPassPortPayURL = jsonObj["PassportPay"].ToString();
                }
                if (jsonObj.Contains("GameName"))
                {
                    m_strGameName = jsonObj["GameName"].ToString();
                }
                if (jsonObj.Contains("Origin"))
                {
                    m_strOrigin = jsonObj["Origin"].ToString();
                }
                if (jsonObj.Contains("Plat"))
                {
                    UserPassportData.Plat = jsonObj["Plat"].ToString();
                }
                if (jsonObj.Contains("Locale"))
                {
                    m_strLocale = jsonObj["Locale"].ToString();
                }
                if (jsonObj.Contains("Language"))
                {
                    m_strLanguage = jsonObj["Language"].ToString();
                }
                if (jsonObj.Contains("Master"))
                {
                    m_strMasterLoginURL = jsonObj["Master"].ToString();
                }
                if (jsonObj.Contains("Platform"))
                {
                    m_strClientType = jsonObj["Platform"].ToString();
                }
                if (jsonObj.Contains("Channel"))
                {
                    m_strChannel = jsonObj["Channel"].ToString();
                }
                if (jsonObj .Contains("SppLoginSdk"))
                {
                    SppLoginSdk = jsonObj["SppLoginSdk"].ToString();
                }
                if (jsonObj.Contains("WeiboAppKey"))
                {
                    m_strSinaAppKey = jsonObj["WeiboAppKey"].ToString();
                }
                if (jsonObj.Contains("WeiboAppSecret"))
                {
                    m_strSinaAppSectret = jsonObj["WeiboAppSecret"].ToString();
                }
                if (jsonObj.Contains("WeiboRedirectUrl"))
                {
                    m_strSinaRedirectUrl = jsonObj["WeiboRedirectUrl"].ToString();
                }
                if (jsonObj.Contains("WeiBoUrl"))
                {
                    GameMenu.m_WeiBoUrl = jsonObj["WeiBoUrl"].ToString();
                }
                if (jsonObj.Contains("ForumUrl"))
                {
                    GameMenu.m_ForumUrl = jsonObj["ForumUrl"].ToString();
                }
                if (jsonObj.Contains("MapCount"))
                {
                    // Both MapCount and OpenMTA must hold integer text, because int.Parse throws
                    // on anything else. OpenMTA treats any non-zero value as true.
                    m_n32MapStageNum = int.Parse(jsonObj["MapCount"].ToString());
                }
                if (jsonObj.Contains("PlayGroundUrl"))
                {
                    m_strPleasureGroundURL = jsonObj["PlayGroundUrl"].ToString();
                }
                if (jsonObj.Contains("OpenMTA"))
                {
                    m_bOpenMTA = (int.Parse(jsonObj["OpenMTA"].ToString()) != 0);
                }
                if (jsonObj.Contains("PayCenterPID"))
                {
                    m_strPayCenterPID = jsonObj["PayCenterPID"].ToString();
                }
                if (jsonObj.Contains("PayCenter"))
                {
                    m_strPayCenterUrl = jsonObj["PayCenter"].ToString();
                }
                if (jsonObj.Contains("ReceiptUrl"))
                {
                    m_strReceiptUrl = jsonObj["ReceiptUrl"].ToString();
                }
                if (jsonObj.Contains("AliDoPay"))
                {
                    m_strAliDoPayUrl = jsonObj["AliDoPay"].ToString();
                }
                if (jsonObj.Contains("AliPayListUrl"))
                {
                    m_strALIPayListUrl = jsonObj["AliPayListUrl"].ToString();
                }
                if (jsonObj.Contains("PayListUrl"))
                {
                    m_strPayListUrl = jsonObj["PayListUrl"].ToString();
                }
                if (jsonObj.Contains("PayChannelUrl"))
                {
                    m_strChanelInfoUrl = jsonObj["PayChannelUrl"].ToString();
                }
                if (jsonObj.Contains("UmengKey"))
                {
                    m_strUmengKey = jsonObj["UmengKey"].ToString();
                }
                if (jsonObj.Contains("UmengChannel"))
                {
                    m_strUmengChannel = jsonObj["UmengChannel"].ToString();
                }
 
                if (jsonObj.Contains("appver"))
                {
                    m_appver = jsonObj["appver"].ToString();
                }

				// The login entry must be resolved first, because both lookups that follow return
				// None unless their own entry is active. Example: Channel "UC" gives Master and
				// then UC, while Channel "SPP" gives Spp, Master None, and a lookup of
				// SppLoginSdk.
				m_eLoginEngry = GetLoginEntry(m_strChannel);
                m_eMasterPlatforms = GetMasterEChannel(m_strChannel);
                m_eSppLoginSdkPlatforms = GetSppLoginSdkEChannel(SppLoginSdk);

                // The language is passed in upper case, so "chs" becomes "CHS".
                Platform.Platform.GetInstance().InitConfig(m_strLanguage.ToUpper(),
                    m_strPayCenterPID, m_strReceiptUrl, m_strAliDoPayUrl);

            }
            else {
                DebugLog.LogError("readFileCallback pobjConfig null");
                DebugLog.LogError(str);
            }
        }
        else
        {
            DebugLog.LogError("readFileCallback null");
        }
        // Set on every path, including an empty read or a parse that yields null, so Start_ goes
        // on with the defaults.
        configLoaded = true;
    }

	/// <summary>
	/// The match is case-insensitive and covers only "spp" and "passport". Any other channel,
	/// including null or empty, selects Master.
	/// </summary>
	LoginEntry GetLoginEntry(string channel)
	{
		if (!string.IsNullOrEmpty(channel))
		{
			if (channel.ToLower().Equals("spp"))
			{
				return LoginEntry.Spp;
			}
			else if (channel.ToLower().Equals("passport"))
			{
				return LoginEntry.Passport;
			}

		}
		
		return LoginEntry.Master;
	}

    /// <summary>
    /// Returns None straight away when the login entry is not SPP. Otherwise it looks up the exact,
    /// case-sensitive string and logs an error for unknown values, so only "iOS_Hm" gives Haima.
    /// </summary>
    SppLoginSdkPlatform GetSppLoginSdkEChannel(string channel)
    {
        SppLoginSdkPlatform platform = SppLoginSdkPlatform.None;
        if (m_eLoginEngry != LoginEntry.Spp)
        {
            return platform;
        }

        Dictionary<string, SppLoginSdkPlatform> dict = new Dictionary<string, SppLoginSdkPlatform>()
        {
            {"iOS_Hm", SppLoginSdkPlatform.Haima}
        };


        if (dict.TryGetValue(channel, out platform))
        {
            return platform;
        }
        DebugLog.LogError("SppLoginSdkPlatform.None channel not exist!" + channel);
        return SppLoginSdkPlatform.None;
    }

    /// <summary>
    /// The lookup is exact and case-sensitive, and a string with no entry falls back to None with
    /// an error log. Some enum values, such as QQ_MSDK, have no string here and can never be chosen
    /// from config.
    /// </summary>
    MasterPlatform GetMasterEChannel(string channel)
    {
        MasterPlatform platform = MasterPlatform.None;
        if(m_eLoginEngry != LoginEntry.Master)
        {
            return platform;
        }

        Dictionary<string, MasterPlatform> dict = new Dictionary<string, MasterPlatform>()
        {
            {"UC", MasterPlatform.UC},      
            {"91", MasterPlatform.Android91},
            {"360", MasterPlatform.Android360},
            {"XiaoMi", MasterPlatform.XiaoMi},
            {"BaiduDk", MasterPlatform.BaiduDk},
            {"WDJ", MasterPlatform.WDJ},
            {"Oppo", MasterPlatform.Oppo},
            {"Lenovo", MasterPlatform.LenovoStore},
            
            {"iOS_KY", MasterPlatform.KY},
            {"iOS_91", MasterPlatform.IOS_91},
            {"iOS_PP", MasterPlatform.PP},
            {"Downjoy", MasterPlatform.DL},
            {"Txwy", MasterPlatform.TXWY},
            {"iOS_TXWY", MasterPlatform.IOS_TXWY},
            {"iOS_As", MasterPlatform.As},
            {"iOS_Xy", MasterPlatform.Xy},

            {"Anzhi", MasterPlatform.Anzhi},
            {"Huawei", MasterPlatform.Huawei},
            {"Meizu", MasterPlatform.Meizu},
            {"Vivo", MasterPlatform.Vivo},
            {"Kudong", MasterPlatform.Kudong},
            {"Baidu", MasterPlatform.Baidu}
        };


        if (dict.TryGetValue(channel, out platform))
        {
            return platform;
        }
        DebugLog.LogError("MasterPlatform.None channel not exist!" + channel);
        return MasterPlatform.None;
    }

    public void InitUmeng()
    {
        // Runs only once per session. The flag is set before the checks, so a failure after it
        // does not retry.
        if (m_bUmengInited) 
            return;
        m_bUmengInited = true;

        // If either the key or the channel is missing from config, both are replaced with fixed
        // fallback values before analytics starts, and the error is logged.
        if (string.IsNullOrEmpty(m_strUmengKey) || string.IsNullOrEmpty(m_strUmengChannel))
        {
            string error = "umeng key/channel is null";
            DebugLog.LogError(error);
            m_strUmengKey = "UMENG_APP_KEY";
            m_strUmengChannel = "Android Store";
        }
        Umeng.Analytics.StartWithAppKeyAndChannelId(m_strUmengKey, m_strUmengChannel);
        Umeng.Analytics.Event("game_startup");
    }

    void InitShareSDK()
    {
        // The callback object name must match this GameObject's name, which the Instance getter
        // sets to "GameClient".
        cn.sharesdk.unity3d.ShareSDK.setCallbackObjectName("GameClient");
        // sharesdk
        cn.sharesdk.unity3d.ShareSDK.open("SHARESDK_APP_KEY");

        //微博H5分享开放平台授权信息
        System.Collections.Hashtable shareParams = new System.Collections.Hashtable();
        // Uses the key, secret and redirect values that readFileCallback may have replaced.
        shareParams.Add("app_key", m_strSinaAppKey);
        shareParams.Add("app_secret", m_strSinaAppSectret);
        shareParams.Add("redirect_uri", m_strSinaRedirectUrl);
        cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.SinaWeibo, shareParams);
    }

    /// <summary>
    /// Each check is independent, but m_eMasterPlatforms holds a single value and the Haima check
    /// needs the SPP entry, so one matching SDK at most is started.
    /// </summary>
    void InitPlatformSDK()
    {
        if (hasPlatform(MasterPlatform.Android91))
        {
            P91SDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.BaiduDk))
        {
            DebugLog.Log("GameClient start BaiduDK Init");
            BaiduDkSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.WDJ))
        {
            DebugLog.Log("GameClient start WDJSDK Init");
            WDJSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.LenovoStore))
        {
            DebugLog.Log("GameClient start LenovoStore Init");
            LenovoSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.XiaoMi))
        {
            DebugLog.Log("GameClient start Xiaomi Init");
            XiaoMiSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.Android360))
        {
            DebugLog.Log("GameClient start 360 Init");
            P360SDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.UC))
        {
            DebugLog.Log("GameClient start UC Init");
            UCSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.DL))
        {
            DebugLog.Log("init Downjoy");
            DownjoySDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.TXWY))
        {
            DebugLog.Log("init txwy");
            TxwySDK.Instance.Init();
            // This channel also starts a tracking SDK together with its login SDK.
            Partytrack.start(0, "PARTYTRACK_APP_KEY");
        }

        if (hasPlatform(MasterPlatform.As))
        {
            AsSdk.initSDK();
        }
        
        if (hasPlatform(SppLoginSdkPlatform.Haima))
        {
            HaimaSdk.Instance.Init();
        }
        
        if (hasPlatform(MasterPlatform.Xy))
        {
            XySdk.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.Anzhi))
        {
            AnzhiSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.Huawei))
        {
            HuaweiSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.Meizu))
        {
            MeizuSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.Vivo))
        {
            VivoSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.Kudong))
        {
            KudongSDK.Instance.Init();
        }

        if (hasPlatform(MasterPlatform.Baidu))
        {
            BaiduSDK.Instance.Init();
        }

    }

    void QuitPlatform()
    {
        // Only Master logins have a channel SDK to exit, and only the UC SDK is exited, and only
        // if it finished starting up.
        if (!isMaster) return;

        if (hasPlatform(MasterPlatform.UC) && UCSDK.Instance.Inited)
        {
            UCGameSdk.exitSDK();
        }
    }

    /// <summary>
    /// The else-if chain sends the logout to the single active channel. 360 only sets a flag
    /// instead of calling the SDK, and channels without a branch here do nothing.
    /// </summary>
    void LogoutPlatform()
    {
        if (!isMaster)
        {
            return;
        }

        if (hasPlatform(MasterPlatform.UC))
        {
            UCGameSdk.logout();
        }
        else if (hasPlatform(MasterPlatform.BaiduDk))
        {
            BaiduDkSDK.Instance.Logout();
        }
        else if (hasPlatform(MasterPlatform.WDJ))
        {
            WDJSDK.Instance.Logout();
        }
        else if (hasPlatform(MasterPlatform.Android91))
        {
            P91SDK.Instance.Logout((int ret) => { });
        }
        else if (hasPlatform(GameClient.MasterPlatform.Android360))
        {
            P360SDK.isFromLogout = true;
        }
        else if (hasPlatform(MasterPlatform.LenovoStore))
        {
            LenovoSDK.Instance.Logout((int ret) => { });
        }
        else if (hasPlatform(MasterPlatform.XiaoMi))
        {
            XiaoMiSDK.Instance.Logout((int ret) => { });
        }
        else if (hasPlatform(MasterPlatform.Oppo))
        {
            OppoSDK.Instance.Logout((int ret) => { });
        }
        else if (hasPlatform(MasterPlatform.DL))
        {
            DownjoySDK.Instance.Logout((int ret) => { });
        }
        else if (hasPlatform(MasterPlatform.TXWY))
        {
            TxwySDK.Instance.Logout((int ret) => { });
        }
        else if (hasPlatform(MasterPlatform.Anzhi))
        {
            AnzhiSDK.Instance.Logout();
        }
        else if (hasPlatform(MasterPlatform.Meizu))
        {
            // The Meizu SDK reports its result in the callback, and a result of 1 runs the full
            // game logout.
            MeizuSDK.Instance.Logout((int ret) => {
                if (1 == ret) Logout();                
            });
        }
        else if (hasPlatform(MasterPlatform.Vivo))
        {
            VivoSDK.Instance.Logout();
        }
        else if (hasPlatform(MasterPlatform.Kudong))
        {
            KudongSDK.Instance.Logout();
        }
        else if (hasPlatform(MasterPlatform.Huawei))
        {
            HuaweiSDK.Instance.Logout();
        }
    }

    /// <summary>
    /// Only logs the outcome. Success prints the returned share info as JSON, and failure prints
    /// the error code and message from the error table.
    /// </summary>
    public static void ShareResultHandler(cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, System.Collections.Hashtable shareInfo, System.Collections.Hashtable error, bool end)
    {
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
    }

    // Called from android message when user logs out
    public void logOutCallBack(string ret)
    {
        // Skipped when LogoutBySDK has been switched off, so the game session stays open.
        if (LogoutBySDK)
        {
            Logout();
        }
    }

    public void closePayCallback(string ret)
    {
        payBackRefreshUserInfo();
    }

    public void payBackRefreshUserInfo()
    {
        // Requests user info now and again after 5 seconds, so a payment credited with a delay
        // still shows up.
        UserData.Instance.RequestUserInfo();
        NextTick(() => { UserData.Instance.RequestUserInfo(); }, 5f);
    }

    private void SetNotification()
    {
        // With notifications turned off in settings, any pending ones are cleared and nothing new
        // is scheduled.
        if (!UserSettings.NotificationOn)
        {
            CancelNotification();
            return;
        }

        // 12点，18点推送
        int now_hour = DateTime.Now.Hour;
        int now_minute = DateTime.Now.Minute;
        int now_second = DateTime.Now.Second;
        int twelve_delay = -1;
        int eighteen_delay = -1;

        if (now_hour < 12)
        {
            // Milliseconds until the next 12:00. Example: at 10:30:15 this is (1*3600 + 29*60 +
            // 45) s = 5385 s, which gives 5,385,000 ms.
            twelve_delay = ((12 - now_hour - 1) * 60 * 60 + (60 - now_minute - 1) * 60 + (60 - now_second)) * 1000;
        }
        else
        {
            // From 12:00 onward the time left until midnight is added to 12 more hours. Example:
            // at 14:00:00 this gives 9*3600 + 59*60 + 60 + 43200 = 79200 s, which is 22 hours.
            twelve_delay = ((24 - now_hour - 1) * 60 * 60 + (60 - now_minute - 1) * 60 + (60 - now_second) + 12 * 60 * 60) * 1000;
        }

        if (now_hour < 18)
        {
            // Same method for 18:00. Example: at 10:30:15 this gives 7*3600 + 29*60 + 45 = 26985
            // s.
            eighteen_delay = ((18 - now_hour - 1) * 60 * 60 + (60 - now_minute - 1) * 60 + (60 - now_second)) * 1000;
        }
        else
        {
            eighteen_delay = ((24 - now_hour - 1) * 60 * 60 + (60 - now_minute - 1) * 60 + (60 - now_second) + 18 * 60 * 60) * 1000;
        }

        // Notification ids 1 to 4 are fixed slots (12:00, 18:00, full energy, return reminder), so
        // each rescheduling replaces the same slots.
        Plugin.Call("SetNotification", 1, twelve_delay, LanguageSystem.Instance.IDTable.GetUIString("continue_game"));
        Plugin.Call("SetNotification", 2, eighteen_delay, LanguageSystem.Instance.IDTable.GetUIString("continue_game"));

        // 体力满推送
        int energy = UserData.Instance.Info != null ? UserData.Instance.Info.Energy : -1;
        // The energy reminder is skipped when no user info is loaded (-1) or when energy is
        // already 50 or more. Example: energy 40 gives (10*600)*1000 = 6,000,000 ms, which is 100
        // minutes.
        if (energy >= 0 && energy < 50)
        {
            int energy_delay = ((50 - energy) * 600) * 1000;   // 600 seconds per point

            Plugin.Call("SetNotification", 3, energy_delay, LanguageSystem.Instance.IDTable.GetUIString("stamina_full"));
        }

        // 回到游戏推送
        Plugin.Call("SetNotification", 4, 24 * 60 * 60 * 1000, LanguageSystem.Instance.IDTable.GetUIString("backtogame"));
    }

    private void CancelNotification()
    {
        // Also called from Start_ and from SetNotification, and it goes through the lazily fetched
        // Java plugin object.
        Plugin.Call("CancelNotification");
    }
}
