/*
 * Fetches a remote JSON configuration and turns its sections into switches that the client reads
 * through getters: payment routes, HTTP timeouts, forum and gift-code limits, battle guide mode
 * and activities. Refresh sends the request, stores the JSON on success, then runs each Set
 * method, each reading one section. Until a response succeeds, the field initializers act as
 * defaults.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 在线参数更新
/// </summary>
class OnlineConfig : Singleton<OnlineConfig>
{
	/// <summary>
	/// Last successful response; every Set method returns early while it is null.
	/// </summary>
	private JsonData m_pobjData;
	/// <summary>
	/// Counts consecutive failed requests for Refresh's retry; set back to 0 on success or once the
	/// retry limit is reached.
	/// </summary>
	private int m_iRequestTime;

	private bool m_bShowMSWarning;		//打开批MS支付的警告
	private bool m_bOpenAliPay = true;	//支付宝开关
    private bool m_bOpenMSPay = true;   //mspay开关
	private bool m_bLimitLv6Chat = true;     // 是否限制论坛领取入口
	private bool m_bLimitGiftCode = true;     // 是否限制礼包码
	private int m_iGuideBattle = 1;//0：跳过战斗，1：引导后跳过，2：引导后自动战斗
	private bool m_isActivities = true;//活动暂时开关

	public OnlineConfig() 
	{
		
	}

	public void Refresh()
	{
		HttpClient.Instance.RequestUrl(
		"https://channel.gameconfig.example/sdk/onlieconfig.php?do=GetConfig",
		null,
		(Response ret) =>
		{
			if(ret.Success)
			{
				// Stored before the Set calls because each reads m_pobjData rather than taking the
				// data as an argument.
				m_pobjData = ret.Data;  
				m_iRequestTime = 0;

				SetUpdateApp();

				SetPaySwitch();
				
				SetHttpTimeout();

				SetLimitLv6Chat();

				SetLimitGiftCode();

				SetGuideBattle();

				SetActivities();
			}
			else
			{
				// Retries only while the failure count is below 3, so a lasting failure stops
				// retrying and leaves earlier switch values as they were.
				if(m_iRequestTime < 3)
				{
					this.Refresh();
					m_iRequestTime++;
				}
				else
				{
					m_iRequestTime = 0;
				}
			}
		});
	}

    public JsonData Data
	{
		get{return m_pobjData;}
	}

	/// <summary>
	/// 支付宝是否开启
	/// </summary>
	public bool OpenAliPay
	{
		get { return m_bOpenAliPay; }
	}

    /// <summary>
    /// mspay是否开启
    /// </summary>
    public bool OpenMSPay
    {
        get { return m_bOpenMSPay; }
    }

	public bool ShowMSWarning
	{
		get { return m_bShowMSWarning; }
	}

	/// <summary>
	/// 6级限制论坛功能是否开启
	/// </summary>
	public bool LimitLv6Chat
	{
		get { return m_bLimitLv6Chat; }
	}

	/// <summary>
	/// 礼包码功能是否开启
	/// </summary>
	public bool LimitGiftCode
	{
		get { return m_bLimitGiftCode; }
	}
	/// <summary>
	/// 活动暂时开关
	/// </summary>
	public bool LimitActivities
	{
		get { return m_isActivities; }
	}

    /// <summary>
    /// 引导战斗控制开关
    /// </summary>
	public int GuideBattle
	{
		get { return m_iGuideBattle; }
	}

	public void SetUpdateApp() 
	{
		if (m_pobjData == null)
		{
			return;
		}
		
		// Acts only while the login/register screen is open, and then takes that screen's
		// component from the top layer.
		if (!UISystem.Instance.InLayer("LoginRegisterUI"))
		{
			return;
		}

		JsonData UpdateApp = m_pobjData["UpdateApp"];
		LoginRegisterUI login = UISystem.Instance.Top.GetComponent<LoginRegisterUI>();
		login.UpdateApp(UpdateApp);
	}

	private void SetPaySwitch()
	{
		if (m_pobjData == null)
		{
			return;
		}

		JsonData paySwitch = m_pobjData["PaySwitch"];
		// Each flag is on only when its entry equals 1; any other value turns that payment route
		// off.
		m_bOpenAliPay = paySwitch["alipay"].Equals(1);
		m_bOpenMSPay = paySwitch["mspay"].Equals(1);
		m_bShowMSWarning = paySwitch["mspay_warning"].Equals(1);
	}

	private void SetHttpTimeout()
	{
		if (m_pobjData == null)
		{
			return;
		}
		// Both values are parsed as floats from their text form.
		HttpClient.Instance.Timeout = float.Parse(m_pobjData["HttpTimeout"]["http"].ToString());
		HttpClient.Instance.BattleTimeout = float.Parse(m_pobjData["HttpTimeout"]["battle"].ToString());
	}

	private void SetLimitLv6Chat()
	{
		if (m_pobjData == null)
		{
			return;
		}
		
		int ShowType = 0;
		JsonData chatSwitch = m_pobjData["Lv6Chat"];
		string FilterString = GameClient.Instance.m_strUmengChannel;
		
		// The entry keyed by this client's channel string wins; if no such key exists, the
		// "default" entry's style is used.
		if (chatSwitch.Contains(FilterString))
		{
			ShowType = int.Parse(chatSwitch[FilterString]["style"].ToString());
		}
		else
		{
			ShowType = int.Parse(chatSwitch["default"]["style"].ToString());
		}
		
		// Style 0 keeps the limit on; any other style, such as 1, lifts it.
		if (ShowType == 0)
		{
			m_bLimitLv6Chat = true;
		}
		else
		{
			m_bLimitLv6Chat = false;
		}
	}

	private void SetLimitGiftCode()
	{
		if (m_pobjData == null)
		{
			return;
		}
		
		int ShowType = 0;
		JsonData giftSwitch = m_pobjData["GiftCode"];
		string FilterString = GameClient.Instance.m_strUmengChannel;
		
		if (giftSwitch.Contains(FilterString))
		{
			ShowType = int.Parse(giftSwitch[FilterString]["style"].ToString());
		}
		else
		{
			ShowType = int.Parse(giftSwitch["default"]["style"].ToString());
		}
		
		// Same mapping as the forum limit: style 0 keeps gift codes limited, anything else lifts
		// the limit.
		if (ShowType == 0)
		{
			m_bLimitGiftCode = true;
		}
		else
		{
			m_bLimitGiftCode = false;
		}
	}

	private void SetGuideBattle()
	{
		if (m_pobjData == null)
		{
			return;
		}
		
		JsonData guideSwitch = m_pobjData["GuideBattle"];
		string FilterString = GameClient.Instance.m_strUmengChannel;
		
		if (guideSwitch.Contains(FilterString))
		{
			// Stores the style as received, so GuideBattle returns whatever number the config
			// holds.
			m_iGuideBattle = int.Parse(guideSwitch[FilterString]["style"].ToString());
		}
		else
		{
			m_iGuideBattle = int.Parse(guideSwitch["default"]["style"].ToString());
		}
	}

	private void SetActivities()
	{
		if (m_pobjData == null)
		{
			return;
		}
		
		// Both branches overwrite this initial 1; here style 1 turns activities on and every other
		// style turns them off.
		int ShowType = 1;
		JsonData activitySwitch = m_pobjData["Activities"];
		string FilterString = GameClient.Instance.m_strUmengChannel;
		
		if (activitySwitch.Contains(FilterString))
		{
			ShowType = int.Parse(activitySwitch[FilterString]["style"].ToString());
		}
		else
		{
			ShowType = int.Parse(activitySwitch["default"]["style"].ToString());
		}
		
		if (ShowType == 1)
		{
			m_isActivities = true;
		}
		else
		{
			m_isActivities = false;
		}
	}
}
