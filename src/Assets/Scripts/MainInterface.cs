/*
 * Drives the game's main screen: once the scene loads it fires a batch of server requests and
 * counts their replies down, then reports the screen loaded, starts the guide and shows the
 * activity popup once from Update. A 3D background scene, loaded by path and parented under
 * m_pobjBackground, holds the camera that button handlers fly toward a feature before that
 * feature's UI layer opens. The static m_btnType remembers which feature was chosen, so
 * OnBackButton can fly the camera back from the same pose. The rest handles welfare and free-card
 * labels, a self-rescheduling boss auto-fight loop, and buttons that open layers or spawn prefabs.
 */
using System;
using UnityEngine;
using LitJson ;
using Type = System.Type;

public class MainInterface : MonoBehaviour 
{
	/// <summary>
	/// Replies still expected before the screen counts as loaded; CheckRet decrements it until it
	/// reaches zero.
	/// </summary>
	int m_n32RequestCount = 0;
	public GameObject m_objUserSignAwardInterfacePrefab;
	public GameObject m_pobjBackground;
    public ChatHints m_pobjChatHints;
    public GameObject m_pobjRechargePanel;
	public GameObject m_objCDAwardRegion;
    /// <summary>
    /// Set by OnGetWelfare: true when at least one level reward has a required level at or below
    /// the player's and no "Get" key.
    /// </summary>
    public bool m_bGetLevelWelfare = false;
    /// <summary>
    /// Set by OnGetWelfare: true when any pay reward entry's "Get" compares equal to 1.
    /// </summary>
    public bool m_bGetPayWelfare = false;
    GameObject m_objCDAward;
	/// <summary>
	/// Activity data from OnGetActivity, handed to the activity layer that Update opens once
	/// loading ends.
	/// </summary>
	JsonData			m_JsActivitys;
	DateTime			m_ServerTime; 	
	/// <summary>
	/// One-shot trigger that CheckRet sets when the last startup reply arrives; Update consumes it.
	/// </summary>
	bool m_bActivity = false;
    /// <summary>
    /// Once true, CheckRet stops decrementing the request count, so later replies cannot report
    /// loading a second time.
    /// </summary>
    bool m_bStart = false;

    /// <summary>
    /// Gift fireworks effect that is currently playing; non-null blocks OnClickGift from starting
    /// another.
    /// </summary>
    Effect m_pobjGiftEffect;

    GameObject m_pobjBackgroundCamera;
	/// <summary>
	/// Sentinel for "no camera target", set to (-100000, -100000, -100000), a point no real target
	/// is at; HandleInput compares m_targetPos against it.
	/// </summary>
	Vector3    m_invalidPos;
	Vector3    m_cameraInitPos;
	Quaternion m_cameraInitRot;
	Vector3    m_targetPos;
	/// <summary>
	/// True while HandleInput is returning the background camera to its starting pose.
	/// </summary>
	bool	m_bCameraBack;

    /// <summary>
    /// Receiver for OnBackButton's tween callback; only OnRefresh's load callback assigns it.
    /// </summary>
    public static GameObject m_This;
	public static Camera m_2dCamera;
	public static Camera m_3dCamera;

    float m_fCanFightime;

    /// <summary>
    /// When true, feature buttons fly the 3D camera before opening their layer; when false they
    /// open the layer at once.
    /// </summary>
    bool beCameraMove = true;
	public bool IsCameraMove { get { return beCameraMove; } }

	enum BtnType
	{
		Society,//社\交
		Missson,//任\务
		Atheletics,//精\英
		Scroll,//宝\库
		Strength,//强\化
		Null,
	};

	/// <summary>
	/// Static so it persists across instances and static calls: OnBackButton reads it to pick the
	/// pose it tweens back from.
	/// </summary>
	static BtnType m_btnType = BtnType.Null;
	public static bool s_IsCompletionFlash = true;

	public LightControl m_objLightScript ;

	/// <summary>
	/// Runs when the UI system finishes loading this screen: records the login in PlayerPrefs,
	/// reads the camera setting, then loads the 3D background. The startup requests are sent only
	/// outside local test mode.
	/// </summary>
	private void OnLoad(UISystem.LoadOperation op)
	{
		UISystem.Instance.HideLoading();
		PlayerPrefs.SetString("loginedGame", "true");
        PlayerPrefs.Save();

        // Camera flying is the inverse of UserSettings.D3CameraMoving.
        beCameraMove = !UserSettings.D3CameraMoving;

		m_2dCamera = UISystem.Instance.uiRoot.GetComponentInChildren<Camera>();

        // Asynchronous load: the camera pose fields set inside are not ready until the callback
        // runs.
        ResourceSystem.Load("Effects/Scene_Main/Main", delegate (UnityEngine.Object asset)
        {
            GameObject obj = Instantiate(asset) as GameObject;
            m_pobjBackgroundCamera = obj;
            obj.transform.parent = m_pobjBackground.transform;
            m_3dCamera = obj.GetComponentInChildren<Camera>();
			// Vector3.one * 100000 subtracted from zero gives the sentinel (-100000, -100000,
			// -100000).
			m_invalidPos = Vector3.zero - Vector3.one * 100000 ;
			m_cameraInitPos = obj.transform.position;
			m_cameraInitRot = obj.transform.rotation;
			m_targetPos = m_invalidPos;
			m_bCameraBack = false;
            m_objLightScript = obj.GetComponent<LightControl>();

        });

		if (!GameClient.Instance.IsLocalTest)
		{
            DebugLog.Log("GameClient.Instance.IsLocalTest");
			AfterLogin();
		}
		
		// The screen stays in its loading state; CheckRet later ends it through UISystem.OnLoadOK
		// once every reply has arrived.
		op.bInLoading = true;
		AudioSystem.PlayMainSound();
	}

	/// <summary>
	/// The recharge panel is shown only when user info exists and hadCharged is false.
	/// </summary>
	void OnChargeChanged()
	{
		if (UserData.Instance.Info == null)
		{
			m_pobjRechargePanel.SetActive(false);
		}
		else
		{
			m_pobjRechargePanel.SetActive(!UserData.Instance.Info.hadCharged);
		}
	}

	/// <summary>
	/// Re-enables the UI camera with the culling mask that Close2DCamera cleared; it is also the
	/// callback name OnBackButton's tween calls when it ends.
	/// </summary>
	void Open2DCamera()
	{
		if (m_2dCamera.enabled == false)
		{
			m_2dCamera.enabled = true;
			m_2dCamera.cullingMask = 0x2000000;
		}
	}

	/// <summary>
	/// Turning the UI camera off and zeroing its mask leaves only the 3D camera drawing while it
	/// flies.
	/// </summary>
	public static void Close2DCamera()
	{
		if (m_2dCamera.enabled == true)
		{
			m_2dCamera.enabled = false;
			m_2dCamera.cullingMask = 0;
		}
	}

	/// <summary>
	/// Tears down the main screen's chat and 3D background; with no background loaded it returns
	/// before CloseCampaign.
	/// </summary>
	void OnHide()
	{

		ChatUI.Shutdown();
		if (m_pobjBackgroundCamera == null)
			return;
		Destroy(m_pobjBackgroundCamera);
		m_pobjBackgroundCamera = null;
		CloseCampaign();
	}

	/// <summary>
	/// Tweens the 3D camera over 0.4 seconds back to the home position that D3CameraItweenMoving
	/// starts from. Each branch's from value equals that method's to value for the same button.
	/// Open2DCamera runs on m_This when the tween ends.
	/// </summary>
	public static void OnBackButton()
	{
		Close2DCamera();
		// The UI camera is hidden first and comes back only in the tween's finish callback.
		TweenPosition tp =  TweenPosition.Begin(m_3dCamera.gameObject, 0.4f,new Vector3(-1234.391f,-59.64496f,-0.2527487f));
		tp.eventReceiver = m_This;
		tp.callWhenFinished = "Open2DCamera";
		// With BtnType.Null no branch runs, so the tween starts from wherever the camera is now.
		if (m_btnType == BtnType.Scroll)
		{
			tp.from = new Vector3(-919.3007f, -45.33807f, 10.88845f);
		}
		else if (m_btnType == BtnType.Society)
		{
			tp.from = new Vector3(-955.8972f, -82.02431f, 36.16009f);
		}
		else if (m_btnType == BtnType.Strength)
		{
			tp.from = new Vector3(-956.7405f, -57.73211f, -27.74581f);
		}
		else if (m_btnType == BtnType.Atheletics)
		{
			tp.to = new Vector3(-1234.391f, -59.64496f, -0.2527487f);
			tp.from = new Vector3(-938.4852f, -62.98739f, 72.54105f);
		}
		else if (m_btnType == BtnType.Missson)
		{
			tp.to = new Vector3(-1234.391f, -59.64496f, -0.2527487f);
			tp.from = new Vector3(-911.5399f, -48.47116f, -64.96185f);
		}
	}
	/// <summary>
	/// Called when the screen is shown again. It reloads the 3D background only if OnHide destroyed
	/// it, and unlike OnLoad it does not reset the stored initial camera pose.
	/// </summary>
	void OnRefresh(UISystem.LoadOperation op)
	{
		// just for do some initialize at beginning.
		GameClient.Instance.GC();
		Singleton<GuideSystem>.Instance.OnEvent(GuideCondition.EnterMainUI);

        // The early return also skips CloseCampaign and the CloseAwardBox broadcast.
        if (m_pobjBackgroundCamera != null)
			return;

        ResourceSystem.Load("Effects/Scene_Main/Main", delegate(UnityEngine.Object asset) 
		{
			GameObject obj = Instantiate(asset) as GameObject;
			m_pobjBackgroundCamera = obj;
			obj.transform.parent = m_pobjBackground.transform;
			m_3dCamera = obj.GetComponentInChildren<Camera>();
			m_This = this.gameObject;
            m_objLightScript = obj.GetComponent<LightControl>();
        });

		CloseCampaign();   
		// DontRequireReceiver lets the broadcast pass when no child has a CloseAwardBox method.
		BroadcastMessage("CloseAwardBox", SendMessageOptions.DontRequireReceiver);
    }

	void OnDestroy()
	{
		ChatUI.Shutdown();
	}

	/// <summary>
	/// Sends every startup request and shows the loading screen until CheckRet has counted all
	/// replies.
	/// </summary>
	void AfterLogin()
	{
        UISystem.Instance.ShowLoading(this.gameObject);

		UserData.Instance.RequestUserInfo();
		UserData.Instance.RequestThieves();
		UserData.Instance.RequestLegion();
		UserData.Instance.RequestUserCardGroup();
		UserData.Instance.RequestUserCards();
        UserData.Instance.RequestUserRunes();

        HttpClient.Instance.Request("activity.php?do=ActivityInfo",  null, OnGetActivity);
        HttpClient.Instance.Request("shop.php?do=GetWelfare",null,OnAckGetWelfare);
        HttpClient.Instance.Request("user.php?do=GetBackGround", null,OnGetBackGround);
        // Nine matches the nine reply handlers in this class that each call CheckRet once: the six
        // UserData-related ones and the three HttpClient callbacks above.
        m_n32RequestCount = 9;
    }

	void OnTestLogin()
	{
		AfterLogin();
    }

	/// <summary>
	/// On a successful reply whose actStatus.status is not "0", replaces any existing online-reward
	/// box with a fresh one built from the reply.
	/// </summary>
	void OnGetGameAward(Response ret)
	{

		DebugLog.Log(ret.Data.ToJson());
        if (ret.Success && ret.Data["actStatus"]["status"].ToString() != "0" )
		{
            // 1.销毁非空
            if (m_objCDAward != null)
            {
                Destroy(m_objCDAward);
                m_objCDAward = null;
            }
            // 2.创建原有的货箱
            ResourceSystem.Load( "GUI/MainInterface/CDAwardNotice", delegate(UnityEngine.Object prefab) 
                { 
                    m_objCDAward = Instantiate( prefab ) as GameObject; 
                    m_objCDAward.transform.parent = m_objCDAwardRegion.transform;

                    m_objCDAward.transform.localScale = Vector3.one;
                    m_objCDAward.transform.localPosition = Vector3.zero;

                    ShowCDAward script = m_objCDAward.GetComponent<ShowCDAward>();
                    script.Init(ret.Data);
                });
		}
	}

    public void GetFreeCardStatus()
    {
        HttpClient.Instance.Request("freecard.php?do=CheckStatus", null, OnGetFreeCardStatus);
    }

    /// <summary>
    /// The free-card label is created when key "2" or key "3" holds "0", and destroyed otherwise; a
    /// failed reply changes nothing.
    /// </summary>
    void OnGetFreeCardStatus(Response ret)
    {
        if (ret.Success)
        {
            if (ret.Data["2"].ToString().Equals("0") || ret.Data["3"].ToString().Equals("0"))
            {
                UISystem.Instance.BroadcastMessage("CreateFreeCardLabel");
            }
            else
            {
                UISystem.Instance.BroadcastMessage("DestroyFreeCardLabel");
            }
        }
    }

    void GetWelfare()
    {
        HttpClient.Instance.Request("shop.php?do=GetWelfare", null, OnGetWelfare);
    }

    /// <summary>
    /// Recomputes both welfare flags from scratch on every successful reply, then shows the welfare
    /// label if either flag is set. Network errors and failures leave the flags and label as they
    /// were.
    /// </summary>
    void OnGetWelfare(Response ret)
    {
        if (ret.NetError) return;
        if (!ret.Success) return;

        DebugLog.Log(ret.ToJson());
        JsonData objPayWelfare = ret.Data["PayWelfare"];
        JsonData objLevelWelfare = ret.Data["LevelWelfare"];
        m_bGetPayWelfare = false;
        m_bGetLevelWelfare = false;
        for (int i = 0; i < objPayWelfare.Count; i++ )
        {
            if (objPayWelfare[i]["Get"].Equals(1))
            {
                m_bGetPayWelfare = true;                
            }
        }
        for (int i = 0; i < objLevelWelfare.Count; i++)
        {
            // Example: at player level 15, an entry with Level 10 and no "Get" key sets the flag;
            // one with Level 20, or one that has "Get", does not.
            if (!objLevelWelfare[i].Contains("Get") &&
                Int32.Parse(objLevelWelfare[i]["Level"].ToString()) <= UserData.Instance.Info.Level)
            {
                m_bGetLevelWelfare = true;
            }
        }
        if (m_bGetPayWelfare || m_bGetLevelWelfare)
        {
            UISystem.Instance.BroadcastMessage("CreateWelfareLabel");
        }
        else
        {
            UISystem.Instance.BroadcastMessage("DestroyWelfareLabel");
        }
    }

    /// <summary>
    /// Handles the user-info reply. Success starts the follow-up work: a TCP connection, platform
    /// reporting, optional online-reward status, free-card status and, on certain platforms,
    /// welfare. CheckRet runs even on failure, so the count still reaches zero.
    /// </summary>
    void OnGetUserInfo(Response ret)
	{
		if (ret.Success)
		{
            UserData.Instance.StartRequestUserInfo();

            // Outside the editor the connection always opens; inside the editor only when
            // m_bConnectTcp is set.
            if (!Application.isEditor || GameClient.Instance.m_bConnectTcp)
            {
                Singleton<MsgHandler>.Instance.Connect();
            }

			// 分享数据
			RenbemexSDK.ShareData();

			//如果是UC平台，上报玩家数据
			if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.UC) && !UCConfig.haveSentLoginData)
			{
				UCGameSdk.notifyZone(UserPassportData.ServerName, UserData.Instance.Info.UID, UserData.Instance.Info.NickName);
				JsonData param = new JsonData();
				param["roleId"] = UserData.Instance.Info.UID;
				param["roleName"] = UserData.Instance.Info.NickName;
				param["roleLevel"] = UserData.Instance.Info.Level;
				param["serverId"] = UserPassportData.GameServerID;
				param["serverName"] = UserPassportData.ServerName;
				String roleInfo = param.ToJson();
				UCGameSdk.submitExtendData("loginGameRole", roleInfo);
				UCConfig.haveSentLoginData = true;
			}

			// A "gameaward" entry in the language table acts as a switch: online rewards are
			// queried only when it exists and parses to a non-zero int.
			if (FunctionCtlSystem.m_objLanguageTable != null && FunctionCtlSystem.m_objLanguageTable.Contains("gameaward"))
			{
				if ((int.Parse(FunctionCtlSystem.m_objLanguageTable["gameaward"].ToString()) != 0))
				{
					HttpClient.Instance.Request("onlineReward.php?do=GetCurStatus", null, OnGetGameAward);
				}
			}

            GetFreeCardStatus();

            if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.MELVOFEN) || GameClient.Instance.hasPlatform(GameClient.MasterPlatform.IOS_MELVOFEN))
            {
                // 获取奖励
                GetWelfare();
            } 
		}
		CheckRet(ret);
	}

	void OnGetThieves(Response ret)
	{
		CheckRet(ret);
    }

    void OnGetBackGround(Response ret)
    {
        if (ret.Success)
        {
        }
        CheckRet(ret); 
    }

    /// <summary>
    /// Keeps the activity data for Update. When the reply carries no server time it falls back to
    /// the local clock, and GameClient shares the result.
    /// </summary>
    void OnGetActivity(Response ret)
    {
        // CheckRet can set m_bActivity before the data below is stored, but Update cannot run
        // until this method returns, so the popup still sees the data.
        CheckRet(ret);
        if (ret.Success)
        {
            m_JsActivitys = ret.Data;
            if (ret.IsServerTime)
            {
                m_ServerTime = ret.ServerTime;
            }
            else
            {
                m_ServerTime = System.DateTime.Now;
            }
            GameClient.Instance.ServerTime = m_ServerTime;
        }
    }
    void OnGetUserLegion(Response ret)
	{
		CheckRet(ret);
	}

	void OnGUIRecharge()
	{
		PayCenter.Open();
	}

	void OnAckGetWelfare(Response ret)
    {
        CheckRet(ret);
		UserData.Instance.OnAckGetWelfare(ret);
	}

	/// <summary>
	/// Shared end step for every startup reply. Before start it decrements the count, and at zero
	/// or below it ends loading, arms the one-shot activity popup and starts the guide.
	/// </summary>
	void CheckRet(Response ret)
	{
        SdkConector_91ios.NdShowToolBar(1);
		if (!m_bStart)
		{
			m_n32RequestCount --;
			if (m_n32RequestCount <= 0)
			{
				UISystem.Instance.OnLoadOK(this.gameObject);
				m_bActivity = true;
				m_bStart = true;

				// Guide data is set up only when user info arrived; loading still ends without it.
				if (UserData.Instance.Info != null)
				{
                    Singleton<GuideSystem>.Instance.InitGuideData() ;
					Singleton<GuideSystem>.Instance.OnEvent(GuideCondition.EnterMainUI);
				}
			}
		}
		if (ret.Success)
        {

        }
    }

	public static bool S_IsCompletionFlash()
	{
		return s_IsCompletionFlash;
	}

	void OnGetUserCardGroup(Response ret)
	{
		CheckRet(ret);
	}

	void OnGetUserCards(Response ret)
	{
		CheckRet(ret);
	}

	void OnGetUserRunes(Response ret)
	{
		CheckRet(ret);
	}

	/// <summary>
	/// Shows the activity popup once after startup. It waits while user info is null, because that
	/// return comes before m_bActivity is cleared.
	/// </summary>
	void Update()
	{
		if (UserData.Instance.Info == null)
			return;
		
		if (m_bActivity)
		{
			// Cleared before the checks, so a missing activity list or a guide refusal cancels the
			// popup for good.
			m_bActivity = false;					
			if (m_JsActivitys == null)
			{
				DebugLog.Log("Activitys is null");
				return;
			}

			if(!Singleton<GuideSystem>.Instance.IsShowActivityUI())
				return;

			UISystem.Instance.CreateLayer("Activity/ActivityInterface", delegate(GameObject layer)
			{
				layer.GetComponent<ActivityInterface>().Init(m_JsActivitys, m_ServerTime);
			});
		}
    }

	/// <summary>
	/// Left click on an object named "TargetSphere" sets a fly-to target. Right click with no
	/// target starts the return to the initial pose. Each call then moves the background camera one
	/// eased step.
	/// </summary>
	void HandleInput()
	{	
		Camera bgCamera = m_pobjBackground.GetComponentInChildren<Camera>();
		if (bgCamera == null)
		{
			return;
		}

		if (Input.GetMouseButtonUp(0) && !m_bCameraBack)
		{
			Ray ray = bgCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit ;
			if (Physics.Raycast(ray, out hit))
			{
				GameObject obj = hit.collider.gameObject;
				if (obj && obj.name == "TargetSphere")
				{
					m_targetPos = obj.transform.position;
					// Stops 80 units short of the sphere along the line from the start position;
					// example: start (0,0,0), sphere (0,0,200) gives target (0,0,120).
					m_targetPos = m_targetPos - 80.0f*Vector3.Normalize(m_targetPos - m_cameraInitPos);
				}
			}
		}
		else if (Input.GetMouseButtonUp(1))
		{
			if (m_targetPos == m_invalidPos)
			{
				m_bCameraBack = true;
			}
		}

		if (m_targetPos != m_invalidPos)
		{
			// Lerp with factor deltaTime*2 covers a share of the remaining distance each frame and
			// never arrives exactly, so a 0.5 threshold ends the move.
			if (Vector3.Distance(bgCamera.transform.position, m_targetPos) > 0.5)
			{	
				bgCamera.transform.position = Vector3.Lerp(bgCamera.transform.position,  m_targetPos, Time.deltaTime*2);
				Quaternion rot = Quaternion.LookRotation(m_targetPos - bgCamera.transform.position);
				bgCamera.transform.rotation = Quaternion.Slerp(bgCamera.transform.rotation, rot, Time.deltaTime*2);
			}
			else
			{
				m_targetPos = m_invalidPos;
			}
		}
		else if (m_bCameraBack)
		{
			// The return moves faster (factor deltaTime*5) and snaps to the exact stored pose once
			// within 0.5.
			bgCamera.transform.position = Vector3.Lerp(bgCamera.transform.position, m_cameraInitPos, Time.deltaTime*5);
			Quaternion rot = Quaternion.LookRotation(bgCamera.transform.position - m_cameraInitPos);
			bgCamera.transform.rotation = Quaternion.Slerp(bgCamera.transform.rotation, m_cameraInitRot , Time.deltaTime*5);

			if (Vector3.Distance(bgCamera.transform.position, m_cameraInitPos) < 0.5)
			{
				bgCamera.transform.position = m_cameraInitPos;
				bgCamera.transform.rotation = m_cameraInitRot;
				m_bCameraBack = false;
			}
		}
	}

	void GuideFinish(bool complete)
	{
		if (!complete)
		{
			return;
		}
	}

	#region 屏幕外按钮 旋转摄像机打开二级面板

	/// <summary>
	/// Tween callback after the camera reaches the chosen feature. It restores the UI camera, tears
	/// down the background, parks this object at z 100000 and opens the feature's layer.
	/// </summary>
	void OnCamItwMovFinish()
	{ 
		Open2DCamera();

		OnHide();
		gameObject.transform.localPosition = new Vector3(0, 0, 100000);

		switch (m_btnType)
		{
            case BtnType.Atheletics:
                UISystem.Instance.CreateLayer("Arena/Arena");
                break;
            case BtnType.Missson:
                UISystem.Instance.CreateLayer("MapStage/MapUI");
                break;
            case BtnType.Scroll:
                UISystem.Instance.CreateLayer("Muse/muse_main");
                break;
            case BtnType.Society:
                UISystem.Instance.CreateLayer("Society/SocietyMainInterface");
                break;
            case BtnType.Strength:
                UISystem.Instance.CreateLayer("StrengthenRoom/StrengthenMainInterface");
                break;		
			case BtnType.Null:
			default:
				break;
		}
	}

	void OnCamItwRotFinish()
	{}
    
    /// <summary>
    /// Flies the 3D camera over 0.4 seconds from the home position to the pose of the feature in
    /// m_btnType, then calls OnCamItwMovFinish. Null returns first, so every tween that starts gets
    /// its to value replaced by a branch below.
    /// </summary>
    void D3CameraItweenMoving()
	{
		if (m_btnType == BtnType.Null)
		{
			return;
		}
		Close2DCamera();

		Vector3 pos = new Vector3(-1234.391f,-59.64496f,-0.2527487f);
		TweenPosition tp =  TweenPosition.Begin(m_3dCamera.gameObject, 0.4f,new Vector3(-520.00f, -28.00f, 38.00f));
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "OnCamItwMovFinish";
		if (m_btnType == BtnType.Scroll)
		{
			tp.from = pos;
			tp.to = new Vector3(-919.3007f, -45.33807f, 10.88845f);
		}
		else if (m_btnType == BtnType.Society)
		{
			tp.from = pos;
			tp.to = new Vector3(-955.8972f, -82.02431f, 36.16009f);
		}
		else if (m_btnType == BtnType.Strength)
		{
			tp.from = pos;
			tp.to = new Vector3(-956.7405f, -57.73211f, -27.74581f);
		}
		else if (m_btnType == BtnType.Atheletics)
		{
			tp.from = pos;
			tp.to = new Vector3(-938.4852f, -62.98739f, 72.54105f);
		}
		else if (m_btnType == BtnType.Missson)
		{
			tp.from = pos;
			tp.to = new Vector3(-911.5399f, -48.47116f, -64.96185f);
		}
    }
	#endregion
    #region 溢血

    /// <summary>
    /// Entry to the auto-boss loop; it continues only while the user's Boss flag and the AutoBoss
    /// setting are both true.
    /// </summary>
    void OnAutoBoss()
    {
        if (UserData.Instance.Info.Boss == true && UserSettings.AutoBoss == true)
        {

            NetSGetAutoBoss();
        }
    }

    void NetSGetAutoBoss()
    {
        HttpClient.Instance.Request("boss.php?do=GetBoss", null, NetRGetAutoBoss);
    }

    /// <summary>
    /// Cancels any pending retry, updates an open BossWar panel if one exists, then fights now or
    /// reschedules. Example: a boss with 500 HP and CanFightTime 30 schedules OnAutoBoss in 30
    /// seconds; zero or less fights at once; 0 HP ends the loop.
    /// </summary>
    void NetRGetAutoBoss(Response ret)
    {
        if (ret.NetError) return;

        if (ret.Success)
        {
            // Cancelling first keeps at most one scheduled OnAutoBoss pending.
            if (IsInvoking("OnAutoBoss"))
            {
                CancelInvoke("OnAutoBoss");
            }
            BossWar pBossWar = FindObjectOfType(typeof(BossWar)) as BossWar;
            m_fCanFightime = float.Parse(ret.Data["CanFightTime"].ToString());
            int BossHp = Int32.Parse(ret.Data["Boss"]["BossCurrentHp"].ToString());
            if (pBossWar != null)
            {
                pBossWar.setHp(BossHp, Int32.Parse(ret.Data["Boss"]["BossHp"].ToString()));
                pBossWar.m_TimeCount.setTime(Int32.Parse(ret.Data["CanFightTime"].ToString()));
                pBossWar.m_labelMyHonor.text = ret.Data["MyHonor"].ToString();
            }
            if (BossHp > 0 && m_fCanFightime <= 0)
            {
                NetSAutoFight();
            }
            else if (BossHp > 0 && m_fCanFightime > 0)
            {
                Invoke("OnAutoBoss", m_fCanFightime);
            }
        }
        else
        {
            return;
        }
    }

    void NetSAutoFight()
    {
        HttpClient.Instance.Request("boss.php?do=Fight", null, NetRAutoFight);

    }
    /// <summary>
    /// A successful fight re-enters OnAutoBoss, which fetches boss state again and decides the next
    /// step.
    /// </summary>
    void NetRAutoFight(Response ret)
    {

        if (ret.Success)
        {
            OnAutoBoss();
        }
        else
        {
            return;
        }
    }


    #endregion
    #region 按钮相应

    /// <summary>
    /// Adds the recharge popup prefab under the recharge panel at z -20, in front of the panel's
    /// content.
    /// </summary>
    void OnClickSideBtn()
    {        
        ResourceSystem.Load("GUI/MainInterface/ShowRecharge", delegate(UnityEngine.Object prefab)
        {
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = m_pobjRechargePanel.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = new Vector3(0, 0, -20);
            ShowRecharge script = obj.GetComponent<ShowRecharge>();
            script.Init("152");
        });  
    }

    void OnCommonActivity()
	{
	}
    void OnShop()
    {
		UISystem.Instance.CreateLayer("Store/UIStore");
    }
    void OnMenu()
	{
		UISystem.Instance.CreateLayer("GameMenu/GameMenu");
    }

    void OnClickActivity()
    {
        UISystem.Instance.CreateLayer("Activity/ActivityInterface", delegate(GameObject layer)
        {
            layer.GetComponent<ActivityInterface>().Enter();
        });

    }

    void OnClickHonorRoll()
    {
        UISystem.Instance.CreateLayer("MainInterface/HonorRoll/HonorRollInterface", delegate(GameObject layer)
        {
            // 1. 调用初始化参数
            HonorRollUI script = layer.GetComponent<HonorRollUI>();
            script.Init();
        });
    }

    /// <summary>
    /// Each feature button either records its type and flies the camera or, with flying off, opens
    /// the same layer that OnCamItwMovFinish would.
    /// </summary>
    void OnClickSociety()
    {
		if (IsCameraMove)
		{
			m_btnType = BtnType.Society;
			D3CameraItweenMoving();
		}
		else
			UISystem.Instance.CreateLayer("Society/SocietyMainInterface");
    }
    void OnClickAtheletics()
    {
        // Arena needs level 11; below that a message box opens instead and no camera move or layer
        // follows.
        if (UserData.Instance.Info.Level < 11)
        {
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
			{
				Alpha_MsgBox boxScript = layer.GetComponent<Alpha_MsgBox>();
				boxScript.Init("openArenaByLevel","dialog_sclose");
			});
            return;
        }
		if (IsCameraMove)
		{
			m_btnType = BtnType.Atheletics;
			D3CameraItweenMoving();
		}
		else
			UISystem.Instance.CreateLayer("Arena/Arena");
    }
    void OnButtonMissson()
    {
        if (IsCameraMove)
        {
			m_btnType = BtnType.Missson;
			D3CameraItweenMoving();
        }
		else
			UISystem.Instance.CreateLayer("MapStage/MapUI");
    }
    void OnClickStrength()
    {
        // Set before the level check, so it stays set even when the level 7 gate blocks entry.
        StrengthenMainInterface.s_isStrengthenAnimation = true;
        if (UserData.Instance.Info.Level < 7)
        {
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
			{
				Alpha_MsgBox boxScript = layer.GetComponent<Alpha_MsgBox>();
				boxScript.Init("openStrengthByLevel", "dialog_sclose");
			});
            return;
        }
		if (IsCameraMove)
		{
			m_btnType = BtnType.Strength;
			D3CameraItweenMoving();
		}
		else
			UISystem.Instance.CreateLayer("StrengthenRoom/StrengthenMainInterface");
    }
    void OnClickScroll()
    {
        // The scroll feature needs level 21.
        if (UserData.Instance.Info.Level < 21)
        {
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
			{
				Alpha_MsgBox boxScript = layer.GetComponent<Alpha_MsgBox>();
				boxScript.Init("openTempleByLevel","dialog_sclose");
			});
            return;
        }
		if (IsCameraMove)
		{
			m_btnType = BtnType.Scroll;
			D3CameraItweenMoving();
		}
		else
			UISystem.Instance.CreateLayer("Muse/muse_main");
    }
	void OnVipBtn()
	{		
		UISystem.Instance.CreateLayer("Vip/VipInterface", delegate(GameObject layer)
		{
			// 1. 调用初始化参数
			VipInterface vipGift = layer.GetComponent<VipInterface>();
			vipGift.Init();
		});
	}


	/// <summary>
	/// Each Press/Release pair switches one feature's highlight in the background's LightControl on
	/// and off; before the scene loads the field is null and nothing happens.
	/// </summary>
	void OnPressStrengthen()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenStrengthenLight(true);
		}
	}

	void OnReleaseStrengthen()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenStrengthenLight(false);
		}
	}

	void OnPressAtheletics()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenAtheleticsLight(true);
		}
	}

	void OnReleaseAtheletics()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenAtheleticsLight(false);
		}
	}

	void OnPressMission()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenMissionLight(true);
		}
	}

	void OnReleaseMission()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenMissionLight(false);
		}
	}

	void OnPressScroll()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenScrollLight(true);
		}
	}

	void OnReleaseScroll()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenScrollLight(false);
		}
	}

	void OnPressSocial()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenSocialsLight(true);
		}
	}

	void OnReleaseSocial()
	{
		if (m_objLightScript != null)
		{
			m_objLightScript.OpenSocialsLight(false);
		}
	}



  	void OnClickApplyFriend()
    {
        UISystem.Instance.CreateLayer("Society/friend/InviteFriendInterface");
    }
    void OnClickBossWar()
    {
        UISystem.Instance.CreateLayer("BossWar/BossWar"  );
	}
	void OnClickThieveWar() 
	{
		UISystem.Instance.CreateLayer("ThieveWar/ThieveList");
	}

	//签到按钮事件
	void OnClickCoinBtn() 
	{
		ResourceSystem.Load("GUI/MainInterface/Coinday",delegate(UnityEngine.Object prefab)
		{
			
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.transform.parent =  this.gameObject.transform;
			obj.transform.localScale = new Vector3(1f,1f,1f);
			obj.transform.localPosition = new Vector3(0,0,-20);
			obj.GetComponent<CoinDay>().Init(this.gameObject);			
		});
	}

	//商店按钮事件
	void OnRewardStore()
	{
		UISystem.Instance.CreateLayer("Store/UIStore");
	}

    void OnClickChopShopBtn()
    {
        ResourceSystem.Load("GUI/ChopShop/ChopShop", delegate(UnityEngine.Object prefab)
        {
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = this.gameObject.transform;
            obj.transform.localScale = Vector3.one;
            // The shop popup sits at z -120, in front of popups placed at -20.
            obj.transform.localPosition = new Vector3(0, 0, -120);
            obj.GetComponent<ChopShopInterface>().Init(this.gameObject);
        });
    }

    void OnClickGame()
    {
        UISystem.Instance.CreateLayer("PlayGround/PlayGroundInterface");

    }

    void OnClickMysticMaze()
    {
        UISystem.Instance.CreateLayer("MysticMaze/MysticMazeUI", delegate(GameObject layer)
        {
        });
    }

    void OnClickJourney()
    {
        UISystem.Instance.CreateLayer("Journey/JourneyInterface", delegate(GameObject layer)
        {
        });
    }

	/// <summary>
	/// Deferred to the next tick, then opens chat through the hints button's OnClick before
	/// starting the whisper to uid.
	/// </summary>
	void  OnWisperToFriend(string uid)
	{
		GameClient.Instance.NextTick(()=>{
			m_pobjChatHints.SendMessage("OnClick");
			ChatUI.Instance.OnWisperToFriend(uid);
		});
	}

	/// <summary>
	/// Allows one firework effect at a time. A null result leaves the field null so a later click
	/// can retry, and the effect's callback clears it when it ends.
	/// </summary>
	void OnClickGift()
	{
		if (m_pobjGiftEffect != null)
        {
            return;
        }
        
		Effect.Create("EFF_XinNian/EFF_YanHua_Da", (effect) =>
                {
                    m_pobjGiftEffect = effect;

                    if (effect == null)
                    {
                        return;
                    }

                    // A child named like the effect in the background scene marks where the effect
                    // goes; without it the effect sits at the background's origin.
                    Transform tf = m_pobjBackgroundCamera.transform.FindChild("EFF_YanHua_Da");

                    effect.transform.parent = m_pobjBackgroundCamera.transform;

                    if (tf != null)
                    {
                        effect.transform.localPosition = tf.localPosition;
                    }
                    else
                    {
                        effect.transform.localPosition = Vector3.zero;
                    }

                    effect.SetCallback(() =>
                    {
                        m_pobjGiftEffect = null;
                    });

                });
	}
	private void OnClickCampaign()
	{

	}

	void CloseCampaign()
	{

	}
    #endregion
}
