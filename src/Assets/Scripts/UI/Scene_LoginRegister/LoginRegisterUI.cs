/*
 * Runs the login screen. Once the client config is loaded, it sets the version text, logos,
 * buttons and background for the language and login mode. It then sends each login button to a
 * platform SDK, the SPP passport or a UDID login. The successful paths go through
 * GameServerLogin.Login and a user-info request before the update scene loads, and an isSetNick of
 * 1 opens the nickname layer instead. UISystem.ShowLoading raises a loading cover, and the failure
 * branches call OnLoadOK to lift it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginRegisterUI : MonoBehaviour
{
	/// <summary>
	/// These are the login buttons. Facebook stays only for en and VK only for ru. UIID and Account
	/// are shown according to the login mode in Start_.
	/// </summary>
	public GameObject m_objFacebook;
	public GameObject m_objVK;
	public GameObject m_objUIID;
	public GameObject m_objAccount;

	/// <summary>
	/// Both sprites are given login_bk once the login mode, or the SPP server info, is known.
	/// </summary>
	public UISprite m_spriteUIID;
	public UISprite m_spriteAccount;

	public GameObject m_pobjBackground;
	public UILabel m_pobjVersion;
	public GameObject m_pobjPlaytesting;
    public GameObject m_pobjServerSwitch;
    public GameObject m_ButtonCrt;
    public GameObject m_ButtonUpdate;

	/// <summary>
	/// This is the root of the created 3D login background. It is set only inside the load
	/// callback, and only for languages other than cht.
	/// </summary>
	private GameObject m_pobjBackgroundCamera;
	private Camera m_3dCamera;

	public UITexture m_textureBackground;
	/// <summary>
	/// Set in Awake to the most recently woken instance, for static access.
	/// </summary>
	public static LoginRegisterUI s_LoginRegisterUI;
	/// <summary>
	/// While this is true, both login buttons open the update prompt through OnlineConfig instead
	/// of logging in. UpdateApp only ever clears it.
	/// </summary>
	public bool m_bForcedUpdate;
    /// <summary>
    /// Holds this channel's download URL from the update data; the update prompts and OnClickUpdate
    /// pass it to the plugins.
    /// </summary>
    public static string s_updateURL;
    public static string s_crtURL;
    public UITexture m_texLogoChs;
    public UITexture m_texLogoCht;
	/// <summary>
	/// True until the first ClearPlayerPrefs call, which it turns into a no-op.
	/// </summary>
	private bool isInitSelectServer = true;

    void Awake()
    {
        s_LoginRegisterUI = this;
        // Alpha 0 makes the default tint of both buttons fully transparent while the objects stay
        // active.
        Color color = new Color(1f, 1f, 1f, 0f);
        m_objUIID.GetComponent<UIButton>().defaultColor = color;
        m_objAccount.GetComponent<UIButton>().defaultColor = color;
    }

	void Start()
	{
        // Start_ waits for the config, so the screen setup happens on a later frame; SetUpdateUrl
        // runs right away.
        StartCoroutine(Start_());
        SetUpdateUrl();
	}

    IEnumerator Start_()
    {
        // Polls once per frame until GameClient reports the config as loaded. Everything after
        // this depends on the language and platform read from that config.
        while (!GameClient.Instance.configLoaded)
        {
            yield return null;
        }

        // The full version is copied from the base version, and UpdateApp compares the server's
        // appver against it.
        GameClient.Instance.m_strGameFullVersion = GameClient.Instance.m_strGameVersion;

        string verInfo = "ver: " + GameClient.Instance.m_strGameFullVersion;
        // Languages other than ru get the support email on a second line, giving "ver: " plus the
        // version, a newline, then the email.
        if (GameClient.Instance.m_strLanguage != "ru")
        {
            verInfo += "\n" + GameClient.Instance.m_strSupportEmail;
        }

		if (GameClient.Instance.m_strLanguage == "cht")
		{
			m_texLogoCht.gameObject.SetActive(true);
			m_texLogoChs.gameObject.SetActive(false);
		}
		else
		{
			m_texLogoCht.gameObject.SetActive(false);
			m_texLogoChs.gameObject.SetActive(true);
		}

		// On IOS_TXWY only the part before the first newline is kept, so the email line is
		// dropped.
		if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.IOS_TXWY))
		{
			string[] strs = verInfo.Split('\n');
			verInfo = strs[0];
		}
		
		m_pobjVersion.text = verInfo;
        EmptyIconBadgeNum();
		// Master mode shows only the account button. Passport mode shows both buttons. SPP mode
		// shows both but styles them only when server info already exists; otherwise
		// OnGetServerList can style them later.
		if (GameClient.Instance.isMaster)
		{
			m_objAccount.SetActive(true);
			m_objUIID.SetActive(false);
			m_spriteUIID.spriteName = "login_bk";
			m_spriteAccount.spriteName = "login_bk";
		}
		else if (GameClient.Instance.isPassport)
		{
			m_objAccount.SetActive(true);
			m_objUIID.SetActive(true);
			m_spriteUIID.spriteName = "login_bk";
			m_spriteAccount.spriteName = "login_bk";
		}
		else if (GameClient.Instance.isSpp)
		{
			m_objAccount.SetActive(true);
			m_objUIID.SetActive(true);
			if (Renbemex.SPP.ServerInfo != null)
			{
				m_spriteUIID.spriteName = "login_bk";
				m_spriteAccount.spriteName = "login_bk";
			}
		}

		if (GameClient.Instance.m_strLanguage != "en")
		{
			m_objFacebook.SetActive(false);
		}

		if (GameClient.Instance.m_strLanguage != "ru")
		{
			m_objVK.SetActive(false);
		}

		// Only sprites from the ui_text atlas are snapped to pixel-perfect size; other sprites
		// keep the size they were given.
		UISprite[] sprites = transform.GetComponentsInChildren<UISprite>();

		foreach (UISprite sprite in sprites)
		{
			if (sprite.atlas.name != "ui_text" )
				continue;
			sprite.MakePixelPerfect();
		}

		// cht shows the ready-made background texture. Other languages load the 3D login effect,
		// place the new copy under m_pobjBackground, and keep its camera in m_3dCamera.
		if (GameClient.Instance.m_strLanguage == "cht")
		{
			m_textureBackground.gameObject.SetActive(true);
		}
		else
		{
			ResourceSystem.Load("Effects/Scene_Main/Login", (Object asset) =>
			{
				GameObject obj = Instantiate(asset) as GameObject;
				m_pobjBackgroundCamera = obj;
				obj.transform.parent = m_pobjBackground.transform;
				m_3dCamera = obj.GetComponentInChildren<Camera>();
			});
		}


        // On TXWY and IOS_TXWY, the account login starts by itself one tick later instead of
        // waiting for a click, and the main music is not started here.
        if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.TXWY)
            || GameClient.Instance.hasPlatform(GameClient.MasterPlatform.IOS_TXWY))
		{
			GameClient.Instance.NextTick(OnClickAccountLogin);
		}
		else
		{
			AudioSystem.PlayMainSound();
		}

        // Analytics are started, the online config is refreshed, and then the server-switch panel
        // is hidden.
        GameClient.Instance.InitUmeng();

        Singleton<OnlineConfig>.Instance.Refresh();

        ServerSwitchInit();


    }

    public void SetUpdateUrl()
    {

    }

    /// <summary>
    /// Checks the update entry for this client's channel. If there is no entry, or appver is not
    /// newer than the full version, m_bForcedUpdate is cleared and nothing is shown. Otherwise an
    /// update value of 1 offers an update with agree and cancel, and 2 shows a box whose close
    /// starts the update. Any other value only records the URL.
    /// </summary>
    public void UpdateApp(LitJson.JsonData updateData)
    {
        if (!updateData.Contains(GameClient.Instance.m_strUmengChannel))
        {
            m_bForcedUpdate = false;
            return;
        }
        LitJson.JsonData data = updateData[GameClient.Instance.m_strUmengChannel];

        string appver = data["appver"].ToString();
        // System.Version compares each part as a number, so 1.2.10 is newer than 1.2.9. It throws
        // when either string is not a dotted list of numbers.
        if (new System.Version(appver).CompareTo(new System.Version(GameClient.Instance.m_strGameFullVersion)) <= 0)
        {
            m_bForcedUpdate = false;
            return;
        }

        s_updateURL = data["url"].ToString();
        if (data["update"].Equals(1))
        {
            UISystem.Instance.CreateMessageBox("CommonWindows/Agree_Cancel_MsgBox", delegate(GameObject layer)
            {
                Agree_Cancel_MsgBox dlg = layer.GetComponent<Agree_Cancel_MsgBox>();
                dlg.Init("updateTxt2");
                dlg.SetCallback(delegate(int ret)
                {
                    // A result of 1 means agree; only then is the plugin told to update from
                    // s_updateURL.
                    if (ret == 1)
                    {
                        GameClient.Instance.Plugin.Call("UpdateApk", new string[] { s_updateURL });
                    }
                }
                );
            }
            );
        }

        if (data["update"].Equals(2))
        {
            UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
            {
                Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                dlg.setInfoText(Singleton<LanguageSystem>.Instance.IDTable.GetUIString("updateTxt2"));
                dlg.setHintsID("dialog_sclose");
                // Any close result starts the update, so this box offers no way to skip it.
                dlg.SetCallback(delegate(int id)
                {
                    GameClient.Instance.Plugin.Call("UpdateApk", new string[] { s_updateURL });
                }
                );
            }
            );
        }
    }

    /// <summary>
    /// Passes s_crtURL to MiniPlugin's app update.
    /// </summary>
    void OnClickCrt()
    {
        MiniPlugin.UpdateApp(s_crtURL);
    }

    void OnClickUpdate()
    {
        MiniPlugin.UpdateApp(s_updateURL);
    }

    public static void EmptyIconBadgeNum()
    {

    }

    /// <summary>
    /// On receiving the layer's LoadOperation, hides the playtest panel and records the Open event
    /// with MATPlugins.
    /// </summary>
    void OnLoad(UISystem.LoadOperation op)
    {
        m_pobjPlaytesting.SetActive(false);
        MATPlugins.MATtrackAction(MATPlugins.EventID.Open, 0);
    }

    void OnRefresh(UISystem.LoadOperation op)
    {

    }

    /// <summary>
    /// Returns true when a network is reachable. With no network it shows the
    /// networkSettingsUnavailable box and returns false, so callers stop when it returns false.
    /// </summary>
    bool isNotReachable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
            {
                Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                string strInfo = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("networkSettingsUnavailable");
                dlg.setInfoText(strInfo);
                dlg.setHintsID("dialog_sclose");
            }
            );

            return false;
        }
        return true;
    }

	/// <summary>
	/// The quick-login button. After the network and forced-update checks, platforms with their own
	/// SDK hand off to it and return. Otherwise a stored login key goes straight to
	/// GameServerLogin, and without one a UDID login runs.
	/// </summary>
	void OnClickUDIDLogin()
	{
        if (!isNotReachable())
            return;

        if (m_bForcedUpdate)
        {
            Singleton<OnlineConfig>.Instance.SetUpdateApp();
            return;
        }

        // Only the first matching platform is used. The PP, IOS_91 and IOS_TXWY branches raise no
        // loading cover here, so their SDK callbacks handle any cover.
        if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.KY))
        {
            UISystem.Instance.ShowLoading(gameObject);
            KYPlugin.loginQuickly();
            return;
        }
        else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.As))
        {
            UISystem.Instance.ShowLoading(gameObject);
            AsSdk.loginQuickly();
            return;
        }
        else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Xy))
        {
            UISystem.Instance.ShowLoading(gameObject);
            XySdk.loginQuickly();
            return;
        }
        else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.PP))
        {
            Bonjour.showLoginView();
            return;
        }
        else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.IOS_91))
        {
            SdkConector_91ios.NdLoginEx();
            return;
        }
        else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.IOS_TXWY))
        {
            TxwySDKIOS.OnBtnLoginClick();
            return;
        }
        // A stored key skips the UDID step and logs straight into the game server, with OnLogin
        // handling the reply.
        if (UserPassportData.hasLoginGameKey())
        {
            if (GameClient.Instance.isSpp)
            {
                // For example, if the saved ID is 12 and valid while 3 is selected, both become
                // 12. If the saved ID is not in the list, the current selection overwrites it.
                if (Renbemex.SPP.SaveServerId != Renbemex.SPP.SelectServerId && Renbemex.SPP.ServerIDIsValid(Renbemex.SPP.SaveServerId))
                {//目标服务器不同并且在服务列表内则使用记忆目标服务器
                    Renbemex.SPP.SelectServerId = Renbemex.SPP.SaveServerId;
                }

                Renbemex.SPP.SaveServerId = Renbemex.SPP.SelectServerId;
            }

            UISystem.Instance.ShowLoading(this.gameObject);
            GameServerLogin.Login(OnLogin);
        }
        else
        {
            if (GameClient.Instance.isSpp)
            {
                // Without a key, the current selection is remembered before the UDID login.
                Renbemex.SPP.SaveServerId = Renbemex.SPP.SelectServerId;
            }
            UDIDLogin();

        }


	}

    /// <summary>
    /// ShowPrivacy returns false, so after hiding the playtest panel this always goes on to
    /// UDIDLogin.
    /// </summary>
    void OnNextTimeClick()
    {
        m_pobjPlaytesting.SetActive(false);
        if (!ShowPrivacy())
            UDIDLogin();
    }

    /// <summary>
    /// Hides the playtest panel and runs the same flow as the account button.
    /// </summary>
    void OnRegisterClick()
    {
        m_pobjPlaytesting.SetActive(false);
		OnClickAccountLogin();
    }

    /// <summary>
    /// Acts only in SPP mode. It raises the cover and lifts it again at once when there is no
    /// server info. Otherwise LoginByUdid runs: success with data continues to the game-server
    /// login, success without data tries again after 3 seconds, and failure lifts the cover and
    /// shows a message.
    /// </summary>
    void UDIDLogin()
    {
		if (GameClient.Instance.isSpp)
		{
            UISystem.Instance.ShowLoading(gameObject);
		    if (Renbemex.SPP.ServerInfo == null)
		    {
                UISystem.Instance.OnLoadOK(gameObject);
		        return;
		    }

            Renbemex.SPP.LoginByUdid(delegate(Response ret)
            {
                if (ret.Success)
                {
                    if (ret.Data != null)
                    {
                        GameServerLogin.Login(OnLogin);
                    }
                    else
                    {//第一次登录返回数据为空，以免后端还未创立新的UDID角色导致登录失败，等待3秒重新执行UDID登录。
                        DebugLog.Log("New UDID incoming! Wait for 3 seconds to relogin");
                        // Invoke repeats this method by name. The cover stays up in between, and
                        // the retries go on until data arrives or the request fails.
                        Invoke("UDIDLogin", 3.0f);
                    }
                }
                else
                {
                    UISystem.Instance.OnLoadOK(gameObject);
                    // NetError picks the general http_io text; any other failure shows the
                    // server's ErrorMessage.
                    if (ret.NetError)
                    {
                        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox",
                         delegate(GameObject layer)
                         {
                             Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                             dlg.Init("http_io", "dialog_sclose");
                         }
                        );
                    }
                    else
                    {
                        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox",
                         delegate(GameObject layer)
                         {
                             Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                             dlg.setInfoText(ret.ErrorMessage);
                         }
                        );
                    }
                }
            }
                );
		}
    }

    /// <summary>
    /// Handles the game-server login reply. On failure the cover is lifted, and a Body type of "2"
    /// deletes the stored login key so the next click does not reuse it. On success, isSetNick 0
    /// requests user info and OnCheckVersion loads the update scene; any other value opens the
    /// nickname layer.
    /// </summary>
    void OnLogin(Response ret)
    {
        if (!ret.Success)
        {
            UISystem.Instance.OnLoadOK(gameObject);

            // The checks allow for a missing Body or type. The type is compared as text, so both
            // the number 2 and the string "2" match.
            if (ret.Body != null && ret.Body.Contains("type") && ret.Body["type"].ToString().Equals("2")) {
                UserPassportData.deleteLoginGameKey();
                DebugLog.Log("OnLogin Failed -- deleteLoginGameKey");
            }

            return;
        }

        // A missing or non-numeric isSetNick throws here, and the cover is not lifted.
        if (int.Parse(ret.Data["isSetNick"].ToString()) == 0)
        {
            HttpClient.Instance.Request("user.php?do=GetUserinfo", null, OnCheckVersion);
        }
        else
        {
            UISystem.Instance.OnLoadOK(gameObject);
            AccountLogin_Register.Flashback(gameObject);
        }
    }

    /// <summary>
    /// The account button. It runs the same network and forced-update checks as the quick-login
    /// button. In master mode the first matching platform SDK logs in, and a result of 0 raises the
    /// cover and starts Master.Login, whose reply goes to OnMasterLogin. Passport and SPP modes
    /// open the account login layer only when server info exists.
    /// </summary>
    void OnClickAccountLogin()
    {
        if (!isNotReachable())
            return;

        if (m_bForcedUpdate)
        {
            Singleton<OnlineConfig>.Instance.SetUpdateApp();
            return;
        }

        if (GameClient.Instance.isMaster)
        {
            // Several SDKs need setting up first. While setup is running, a game_under_init box is
            // shown; if setup has not begun, it is started. Either way this click makes no login
            // attempt.
            if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.UC))
            {
                if (UCSDK.Instance.Inited)
                {
                    UCGameSdk.login(false, string.Empty);
                }
                else if (UCSDK.Instance.Uninited)
                {
                    UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
                    {
                        Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                        dlg.Init("game_under_init", "dialog_sclose");
                    }
                    );
                }
                else
                {
                    // Any state other than Inited or Uninited starts initSDK with the UCConfig
                    // values.
                    UCGameSdk.initSDK(UCConfig.debugMode, UCConfig.logLevel, UCConfig.cpid, UCConfig.gameid, UCConfig.serverid, UCConfig.servername, UCConfig.enablePayHistory, UCConfig.enableLogout);
                }
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Android91))
            {
                if (!P91SDK.m_bInitCompleted)
                {
                    if (P91SDK.m_bInit)
                    {
                        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
                        {
                            Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                            dlg.Init("game_under_init", "dialog_sclose");
                        }
                        );
                    }
                    else
                    {
                        P91SDK.Instance.Init();
                    }
                }
                else
                {
                    // Result 0 counts as success: the cover goes up and the master login starts.
                    // Any other result lifts the cover.
                    P91SDK.Instance.Login(delegate(int ret)
                    {
                        DebugLog.Log("Should start login now!");
                        if (ret == 0)
                        {
                            // success
                            UISystem.Instance.ShowLoading(gameObject);
                            Master.Login(OnMasterLogin);
                        }
                        else
                        {
                            // something wrong
                            UISystem.Instance.OnLoadOK(gameObject);
                        }
                    }
                    );
                }
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.XiaoMi))
            {
                if (!XiaoMiSDK.m_bInitCompleted)
                {
                    if (XiaoMiSDK.m_bInit)
                    {
                        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
                        {
                            Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                            dlg.Init("game_under_init", "dialog_sclose");
                        }
                        );
                    }
                    else
                    {
                        XiaoMiSDK.Instance.Init();
                    }
                }
                else
                {
                    XiaoMiSDK.Instance.Login(delegate(int ret)
                    {
                        DebugLog.Log("Should start login now!");
                        if (ret == 0)
                        {
                            // success
                            UISystem.Instance.ShowLoading(gameObject);
                            Master.Login(OnMasterLogin);
                        }
                        else
                        {
                            // something wrong
                            UISystem.Instance.OnLoadOK(gameObject);
                        }
                    }
                    );
                }
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Android360))
            {
                if (!P360SDK.m_bInitCompleted)
                {
                    if (P360SDK.m_bInit)
                    {
                        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
                        {
                            Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                            dlg.Init("game_under_init" , "dialog_sclose");
                        }
                        );
                    }
                    else
                    {
                        P360SDK.Instance.Init();
                    }
                }
                else
                {
                    // When P360SDK.isFromLogout is set, the master login is driven by Logout's
                    // callback instead of Login's, with the same result handling.
                    if (P360SDK.isFromLogout)
                    {
                        P360SDK.Instance.Logout(delegate(int ret)
                        {
                            if (ret ==0)
                            {
                                UISystem.Instance.ShowLoading(gameObject);
                                Master.Login(OnMasterLogin);
                            }
                            else
                            {
                                UISystem.Instance.OnLoadOK(gameObject);
                            }
                        }
                        );
                    }
                    else
                    {
                        P360SDK.Instance.Login(delegate(int ret)
                        {
                            DebugLog.Log("Should start login now!");
                            if (ret == 0)
                            {
                                // success
                                UISystem.Instance.ShowLoading(gameObject);
                                Master.Login(OnMasterLogin);
                            }
                            else
                            {
                                // something wrong
                                UISystem.Instance.OnLoadOK(gameObject);
                            }
                        }
                        );
                    }
                }
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.LenovoStore))
            {
                // The rest of the platform branches handle the SDK result the same way: 0 starts
                // Master.Login under the cover, and anything else lifts it.
                LenovoSDK.Instance.Login(delegate(int ret)
                {
                    if (ret == 0)
                    {
                        // success
                        UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                    }
                    else
                    {
                        // something wrong
                        UISystem.Instance.OnLoadOK(gameObject);
                    }
                }
                );
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Oppo))
            {
                OppoSDK.Instance.Login(delegate(int ret)
                {
                    if (ret == 0)
                    {
                        // success
                        UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                    }
                    else
                    {
                        // something wrong
                        UISystem.Instance.OnLoadOK(gameObject);
                    }
                }
                );
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.BaiduDk))
            {
                BaiduDkSDK.Instance.Login(delegate(int ret)
                {
                    if (ret == 0)
                    {
                        // success
                        UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                    }
                    else
                    {
                        // something wrong
                        UISystem.Instance.OnLoadOK(gameObject);
                    }
                }
                );
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.WDJ))
            {
                WDJSDK.Instance.Login(delegate(int ret)
                {
                    if (ret == 0)
                    {
                        // success
                        UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                    }
                    else
                    {
                        // something wrong
                        UISystem.Instance.OnLoadOK(gameObject);
                    }
                }
                );
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.DL))
            {
				DebugLog.Log("downjoy login");
                DownjoySDK.Instance.Login(delegate(int ret)
                {
                    if (ret == 0)
                    {
                        // success
                        UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                    }
                    else
                    {
                        // something wrong
                        UISystem.Instance.OnLoadOK(gameObject);
                    }
                }
                );
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.TXWY))
            {
				DebugLog.Log("txwy login");

				// The counter is reset before each login and increased on every callback run, so
				// it counts the callbacks of this attempt.
				TxwySDK.Instance.m_n32LoingCount = 0;
                TxwySDK.Instance.Login(delegate(int ret)
                {
					TxwySDK.Instance.m_n32LoingCount += 1;

                    if (ret == 0)
                    {
                        // success
                        UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                    }
                    else
                    {
                        // something wrong
                        UISystem.Instance.OnLoadOK(gameObject);
                    }
                }
                );
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Anzhi))
            {
				DebugLog.Log("anzhiSDK 登录");
                AnzhiSDK.Instance.Login(delegate(int ret)
                {
                    if (ret == 0)
                    {
                        // success
                        UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                    }
                    else
                    {
                        // something wrong
                        UISystem.Instance.OnLoadOK(gameObject);
                    }
                }
                );
            }
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Huawei))
			{
				DebugLog.Log("hwSDK login");
				HuaweiSDK.Instance.Login(delegate(int ret)
				{
					if (ret == 0)
					{
						// success
						UISystem.Instance.ShowLoading(gameObject);
						Master.Login(OnMasterLogin);
					}
					else
					{
						// something wrong
						UISystem.Instance.OnLoadOK(gameObject);
					}
				}
				);
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Meizu))
			{
				DebugLog.Log("mz login");
				MeizuSDK.Instance.Login(delegate(int ret)
				                        {
					if (ret == 0)
					{
						// success
						UISystem.Instance.ShowLoading(gameObject);
						Master.Login(OnMasterLogin);
					}
					else
					{
						// something wrong
						UISystem.Instance.OnLoadOK(gameObject);
					}
				}
				);
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Vivo))
			{
				DebugLog.Log("VivoSDK login");

				VivoSDK.Instance.Login(delegate(int ret)
				{
					if (ret == 0)
					{
						// success
						UISystem.Instance.ShowLoading(gameObject);
						Master.Login(OnMasterLogin);
					}
					else
					{
						// something wrong
						UISystem.Instance.OnLoadOK(gameObject);
					}
				}
				);
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Kudong))
			{
				DebugLog.Log("KudongSDK login");
				KudongSDK.Instance.Login(delegate(int ret)
				{
					if (ret == 0)
					{
						// success
						UISystem.Instance.ShowLoading(gameObject);
                        Master.Login(OnMasterLogin);
                        // Sends whatever GameServerID UserPassportData holds at this moment, but
                        // only if it is not the empty string.
                        if(UserPassportData.GameServerID != string.Empty)
                        {
                            KudongSDK.Instance.SendServerId(UserPassportData.GameServerID);
                        } 
					}
					else
					{
						// something wrong
						UISystem.Instance.OnLoadOK(gameObject);
					}
				}
				);
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Baidu))
			{
				DebugLog.Log("BaiduSDK login");

				BaiduSDK.Instance.Login(delegate(int ret)
                        {
					if (ret == 0)
					{
						// success
						UISystem.Instance.ShowLoading(gameObject);
						Master.Login(OnMasterLogin);
					}
					else
					{
						// something wrong
						UISystem.Instance.OnLoadOK(gameObject);
					}
				}
				);
			}
        }
        else if (GameClient.Instance.isPassport || GameClient.Instance.isSpp)
        {
            // Without SPP server info, the click does nothing.
            if (Renbemex.SPP.ServerInfo != null)
            {
                UISystem.Instance.CreateLayer("LoginRegister/AccountLogin/AccountLogin");
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Takes the token as a string so a device message can reach it. It marks the session as logged
    /// in through an SDK, then runs the master login with that token.
    /// </summary>
    public void masterLoginCallback(string token)
    {
        DebugLog.Log("masterLoginCallback " + token);
        GameClient.Instance.LogoutBySDK = true;
        Master.Login(OnMasterLogin, token);
    }

    void PTMInitCallback(string info)
    {
    }

    void PTMReadFileCallback(string info)
    {
    }

    void PTMLoginCallback(string info)
    {
    }

    //登出回调
    void PTMLoginOutCallback(string info)
    {
        DebugLog.Log("PTMLoginOutCallback");
        DebugLog.Log("info = " + info);
    }

    //支付回调
    void PTMPayCallback(string info)
    {
        DebugLog.Log("PTMPayCallback");
        DebugLog.Log("info = " + info);
    }


    void OnClickFacebookLogin()
    {
        // Gets Facebook OAuth. Any non-zero result shows passport_svrerror; zero raises the cover
        // and logs into the game with Facebook.
        Singleton<RenbemexSDK>.Instance.GetOAuth_Facebook(delegate(int retgetoauth)
            {
                if (retgetoauth != 0)
                {
                    RenbemexSDK.ShowAlphaMsgBox("passport_svrerror");
                    return;
                }
                UISystem.Instance.ShowLoading(gameObject);
                LoginGameByFacebook();
            });
    }

    /// <summary>
    /// Handles Master.Login's reply. A failure lifts the cover and shows a network or server
    /// message. Data without "current" is treated like a network error. New accounts go to the
    /// server list, and other accounts log into the game server, then reach either the nickname
    /// layer or user info and the update scene.
    /// </summary>
    public void OnMasterLogin(Response ret)
    {
		if (!ret.Success)
        {
            UISystem.Instance.OnLoadOK(gameObject);
            if (ret.NetError)
            {
                UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox",
                 delegate(GameObject layer)
                 {
                     Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                     dlg.Init("http_io", "dialog_sclose");
                 }
                );
            }
            else
            {
                UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox",
                 delegate(GameObject layer)
                 {
                     Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                     dlg.Init(string.Empty, "dialog_sclose");
                     dlg.setInfoText(ret.ErrorMessage);
                 }
                );
            }
            return;
        }

        DebugLog.Log(ret.Data.ToJson());
        if (!ret.Data.Contains("current"))
        {
            UISystem.Instance.OnLoadOK(gameObject);
			
            UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox",
              delegate(GameObject layer)
              {
                  Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                  dlg.Init("http_io", "dialog_sclose");
              }
             );

            UISystem.Instance.OnLoadOK(gameObject);
            return;
        }

        // The cast throws if "new" is missing or is not a boolean.
        if ((bool)ret.Data["new"])
        {
            UISystem.Instance.OnLoadOK(gameObject);
            // A new account picks its server: the list shows the master's current server name and
            // preselects its GS_ID.
            UISystem.Instance.CreateLayer("LoginRegister/AccountLogin/AccountLogin_ServerList", delegate(GameObject layer)
            {
                AccountLogin_ServerList serverList = layer.GetComponent<AccountLogin_ServerList>();
                serverList.MasterInit();
                serverList.SetSelect(Master.currentServer["GS_ID"].ToString());
            }
            );

        }
        else
        {
            GameServerLogin.Login(delegate(Response retMpLogin)
            {
                if (!retMpLogin.Success)
                {
                    UISystem.Instance.OnLoadOK(gameObject);
                    UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox",
                        delegate(GameObject layer)
                        {
                            Alpha_MsgBox dlg = layer.GetComponent<Alpha_MsgBox>();
                            dlg.Init("http_io", "dialog_sclose");
                        }
                       );
                    return;
                }

                // The Contains check comes first, so a reply without isSetNick goes on to user
                // info; only a value of exactly 1 opens the nickname layer.
                if (retMpLogin.Data.Contains("isSetNick") && int.Parse(retMpLogin.Data["isSetNick"].ToString()) == 1)
                {
                    UISystem.Instance.OnLoadOK(gameObject);
                    AccountLogin_Register.Flashback(gameObject);
                }
                else
                    HttpClient.Instance.Request("user.php?do=GetUserinfo&OpenCardChip=1", null, delegate(Response retInfo)
                    {
                        if (retInfo.Success)
                        {
                            // Success leaves the login screen for the update scene; failure only
                            // lifts the cover.
                            GameClient.Instance.LoadScene("update");
                        }
                        else
                            UISystem.Instance.OnLoadOK(gameObject);
                    }
                   );
            }
            );
        }
    }

    void LoginGameByFacebook()
    {
        // When the result is 0 but no login key is stored yet, this method runs again by name
        // after 3 seconds. The retries go on until the key exists or the SDK reports failure. With
        // the key, it logs into the game server and OnLogin handles the reply.
        Singleton<RenbemexSDK>.Instance.LoginGameByFacebook(delegate(int ret)
            {
                if (ret == 0)
                {
                    // success
                    if (!UserPassportData.hasLoginGameKey())
                    {
                        // LoginGameByFacebook Failed
                        Invoke("LoginGameByFacebook", 3.0f);
                        return;
                    }

                    UISystem.Instance.ShowLoading(this.gameObject);
                    GameServerLogin.Login(OnLogin);
                }
                else
                {
                    // something wrong for Facebook login
                    UISystem.Instance.OnLoadOK(gameObject);
                }
            });
    }

    void OnClickVKLogin()
    {
        // Works like the Facebook path, but a retry repeats the whole VK login, and no cover is
        // raised before GameServerLogin.
        Singleton<RenbemexSDK>.Instance.LoginGameByVK(delegate(int ret)
        {
            if (ret == 0)
            {
                // success
                if (!UserPassportData.hasLoginGameKey())
                {
                    // LoginGameByVK Failed
                    Invoke("OnClickVKLogin", 3.0f);
                    return;
                }

                GameServerLogin.Login(OnLogin);
            }
            else
            {
                // something wrong for VK login
                UISystem.Instance.OnLoadOK(gameObject);
            }
        });
    }

    void OnCheckVersion(Response ret)
    {
        // Success loads the update scene; failure lifts the cover.
        if (ret.Success)
            GameClient.Instance.LoadScene("update");
        else
            UISystem.Instance.OnLoadOK(gameObject);
    }

    bool ShowMetroPrivacy()
    {
        // Acts only before the first login, when the loginedGame pref is missing. It loads the
        // service text, shows it as HTML and returns true. Agree runs UDIDLogin and refuse quits
        // the app. Agreeing here leaves the pref unset, and the method returns false once the pref
        // exists.
        if (!PlayerPrefs.HasKey("loginedGame"))
        {
			string servicePath = "Language/service_chs";

			ResourceSystem.Load(servicePath, (Object asset)=> 
			{
				TextAsset textAsset = asset as TextAsset;
				string htmlStr = textAsset.text;
				// The TextAsset is unloaded after its text is copied; htmlStr keeps the string.
				Resources.UnloadAsset(textAsset);

				UISystem.Instance.CreateMessageBox("CommonWindows/Agree_Cancel_HtmlMsgBox", delegate(GameObject layer)
				{
					Agree_Cancel_HtmlMsgBox dlg = layer.GetComponent<Agree_Cancel_HtmlMsgBox>();
					dlg.Init(htmlStr);
					dlg.SetCallback(delegate(int ret)
					{
						if (ret == 1)
						{
                            UDIDLogin();
						}
						else
						{
							Application.Quit();
						}
					});
				});
			}); 
            return true;
        }
        return false;
    }

    bool ShowWP8Privacy()
    {
        // On the first login, shows policy_age. Agree stores loginedGame, so the box is skipped
        // next time, and runs UDIDLogin; refuse quits the app.
        if (!PlayerPrefs.HasKey("loginedGame"))
        {
            UISystem.Instance.CreateMessageBox("CommonWindows/Agree_Cancel_MsgBox", delegate(GameObject layer)
                            {
                                Agree_Cancel_MsgBox dlg = layer.GetComponent<Agree_Cancel_MsgBox>();
                                dlg.Init("policy_age");
                                dlg.SetCallback(delegate(int ret)
                                                {
                                                    if (ret == 1)
                                                    {
                                                        PlayerPrefs.SetString("loginedGame", "true");
                                                        UDIDLogin();
                                                    }
                                                    else
                                                    {
                                                        Application.Quit();
                                                    }
                                                });
                            });
            return true;
        }
        return false;
    }


    bool ShowPrivacy()
    {
        // Always false, so OnNextTimeClick never shows a privacy prompt.
        return false;
    }

    void ServerSwitchInit()
    {
        // The server-switch toggles stay hidden, so their handlers below fire only if something
        // else shows the panel.
        m_pobjServerSwitch.SetActive(false);
    }

    /// <summary>
    /// A toggle handler that is called on both check and uncheck and acts only on check. It clears
    /// the saved login prefs, switches to SPP login with this endpoint's URL, game name, origin and
    /// client type, and sets up SPP again with them.
    /// </summary>
    void OnActivateWP(bool bChecked)
    {
        if (!bChecked)
        {
            return;
        }
        DebugLog.Log("OnActivateWP");
        ClearPlayerPrefs();

        GameClient.Instance.m_eLoginEngry = GameClient.LoginEntry.Spp;
		GameClient.Instance.m_strPassPortLoginURL = "http://wspp.game-portal.example/";
        GameClient.Instance.m_strGameName = "HXHY_WP8_CHS";
        GameClient.Instance.m_strOrigin = "WP8";
        GameClient.Instance.m_strClientType = "wp8";
        Renbemex.SPP.Init(GameClient.Instance.m_strPassPortLoginURL, GameClient.Instance.UDID,
            GameClient.Instance.m_strClientType, GameClient.Instance.m_strGameName, GameClient.Instance.m_strLocale, GameClient.Instance.m_strOrigin);
    }

    /// <summary>
    /// Same as OnActivateWP, but with a local endpoint.
    /// </summary>
    void OnActivatePC(bool bChecked)
    {
        if (!bChecked)
        {
            return;
        }
        DebugLog.Log("OnActivatePC");
        ClearPlayerPrefs();

        GameClient.Instance.m_eLoginEngry = GameClient.LoginEntry.Spp;
		GameClient.Instance.m_strPassPortLoginURL = "http://localhost:8077/";
        GameClient.Instance.m_strGameName = "HXHY_WP8_CHS";
        GameClient.Instance.m_strOrigin = "WP8";
        GameClient.Instance.m_strClientType = "wp8";
        Renbemex.SPP.Init(GameClient.Instance.m_strPassPortLoginURL, GameClient.Instance.UDID,
            GameClient.Instance.m_strClientType, GameClient.Instance.m_strGameName, GameClient.Instance.m_strLocale, GameClient.Instance.m_strOrigin);
    }

    /// <summary>
    /// Same as OnActivateWP, but with the android client type and origin and its own game name and
    /// URL.
    /// </summary>
    void OnActivateAndroidiOS(bool bChecked)
    {
        if (!bChecked)
        {
            return;
        }
        DebugLog.Log("OnActivateAndroidiOS");
        ClearPlayerPrefs();

        GameClient.Instance.m_eLoginEngry = GameClient.LoginEntry.Spp;
		GameClient.Instance.m_strPassPortLoginURL = "http://spp.game-portal.example/";
        GameClient.Instance.m_strGameName = "HXHY_DROID_CHS";
        GameClient.Instance.m_strOrigin = "ANDROID";
        GameClient.Instance.m_strClientType = "android";
        Renbemex.SPP.Init(GameClient.Instance.m_strPassPortLoginURL, GameClient.Instance.UDID,
            GameClient.Instance.m_strClientType, GameClient.Instance.m_strGameName, GameClient.Instance.m_strLocale, GameClient.Instance.m_strOrigin);
    }

    /// <summary>
    /// Same as OnActivateWP, but with the test game name and its own URL.
    /// </summary>
    void OnActivateTest(bool bChecked)
    {
        if (!bChecked)
        {
            return;
        }
        DebugLog.Log("OnActivateTest");
        ClearPlayerPrefs();

        GameClient.Instance.m_eLoginEngry = GameClient.LoginEntry.Spp;
        GameClient.Instance.m_strPassPortLoginURL = "http://203.0.113.76/";
        GameClient.Instance.m_strGameName = "CARD-HYRZ-TEST";
        GameClient.Instance.m_strOrigin = "WP8";
        GameClient.Instance.m_strClientType = "wp8";
        Renbemex.SPP.Init(GameClient.Instance.m_strPassPortLoginURL, GameClient.Instance.UDID,
            GameClient.Instance.m_strClientType, GameClient.Instance.m_strGameName, GameClient.Instance.m_strLocale, GameClient.Instance.m_strOrigin);
    }

	/// <summary>
	/// Same as OnActivateTest, but with another endpoint.
	/// </summary>
	void OnActivateTestSelfSvr(bool bChecked)
	{
		if (!bChecked)
		{
			return;
		}
		DebugLog.Log("OnActivateTestSelfSvr");
		ClearPlayerPrefs();
		
		GameClient.Instance.m_eLoginEngry = GameClient.LoginEntry.Spp;
		GameClient.Instance.m_strPassPortLoginURL = "http://192.168.1.222/master/";
		GameClient.Instance.m_strGameName = "CARD-HYRZ-TEST";
		GameClient.Instance.m_strOrigin = "WP8";
		GameClient.Instance.m_strClientType = "wp8";
		Renbemex.SPP.Init(GameClient.Instance.m_strPassPortLoginURL, GameClient.Instance.UDID,
		               GameClient.Instance.m_strClientType, GameClient.Instance.m_strGameName,
		               GameClient.Instance.m_strLocale, GameClient.Instance.m_strOrigin);
	}

    void ClearPlayerPrefs()
    {
		// The first call only clears isInitSelectServer and returns. Later calls delete every pref
		// and then the listed login keys by name.
		if(isInitSelectServer)
		{
			isInitSelectServer = false;
			return;
		}
        PlayerPrefs.DeleteAll();

        List<string> keyList = new List<string>()
        {
            "AccountLoginName",
            "loginedGame",
            "PassPort",
            "Master_User",
            "Master_Server",
            "SPP_User",
            "PlayTestSeleted",
            "loginedGame",
        };

        foreach (string key in keyList)
        {
            PlayerPrefs.DeleteKey(key);
        }
    }

     void OnGetServerList()
    {
        // Styles both login buttons with login_bk, as Start_ does when SPP server info already
        // exists.
        m_spriteUIID.spriteName = "login_bk";
        m_spriteAccount.spriteName = "login_bk";
    }
}
