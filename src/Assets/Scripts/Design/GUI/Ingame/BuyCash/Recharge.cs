/*
 * Runs the in-game cash top-up screen. On load it picks one payment path from GameClient's
 * platform flags, fills m_ExUIMenuGroups with GoodsData items, and on purchase sends the selected
 * item to the matching SDK or web payment. SDK platform paths register a single menu with pay id
 * "1000" and fill it from an SDK or server product list. Every other build goes through
 * OnGetPayChannel, which builds channel entries in m_tempChannelInfo, and then
 * GetPayChannelProduct with InitPayList, which fetch and convert each channel's products. Loading
 * is held by op.bInLoading or ShowLoading and released by UISystem.Instance.OnLoadOK inside the
 * asynchronous callbacks. The card flow spans several calls: GetYiBaoChannelInfo sets validation
 * patterns, GetYiBaoPrice stores the face value, OnYiBaoPayOk submits, and the two status handlers
 * poll the result using checkCount.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using LitJson;
using System.Collections.Generic;
/// <summary>
/// OnLoad, OnBuy, OnClickMenu, OnClickALIMenu, OnReturn, OnBackkeyPress, OnGetUserInfo and the card
/// panel handlers have no caller inside this class. They all share the menu selection and goods
/// list held by m_ExUIMenuGroups, so any of them can read whatever item the player last picked.
/// </summary>
public class Recharge : MonoBehaviour {

	/// <summary>
	/// Holds the channel menus, the goods pages and the current selection; every purchase branch in
	/// OnBuy reads the chosen item through GetSelectGoods, and the product loaders add to it with
	/// AddGoods.
	/// </summary>
	public ExUIMenuGroups m_ExUIMenuGroups;
	/// <summary>
	/// Cash display, written when the screen loads and again by OnGetUserInfo.
	/// </summary>
	public UILabel m_CashNum;
	/// <summary>
	/// Panel for entering a prepaid card serial and password; OnBuy shows it for card payments and
	/// OnYiBaoPayOk or OnYiBaoPayCancel hide it again.
	/// </summary>
	public GameObject m_yiBaoUI;
	public UIInput m_InputValue;
	/// <summary>
	/// Card serial input, checked against m_strAccRegex before submitting and cleared afterwards.
	/// </summary>
	public UIInput m_InputAcc;
	/// <summary>
	/// Card password input, checked against m_strPwdRegex before submitting and cleared afterwards.
	/// </summary>
	public UIInput m_InputPwd;
	/// <summary>
	/// Hidden when the current language is "en", but that check is reached only on the OnLoad paths
	/// that do not return early.
	/// </summary>
	public GameObject m_Obj;
	public float m_fInputHeight = 78;
	public UISprite m_pobjLine;
	public UIGrid m_pobjGrid;
	public GameObject m_pobjMSStatement;
	/// <summary>
	/// Face-value picker for card payments; OnBuy replaces its items with the values for the chosen
	/// card and GetYiBaoPrice reads its selection.
	/// </summary>
	public UIPopupList m_pobjPopupList;
	/// <summary>
	/// Title of the card panel; OnBuy sets its string id to "yibaoPay_" followed by the card code.
	/// </summary>
	public StringIDLabel m_labelTitle;
	
	/// <summary>
	/// Full-match patterns for the card serial and password. GetYiBaoChannelInfo overwrites both
	/// for a known card code; an unknown code leaves the previous values in place.
	/// </summary>
	private string m_strAccRegex;
	private string m_strPwdRegex;
	/// <summary>
	/// Count of channels added by OnGetPayChannel, which resets it to 0 and then uses it as the
	/// loop bound when activating menus.
	/// </summary>
	public int channel_count = 2;	//目前支付方式的数量.
	/// <summary>
	/// Maps a channel's pay id to its menu position. SDK paths add "MASTER_PAY" with 1000,
	/// OnGetPayChannel adds each pcId with its index. Dictionary.Add throws on a repeated key, so
	/// each key can be registered only once per instance.
	/// </summary>
	private Dictionary<string,int> m_dicPayChannel = new Dictionary<string, int>();	//payid:支付方式list.
	/// <summary>
	/// Face value picked for a card payment, as text; OnYiBaoPayOk formats it with two decimals.
	/// </summary>
	private String m_strYiBaoPrice;

	/// <summary>
	/// Read only by OnBuyVip, which logs it.
	/// </summary>
	private String channel = "ALIPAY_WEB";
	/// <summary>
	/// Channel entries built by OnGetPayChannel. InitPayList replaces each entry's
	/// PayChannelProductInfo list, GetPayChannelProduct turns that list into goods, and OnBuy
	/// searches it to confirm the selected product.
	/// </summary>
	public List<Platform.PayChanelInfo> m_tempChannelInfo = new List<Platform.PayChanelInfo>();
	/// <summary>
	/// Its parent's BoxCollider is turned off once a Haima bill number arrives in
	/// OnGetHAIMAPAYStatus, which stops further taps on the buy button.
	/// </summary>
	public UISprite m_objBuyBtn;

	/// <summary>
	/// Builds the goods list when the screen loads. Platform tests run in order and the first match
	/// wins. Each SDK branch sets op.bInLoading so the screen stays in loading until its product
	/// callback calls OnLoadOK, registers one menu "MASTER_PAY" with pay id "1000" at index 0, and
	/// fills the list from its own source. A build matching none of them goes to
	/// OnGetPayChannel(1).
	/// </summary>
	void OnLoad(UISystem.LoadOperation op)
	{
		// The cash label is set before any branch, so it shows even while products are still
		// loading.
		m_CashNum.text = UserData.Instance.Info.Cash.ToString();
		// The UC, PP and IOS_91 branches have no return and fall through to the language check
		// after the chain; every other branch returns.
		if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.UC))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			// The menu's pay id "1000" matches the payID that every SDK loader writes into its
			// GoodsData, so the added goods land under this one menu.
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			// Server product list requested with MonthCard=1; ShowUCProducts calls OnLoadOK when
			// the reply arrives.
			ShowUCProducts();
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.KY))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			ShowKYProducts();
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Xy))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			ShowXyProducts();
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.SppLoginSdkPlatform.Haima))
		{
			// Selected by GameClient.SppLoginSdkPlatform.Haima, unlike the MasterPlatform tests
			// around it; ShowHmProducts loads a separate product list that also carries the iap
			// numbers used at purchase.
			DebugLog.Log("syj recharge:");
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			ShowHmProducts();
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.As))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			ShowAsProducts();
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.PP))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			// PP reuses the same server product request as the KY branch.
			ShowKYProducts();
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.IOS_91))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			Show91Products();
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Android91))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			// The callback receives the SDK's product array. OnLoadOK runs first, so the loading
			// state ends before parsing starts, including when info is null.
			P91SDK.Instance.GetPaymentProducts(delegate(JsonData info)
			{
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					// Each entry must carry Memory, Cash and ProductId; an optional ptype key
					// marks a month card.
					for (int i = 0; i < info.Count; i++)
					{

						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						// Memory is used as given here, unlike the XiaoMi, 360, Oppo, Lenovo, WDJ
						// and TXWY branches, which divide it by 100.
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "91";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						// The default label built just above is the Award_2 UI string, " x" and
						// the cash, e.g. Cash 60 gives "<Award_2 text> x60". When ptype exists,
						// isMonthCard takes its parsed integer and the label becomes the yueka
						// string whatever that value is.
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					// The page is drawn once after all items are added, so a single refresh covers
					// the whole list.
					m_ExUIMenuGroups.ShowNowPageGoods();
				}

			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.XiaoMi))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			XiaoMiSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			{
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{

						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						// Memory is divided by 100 with integer division: "600" gives "6", and
						// "650" also gives "6" because the remainder is dropped. int.Parse needs
						// Memory to be whole-number text.
						m_goodsData.productDefaultPrice = (int.Parse(info[i]["Memory"].ToString())/100).ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Android360))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			P360SDK.Instance.GetPaymentProducts(delegate(JsonData info)
			{
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						// Same division as the XiaoMi branch. OnBuy's 360 path multiplies the
						// stored price by 100 again, so "600" from the SDK becomes "6" here and
						// "600" in the payment request.
						m_goodsData.productDefaultPrice = (int.Parse(info[i]["Memory"].ToString())/100).ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		} 
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Oppo))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			OppoSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			{
				
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = (int.Parse(info[i]["Memory"].ToString())/100).ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						// This platform's currency label comes from the kebi UI string instead of
						// a fixed code.
						m_goodsData.productDefaultCurrency = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("kebi");
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.LenovoStore))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			LenovoSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			{
				
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						// Lenovo divides by 100 here, but its purchase path sends the resulting
						// price text unchanged.
						m_goodsData.productDefaultPrice = (int.Parse(info[i]["Memory"].ToString())/100).ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.BaiduDk))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			BaiduDkSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			{
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						// BaiduDk keeps Memory undivided; its purchase path also sends the price
						// as given.
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.WDJ))
		{
			DebugLog.Log("Rechange is getting paymentproducts");
			
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			WDJSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                   {
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = (int.Parse(info[i]["Memory"].ToString())/100).ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.DL))
		{
			DebugLog.Log("Rechange is getting paymentproducts");
			
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			DownjoySDK.Instance.GetPaymentProducts(delegate(JsonData info)
			{
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.TXWY))
		{
			DebugLog.Log("Rechange is getting paymentproducts");
			
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			TxwySDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                   {
				UISystem.Instance.OnLoadOK(gameObject);
				DebugLog.Log(info.ToJson());
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						// TXWY divides Memory by 100 like the XiaoMi branch.
						m_goodsData.productDefaultPrice = (int.Parse(info[i]["Memory"].ToString())/100).ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Anzhi))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			AnzhiSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                   {
				UISystem.Instance.OnLoadOK(gameObject);
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Meizu))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");

			MeizuSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                     {
				UISystem.Instance.OnLoadOK(gameObject);
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Vivo))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			VivoSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                     {
				UISystem.Instance.OnLoadOK(gameObject);
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Kudong))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			KudongSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                    {
				UISystem.Instance.OnLoadOK(gameObject);
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Huawei))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			HuaweiSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                    {
				UISystem.Instance.OnLoadOK(gameObject);
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						// Huawei keeps Memory as given; its purchase path later formats the price
						// with two decimals.
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		} 
		else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Baidu))
		{
			op.bInLoading = true;
			m_dicPayChannel.Add("MASTER_PAY", 1000);
			m_ExUIMenuGroups.SelectMenu = 0;
			m_ExUIMenuGroups.ActivateMenu("MASTER_PAY", "1000");
			
			BaiduSDK.Instance.GetPaymentProducts(delegate(JsonData info)
			                                     {
				UISystem.Instance.OnLoadOK(gameObject);
				if (info != null)
				{
					for (int i = 0; i < info.Count; i++)
					{
						
						GoodsData m_goodsData = new GoodsData();
						m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
						m_goodsData.productDefaultPrice = info[i]["Memory"].ToString();    //元（人民币）
						m_goodsData.productPoint = info[i]["Cash"].ToString();  //代币
						m_goodsData.productId = info[i]["ProductId"].ToString(); ;
						m_goodsData.productDefaultCurrency = "CNY";
						//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
						m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + info[i]["Cash"].ToString();
						if (info[i].Contains("ptype"))
						{
							m_goodsData.isMonthCard = int.Parse(info[i]["ptype"].ToString());
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
						}
						else
							m_goodsData.isMonthCard = 0;
						m_ExUIMenuGroups.AddGoods(m_goodsData);
					}
					m_ExUIMenuGroups.ShowNowPageGoods();
				}
				
			});
			return;
		}
		else
		{
			// Reached by any build that matches none of the SDK platforms. Code 1 makes
			// OnGetPayChannel add the ALIPAY_WEB and YEEPAY channels and load the selected menu's
			// products, which also ends the loading state.
			DebugLog.Log("PayCenter Android");
			OnGetPayChannel(1);
			return;
		}
		// Reached only from the UC, PP and IOS_91 branches, the ones without a return.
		m_yiBaoUI.gameObject.SetActive(false);
		// Hides m_Obj for English on those paths only.
		if( Singleton<LanguageSystem>.Instance.CurrentLanguage == "en" )
		{
			m_Obj.SetActive(false);
		}
	}

	/// <summary>
	/// Only writes the channel field to the log.
	/// </summary>
	void OnBuyVip(){
		DebugLog.Log(channel);
		
	}


	/// <summary>
	/// Starts payment for the item selected in m_ExUIMenuGroups. With no selection it only shows
	/// select_goods. Otherwise the first matching platform test chooses the flow. Most flows first
	/// get an order or bill number from the game server or SDK, then pass price, name and that
	/// number to the SDK, and show pay_success or pay_failed when its callback reports 0 or another
	/// code.
	/// </summary>
	void OnBuy()
	{
		if( m_ExUIMenuGroups.GetSelectGoods() != null )
		{
            if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.UC))
			{

				// float.Parse needs the stored price text to be numeric, e.g. "6" or "6.5".
				float fPrice = float.Parse(m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice);
				
				int serverid = UCConfig.serverid;
				string roleid = UserData.Instance.Info.UID;
				string rolename = UserData.Instance.Info.NickName;
				string grade = UserData.Instance.Info.Level.ToString();
				// The product id travels as the extra payment id; strExInfo is a notification
				// address built on m_strMasterLoginURL.
				string ex_payid = m_ExUIMenuGroups.GetSelectGoods().productId;
				string strExInfo = GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=DepositUC&platform=uc";
				UCGameSdk.pay(false,fPrice,serverid,roleid,rolename,grade,ex_payid,strExInfo);
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.KY))
            {
				// Loading stays up until the bill-number request answers; a failed reply only ends
				// loading without any message.
				UISystem.Instance.ShowLoading(gameObject);
					HttpClient.Instance.Request("deposit_kuaiyong.php?do=KuaiYongBillno", null, 
					                            delegate(Response ret)
					{
						UISystem.Instance.OnLoadOK(gameObject);
						if (!ret.Success) 
						   return;

						UnityEngine.Debug.Log("KuaiYongBillno back:" + ret.ToJson());
						
						// The server's billno becomes the transaction code handed to the plugin
						// together with the price and product name.
						String sTCode = ret.Data ["billno"].ToString ();
						String sAmount = m_ExUIMenuGroups.GetSelectGoods ().productDefaultPrice;
						String sAppid = "YOUR_KY_APP_ID";
						String sCallbackInfo = string.Empty;
						String sAppItemName = m_ExUIMenuGroups.GetSelectGoods ().productName;
						String sUpay_pri = "YOUR_KY_PAY_PRIVATE_KEY";
						String sPayway = string.Empty;
						KYPlugin.showPayView(sTCode, sAmount, sAppid, sCallbackInfo, sAppItemName, sUpay_pri, sPayway);
					});
			}
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.As))
            {
				// Loading stays up until CommPlatBillno answers; a failed reply only ends loading.
				UISystem.Instance.ShowLoading(gameObject);
				
				// Posts plat, uin, amount, cash and server; the Xy, Anzhi, Meizu, Vivo, Kudong,
				// Huawei and Baidu paths send the same five fields to the same endpoint.
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form,
				                               delegate(Response ret)
				                               {
					UISystem.Instance.OnLoadOK(gameObject);
					if (!ret.Success) 
						return;
					
					UnityEngine.Debug.Log("asBillno back:" + ret.ToJson());
					
					string expoint = ret.Data["billno"].ToString();
					
					// int.Parse needs the price to be a whole number: "6" works, while "6.5"
					// throws FormatException.
					int buyPrice = int.Parse( m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
					string buyName = m_ExUIMenuGroups.GetSelectGoods().productName;
					string accName = UserPassportData.Uin;
					AsSdk.exchangeGoods(buyPrice, expoint, buyName, accName, 1);
					
				});
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Xy))
            {
				UISystem.Instance.ShowLoading(gameObject);
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form,
				                               delegate(Response ret)
				                               {
					UISystem.Instance.OnLoadOK(gameObject);
					if (!ret.Success) 
						return;
					
					UnityEngine.Debug.Log("xy Billno back:" + ret.ToJson());
					
					string expoint = ret.Data["billno"].ToString();
					
					string buyPrice =  m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice ;
					// Xy passes the price text unparsed together with the bill number.
					XySdk.exchangeGoods(buyPrice, expoint);
					
				});
            }
			else if (GameClient.Instance.hasPlatform(GameClient.SppLoginSdkPlatform.Haima))
			{
				
				// productIap is filled only by ShowHmProducts from each entry's iap field, so this
				// parse depends on goods loaded by that list.
				int iap = int.Parse(m_ExUIMenuGroups.GetSelectGoods().productIap);
				
				string productId = "HY-IPHONE-CHS-HAIMA";
				// custom carries the game server IP, price the stored price text and iap the
				// parsed number; lng comes from the current language.
				string url = "http://pay.rechargehost.example/channels/hmpay/pay.php"
					+ "?lng=" + Singleton<LanguageSystem>.Instance.CurrentLanguage
					+ "&product_id=" + productId + "&price=" + m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice
					+ "&user_id=" + UserData.Instance.Info.UID + "&user_name=" + UserData.Instance.Info.UserName
					+ "&custom=" + UserPassportData.GameServerIP
					+ "&iap=" + iap;       
              
				// The reply is handled by OnGetHAIMAPAYStatus, which starts the SDK payment only
				// when a bill number comes back.
				HttpClient.Instance.RequestUrl(url, OnGetHAIMAPAYStatus);
				
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.PP))
			{

				UISystem.Instance.ShowLoading(gameObject);
				// Bill number comes from the PP deposit endpoint; a failed reply only ends
				// loading.
				HttpClient.Instance.Request("deposit_ppApple.php?do=PPBillno", null, delegate(Response ret)
				{
					UISystem.Instance.OnLoadOK(gameObject);
					if (!ret.Success) return;

					string pp_billno = ret.Data["billno"].ToString();

					string price = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
					
					DebugLog.Log( "jiaGe::" + price );
					DebugLog.Log( "PPBillno back::" + pp_billno );
					
					string name = m_ExUIMenuGroups.GetSelectGoods().productName;
					DebugLog.Log( "productName::" + name );
					// double.Parse for the price and int.Parse for GameServerID both need numeric
					// text, or the callback throws before the SDK is called.
					Bonjour.exchangeGoods(double.Parse(price), pp_billno, name,  UserData.Instance.Info.UID, int.Parse(UserPassportData.GameServerID));
				});
            }
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.IOS_91))
			{
				
				
				string price = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
				
				DebugLog.Log( "jiaGe::" + price );
				
				string name = m_ExUIMenuGroups.GetSelectGoods().productName;
				DebugLog.Log( "productName::" + name );
				
				// A new GUID per purchase gives each order a distinct key for the SDK.
				System.Guid individual_key = System.Guid.NewGuid();
				SdkConector_91ios.NdUniPayAsyn(
					individual_key.ToString(),    //唯一标识符
                    m_ExUIMenuGroups.GetSelectGoods().productId,    //productId
					m_ExUIMenuGroups.GetSelectGoods().productName,
					float.Parse(price),
			        1,    //amount
					UserPassportData.GameServerID); //serverId

			}
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Android91))
            {
				String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
				String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
				String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
				String serverName = UserPassportData.ServerName;
				
				// The SDK takes a single JSON string with productId, productName, productPrice and
				// serverName.
				JsonData jd = new JsonData();
				jd["productId"] = productId;
				jd["productName"] = productName;
				jd["productPrice"] = productPrice;
				jd["serverName"] = serverName;
				
				String arguments = jd.ToJson();
				
				P91SDK.Instance.Pay(arguments, delegate(int ret)
				{
					
					// Code 0 shows pay_success; any other code shows pay_failed. No user info
					// refresh is requested on this path.
					if (ret == 0)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_success", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
					else
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_failed", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
				});
				
            }
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.XiaoMi))
			{
				String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
				String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
				String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
				String serverName = UserPassportData.ServerName;
				
				// XiaoMi additionally receives the player's balance, level, LeaderShip as party
				// name, nickname and UID; game_vip is always "0".
				String userbalance = UserData.Instance.Info.Cash.ToString();
				String gameVip = "0";
				String rolelevel = UserData.Instance.Info.Level.ToString();
				String rolepartyname = UserData.Instance.Info.LeaderShip.ToString();
				String rolename = UserData.Instance.Info.NickName;
				String roleid = UserData.Instance.Info.UID;
				
				JsonData jd = new JsonData();
				jd["amount"] = productPrice;
				jd["user_balance"] = userbalance;
				jd["game_vip"] = gameVip;
				jd["lv"] = rolelevel;
				jd["party_name"] = rolepartyname;
				jd["role_name"] = rolename;
				jd["roleid"] = roleid;
				jd["server_name"] = serverName;
				jd ["productId"] = productId;
				String arguments = jd.ToJson();
				
				XiaoMiSDK.Instance.Pay(arguments, delegate(int ret)
				{
					
					if (ret == 0)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_success", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
					else
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_failed", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
				});
				
            }
            else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Android360))
            {
				String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
				String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
				String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
				String serverName = UserPassportData.ServerName;
				
				// The payment notice address for this path is m_strHost followed by
				// deposit_qh_hy.php.
				String gUrl = GameClient.Instance.m_strHost + "deposit_qh_hy.php";
				string appName = "TTHY";
				String roleName = UserData.Instance.Info.NickName;
				String roleid = UserData.Instance.Info.UID;
				String appExt1 = string.Empty;
				String appExt2 = string.Empty;
				
				String rate = "10";
				
				String Uin = UserPassportData.Uin;
				string acctoken = UserPassportData.AccessToken;
				
				JsonData jd = new JsonData();
				jd["access_token"] = acctoken;
				jd["qihoo_user_id"] = Uin;
				// The price goes back to the smaller unit: "6" becomes "600". int.Parse needs a
				// whole number, which the division by 100 done on load produces.
				jd["amount"] = System.Convert.ToString(int.Parse(productPrice) * 100);
				jd["rate"] = rate;
				jd["product_name"] = productName;
				jd["product_id"] = productId;
				
				jd["roleid"] = roleid;
				jd["notify_uri"] = gUrl;
				jd["app_name"] = appName;
				jd["app_user_name"] = roleName;
				
				jd["app_user_id"] = roleid;
				jd["app_ext_1"] = appExt1;
				jd["app_ext_2"] = appExt2;
				
				String arguments = jd.ToJson();
				
				P360SDK.Instance.Pay(arguments, delegate(int ret)
				                     {

					
					if (ret == 0)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_success", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
					else
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer) 
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_failed", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
				});
				
            }
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Oppo))
			{
				// An order id is fetched from the SDK first; a null result shows pay_failed and no
				// payment is started.
				OppoSDK.Instance.GetPaymentOrderId(delegate(JsonData ret)
				{
					
					
					if (ret == null)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                 {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_failed", "dialog_sclose");
							messageBox.SetCallback(null);
						});
						return;
					}
					
					string oppoOrderNo = ret["billno"].ToString();
					
					String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
					String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
					String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;

					
					String desc = m_ExUIMenuGroups.GetSelectGoods().productName;
					String serverName = UserPassportData.ServerName;

					// Callback address is m_strHost with "/deposit_oppo.php" appended.
					String tdoCallBack = GameClient.Instance.m_strHost + "/deposit_oppo.php";
					
					JsonData jd = new JsonData();
					jd["orderid"] = oppoOrderNo;
					// Same x100 conversion as the 360 path: a stored "6" is sent as "600".
					jd["amount"] = System.Convert.ToString(int.Parse(productPrice) * 100);
					jd["desc"] = desc;
					jd["productId"] = productId;
					jd["productName"] = productName;
					jd["callbackUrl"] = tdoCallBack;
					jd["goodsCount"] = "1";

					
					String arguments = jd.ToJson();
					
					OppoSDK.Instance.Pay(arguments, delegate(int ret0) 
					                     {
						
						if (ret0 == 0)
						{
							
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_success", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
						else
						{
							
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer) 
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					});
				});
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.LenovoStore))
			{
				// Same order-id-first sequence as the Oppo path, with a null result showing
				// pay_failed.
				LenovoSDK.Instance.GetPaymentOrderId(delegate(JsonData ret)
				                                     {
					
					if (ret == null)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_failed", "dialog_sclose");
							messageBox.SetCallback(null);
						});
						return;
					}
					
					string lenovoOrderNo = ret["billno"].ToString();
					
					String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
					String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
					String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
					
					
					String desc = m_ExUIMenuGroups.GetSelectGoods().productName;
					String serverName = UserPassportData.ServerName;
					
					String tdoCallBack = GameClient.Instance.m_strHost + "/deposit_lenovo.php";
					
					JsonData jd = new JsonData();
					
					jd["notifyUrl"] = tdoCallBack;
					
					

					jd["waresid"] = productId;
					// Lenovo sends the price text unchanged, without the x100 step, and puts the
					// product name in cpPrivateInfo.
					jd["price"] = productPrice;
					jd["cpPrivateInfo"]	= productName;
					jd["exorderno"] = lenovoOrderNo;	
					
					
					String arguments = jd.ToJson();
					
					LenovoSDK.Instance.Pay(arguments, delegate(int ret0) 
					                       {
						
						if (ret0 == 0)
						{
							
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_success", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
						else
						{
							
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer) 
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					});
				});
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.BaiduDk))
			{
				string orderId = string.Empty;
				// Success here means status "1" with the bill number under data.billno; a null
				// result or any other status shows pay_failed.
				BaiduDkSDK.Instance.GetPatmentOrderId(delegate(JsonData ret)
				                                      {
					if (ret == null)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_failed", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
					else
					{
						DebugLog.Log("GetPatmentOrderId -->" + ret.ToString());
						
						if (ret["status"].ToString() == "1")
						{
							orderId = ret["data"]["billno"].ToString();
							DebugLog.Log("orderId--->" + orderId);
							
							String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
							String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
							String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
							String serverName = UserPassportData.ServerName;
							
							JsonData jd = new JsonData();
							jd["orderId"] = orderId;
							jd["productId"] = productId;
							jd["productName"] = productName;
							jd["productPrice"] = productPrice;
							jd["serverName"] = serverName;
							String arguments = jd.ToJson();
							
							DebugLog.Log("Will do Pay");
							
							BaiduDkSDK.Instance.Pay(arguments, delegate(int ret0)
							                        {
								// User info is refreshed whatever code the SDK returns, and no
								// message is shown.
								GameClient.Instance.payBackRefreshUserInfo();
							});
						}
						else
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					}
				});
				
            }
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.WDJ))
			{
				// Same status check as BaiduDk, but the Pay callback shows a message and refreshes
				// user info only when it gets 0.
				WDJSDK.Instance.GetPatmentOrderId(delegate(JsonData ret)
				                                  {
					if (ret == null)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_failed", "dialog_sclose");
							messageBox.SetCallback(null);
						});
					}
					else
					{
						DebugLog.Log("GetPatmentOrderId -->" + ret.ToString());
						
						if (ret["status"].ToString() == "1")
						{
                             string orderId = ret["data"]["billno"].ToString();
                             DebugLog.Log("orderId--->" + orderId);
							
							String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
							String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
							String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
							String serverName = UserPassportData.ServerName;
							
							DebugLog.Log("productId--->" + productId);
							DebugLog.Log("productName--->" + productName);
							DebugLog.Log("productPrice--->" + productPrice);
							DebugLog.Log("serverName--->" + serverName);

                            JsonData jd = new JsonData();
                            jd["orderId"] = orderId;
							jd["productId"] = productId;
							jd["productName"] = productName;
							jd["productPrice"] = productPrice;
							jd["serverName"] = serverName;
							String arguments = jd.ToJson();
                              
							
							DebugLog.Log("Will do Pay");
							
							WDJSDK.Instance.Pay(arguments, delegate(int retInfo)
							                    {
								if (retInfo == 0)
								{
									UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
									                                   {
										Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
										messageBox.Init("pay_success", "dialog_sclose");
										messageBox.SetCallback(null);
									});
									GameClient.Instance.payBackRefreshUserInfo();
								}
								else
								{
									UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
									                                   {
										Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
										messageBox.Init("pay_failed", "dialog_sclose");
										messageBox.SetCallback(null);
									});
                                    
								}
							});
						}
						else
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					}
				});
				
            }
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.DL))
			{
				// DL pays directly, without an order-id step.
				String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
				String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
				String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
				
				JsonData jd = new JsonData();
				jd["productId"] = productId;
				jd["productName"] = productName;
				jd["productPrice"] = productPrice;
				
				String arguments = jd.ToJson();
				
				// Only code 0 is handled, with pay_success and a user info refresh; other codes
				// show nothing.
				DownjoySDK.Instance.Pay(arguments, delegate(int ret)
				                        {

					
					if (ret == 0)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_success", "dialog_sclose");
							messageBox.SetCallback(null);
						});
						GameClient.Instance.payBackRefreshUserInfo();
					}
				});
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.TXWY))
			{
				String productId = m_ExUIMenuGroups.GetSelectGoods().productId;
				String productName = m_ExUIMenuGroups.GetSelectGoods().productName;
				String productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
				String productCount = m_ExUIMenuGroups.GetSelectGoods().productPoint;
				String level = UserData.Instance.Info.Level.ToString();
				String productCurrency = m_ExUIMenuGroups.GetSelectGoods().productDefaultCurrency;
				string remark = m_ExUIMenuGroups.GetSelectGoods().productPoint;
				
				JsonData jd = new JsonData();
				jd["productId"] = productId;
				jd["productName"] = productName;
				jd["productPrice"] = productPrice;
				jd["productNum"] = productPrice;
				jd["level"] = level;
				
				String arguments = jd.ToJson();
				
				// As with DL, only code 0 shows a message and refreshes user info.
				TxwySDK.Instance.Pay(arguments, delegate(int ret)
				                        {

					
					if (ret == 0)
					{
						UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
						                                   {
							Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
							messageBox.Init("pay_success", "dialog_sclose");
							messageBox.SetCallback(null);
						});
						GameClient.Instance.payBackRefreshUserInfo();
					}
				});
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Anzhi))
			{
				
				// Anzhi, Meizu, Vivo, Kudong, Huawei and Baidu all start with the CommPlatBillno
				// form; the returned billno is sent as the order id, and Vivo first exchanges it
				// through GetVivoOrder.
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form,
				                               delegate(Response ret)
				                               {
					
					// ret.Data is logged before Success is checked.
					DebugLog.Log(ret.Data.ToJson());
					if (!ret.Success) 
						return;
					
					string expoint = ret.Data["billno"].ToString();
					
					JsonData jd = new JsonData();
					jd["orderId"] = expoint;
					jd["productId"] = m_ExUIMenuGroups.GetSelectGoods().productId;
					jd["productName"] = m_ExUIMenuGroups.GetSelectGoods().productName;
					jd["productPrice"] = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
					jd["productPoint"] = m_ExUIMenuGroups.GetSelectGoods().productPoint;
					
					
					String argument = jd.ToJson();
					
					AnzhiSDK.Instance.Pay(argument, delegate(int retInfo)
					                      {
						
						if (retInfo == 0)
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_success", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
						else
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					});
					
				});
				
				// This refresh runs right after the request is issued, before the bill number or
				// any payment result arrives; the Meizu, Vivo, Kudong, Huawei and Baidu paths do
				// the same.
				GameClient.Instance.payBackRefreshUserInfo();
            }
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Meizu))
			{
				
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form, 
				                               delegate(Response ret)
				                               {
					
					DebugLog.Log(ret.Data.ToJson());
					if (!ret.Success) 
						return;
					
					string expoint = ret.Data["billno"].ToString();
					
					JsonData jd = new JsonData();
					jd["orderId"] = expoint;
					jd["productName"] = m_ExUIMenuGroups.GetSelectGoods().productName;
					jd["productPrice"] = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
					jd["serverName"] = UserPassportData.ServerName;
					
					
					
					String argument = jd.ToJson();
					
					MeizuSDK.Instance.Pay(argument, delegate(int retInfo)
					                      {
						
						// On code 0 Meizu only refreshes user info without a message; other codes
						// show pay_failed.
						if (retInfo == 0)
						{
							GameClient.Instance.payBackRefreshUserInfo();
						}
						else
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					});
					
				});
				
				GameClient.Instance.payBackRefreshUserInfo();
				
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Vivo))
			{
				
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form,
				                               delegate(Response ret)
				                               {
					
					DebugLog.Log(ret.Data.ToJson());
					if (!ret.Success)
					{
						
						return;
					}
					{
						string cpOrder = ret.Data["billno"].ToString();
						
						string productName = m_ExUIMenuGroups.GetSelectGoods().productName;
						string productPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
						
						// A 14-digit local time stamp in yyyyMMddHHmmss form is passed to
						// GetVivoOrder as the access number.
						string orderAccessNo = DateTime.Now.ToString("yyyyMMddHHmmss");
						
						// Vivo needs a second step: GetVivoOrder turns the game bill number into
						// the platform's order id and signature, and a null result ends the flow
						// without a message.
						VivoSDK.Instance.GetVivoOrder(cpOrder, orderAccessNo, productPrice, productName, delegate(JsonData info)
						                              {
							
							if (info == null)
							{
								
								return;
							}
							
							
							string signature = info["vivoSignature"].ToString();
							string vivoOrder = info["vivoOrder"].ToString();
							
							JsonData jd = new JsonData();
							jd["orderId"] = vivoOrder;
							jd["productName"] = productName;
							jd["productPrice"] = productPrice;
							jd["serverName"] = UserPassportData.ServerName;
							
							jd["vivoSignature"] = signature;
							// orderDesc is read from VivoSDK itself.
							jd ["orderDesc"] = VivoSDK.Instance.orderDesc;
							
							String argument = jd.ToJson();
							
							VivoSDK.Instance.Pay(argument, delegate(int retInfo)
							                     {
								
								if (retInfo == 0)
								{
									
									GameClient.Instance.payBackRefreshUserInfo();
									
								}
								else
								{
									UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
									                                   {
										Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
										messageBox.Init("pay_failed", "dialog_sclose");
										messageBox.SetCallback(null);
									});
								}
							});
							
						});
					}
					
				});
				
				GameClient.Instance.payBackRefreshUserInfo();
				
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Kudong))
			{
				
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form,
				                               
				                               delegate(Response ret)
				                               {
					
					DebugLog.Log(ret.Data.ToJson());
					if (!ret.Success) 
						return;
					
					string expoint = ret.Data["billno"].ToString();
					
					JsonData jd = new JsonData();
					jd["orderId"] = expoint;
					jd["productPrice"] = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
					// Kudong sends the game server id and the passport user name along with the
					// bill number and price.
					jd["serverId"] = UserPassportData.GameServerID;
					jd["nickName"] = UserPassportData.UserName;
					
					String argument = jd.ToJson();
					
					KudongSDK.Instance.Pay(argument, delegate(int retInfo)
					                       {
						
						if (retInfo == 0)
						{
							GameClient.Instance.payBackRefreshUserInfo();
						}
						else
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					});
					
				});
				
				GameClient.Instance.payBackRefreshUserInfo();
				
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Huawei))
			{
				
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form,
				                               delegate(Response ret)
				                               {
					
					DebugLog.Log(ret.Data.ToJson());
					if (!ret.Success) 
						return;
					
					string expoint = ret.Data["billno"].ToString();
					
					JsonData jd = new JsonData();
					jd["orderId"] = expoint;
					
					// Two decimals are required here: a stored "6" is sent as "6.00".
					jd["productPrice"] = Convert.ToDouble(m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice).ToString("0.00");
					jd["productName"] = m_ExUIMenuGroups.GetSelectGoods().productName;
					
					String argument = jd.ToJson();
					
					HuaweiSDK.Instance.Pay(argument, delegate(int retInfo)
					                       {
						
						if (retInfo == 0)
						{
							GameClient.Instance.payBackRefreshUserInfo();  
							
						}
						else
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_failed", "dialog_sclose");
								messageBox.SetCallback(null);
							});
						}
					});
					
				});
				
				GameClient.Instance.payBackRefreshUserInfo();
				
			}
			else if (GameClient.Instance.hasPlatform(GameClient.MasterPlatform.Baidu))
			{
				
				WWWForm form = new WWWForm();
				form.AddField("plat", UserPassportData.Plat);
				form.AddField("uin", UserPassportData.Uin);
				form.AddField( "amount", m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice );
				form.AddField( "cash", m_ExUIMenuGroups.GetSelectGoods().productPoint );
				form.AddField( "server", GameClient.Instance.m_strHost );
				
				HttpClient.Instance.RequestUrl(GameClient.Instance.m_strMasterLoginURL + "mpassport.php?do=CommPlatBillno", form,
				                               delegate(Response ret)
				                               {
					
					if (!ret.Success)
					{
						return;
					}
					
					string expoint = ret.Data["billno"].ToString();
					
					JsonData jd = new JsonData();
					jd["orderId"] = expoint;
					jd["productPrice"] = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
					
					String argument = jd.ToJson();

					BaiduSDK.Instance.Pay(argument, delegate(int retInfo)
					                      {
						
						// Only code 0 is handled, with pay_success and a refresh; other codes do
						// nothing.
						if (retInfo == 0)
						{
							UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
							                                   {
								Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
								messageBox.Init("pay_success", "dialog_sclose");
								messageBox.SetCallback(null);
							});
		                    GameClient.Instance.payBackRefreshUserInfo();
						}
						else
						{
						}
					});
					
				});
				
				GameClient.Instance.payBackRefreshUserInfo();
				
			}
            else if (GameClient.Instance.isSpp)
            {
                // Other Plat

                String gUrlString = GameClient.Instance.m_strHost;
				// The host is URL-escaped because it travels as the custom query value.
				gUrlString = Uri.EscapeDataString( gUrlString );
                String uIDString = UserData.Instance.Info.UID;
                String userNameString = UserData.Instance.Info.UserName;
                String priceIDString = m_ExUIMenuGroups.GetSelectGoods().productId;
                // The server name is escaped as well, since it is embedded in the extra value.
                String serverIpString = Uri.EscapeDataString(UserPassportData.ServerName);
                // Card payments open the local card panel instead of a web page.
                if (m_ExUIMenuGroups.IsYiBaoPay()) // YiBao
                {
                    DebugLog.Log("is yibao zhifu");
                    // For card goods productName holds a card code taken from m_yiBaoPayName in
                    // InitPayList; GetYiBaoChannelInfo returns that card's face values and sets
                    // the serial and password patterns.
                    m_pobjPopupList.items = GetYiBaoChannelInfo(m_ExUIMenuGroups.GetSelectGoods().productName);
                    m_labelTitle.stringID = "yibaoPay_" + m_ExUIMenuGroups.GetSelectGoods().productName;
                    m_yiBaoUI.gameObject.SetActive(true);
                }
                else
                {
                  
                    // Builds the web payment address from m_strAliDoPayUrl with the escaped host
                    // as custom, the user id and name, the product id as price_id, and an extra
                    // value that joins UID, escaped server name and product id with underscores.
                    string urlaString = GameClient.Instance.m_strAliDoPayUrl
                            + "?custom=" + gUrlString
                            + "&lng=chs&n_supports=100&product_id=HY-DROID-CHS&sdk_version=1"
                            + "&user_id=" + uIDString + "&user_name=" + userNameString
                            + "&price_id=" + priceIDString
                            + "&extra=ttrz_droid__" + uIDString + "_" + serverIpString + "_" + priceIDString + "_0";

                    DebugLog.Log(urlaString);
                    // The page opens in a web view tied to this object.
                    RenbemexSDK.OpenWebView( urlaString , this.gameObject);
                }
            }
			else
            {

                DebugLog.Log("webPay : " + m_ExUIMenuGroups.GetMenuPayID(m_ExUIMenuGroups.SelectMenu) + "   " + m_ExUIMenuGroups.GetSelectGoods());

                // A product id containing "cashpackage" is refused while CardResidueDay is above
                // 0; the message is formatted with the remaining days.
                if (!string.IsNullOrEmpty(m_ExUIMenuGroups.GetSelectGoods().productId) &&
                    m_ExUIMenuGroups.GetSelectGoods().productId.IndexOf("cashpackage") != -1 &&
                    UserData.Instance.Info.CardResidueDay > 0)
                {
                    UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
                    {
                        Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
                        messageBox.Init("monthCardDaysFull", string.Empty);
                        messageBox.setFormatInfo(UserData.Instance.Info.CardResidueDay.ToString());
                    });
                }
                else
                {
					bool founded = false;
					// Looks for the first channel whose pcId equals the selected menu's pay id and
					// has products; the outer loop stops at that channel whether or not a product
					// id matched.
					string payID = m_ExUIMenuGroups.GetMenuPayID(m_ExUIMenuGroups.SelectMenu);
					foreach(Platform.PayChanelInfo channelInfo in m_tempChannelInfo)
					{
						if (channelInfo.pcId == payID && channelInfo.PayChannelProductInfo.Count > 0)
						{
							foreach (Platform.PayChannelProductInfo channelProductInfo in channelInfo.PayChannelProductInfo) 
							{
								if (channelProductInfo.productId == m_ExUIMenuGroups.GetSelectGoods().productId)
								{
									DebugLog.Log("Game productId = " + channelProductInfo.productId);
									founded = true;
									break;
								}
							}
							break;
							
						}
					}
					
					// No match shows yibao_10000; a match is only logged here.
					if (!founded)
                    {
                        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
                        {
                            Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
                            messageBox.Init("yibao_10000", null);
                        });
                    }

                }
            }
		}
		else
		{
			// show select goods
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer) 
			{
				Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
				messageBox.Init("select_goods", null);
			});
		}
	}


	/// <summary>
	/// Requests welfare data, then steps back from this screen.
	/// </summary>
	void OnReturn()
	{
		UserData.Instance.RequestWelfare();
		UISystem.Instance.Backward(gameObject);
	}

	/// <summary>
	/// Only requests welfare data; unlike OnReturn it does not call Backward.
	/// </summary>
	void OnBackkeyPress()
	{
		UserData.Instance.RequestWelfare();
	}

	//仅用于测试.
	void ShowQQProducts()
	{
		 // Reads only the first PayInfos entry's Products; names come from Description and no
		 // month-card check is made.
		 HttpClient.Instance.Request( "deposit.php?do=GetPayInfo", null, delegate(Response ret)
		 {
			UISystem.Instance.OnLoadOK(gameObject);
			if (!ret.Success) 
				return;
			
			JsonData list = ret.Body["PayInfos"][0]["Products"];
			for (int i = 0; i < list.Count; i++)
			{
				GoodsData m_goodsData = new GoodsData();
				m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
				m_goodsData.productDefaultPrice = list[i]["Memory"].ToString();    //元（人民币）
				m_goodsData.productPoint = list[i]["Cash"].ToString();  //代币
				m_goodsData.productId = list[i]["ProductId"].ToString(); ;
				m_goodsData.productDefaultCurrency = "CNY";
				m_goodsData.productName = list[i]["Description"].ToString();
				m_ExUIMenuGroups.AddGoods(m_goodsData);
			}
			m_ExUIMenuGroups.ShowNowPageGoods();
		});
	}

	/// <summary>
	/// Requests the server list with MonthCard=1 and converts each product like the SDK branches,
	/// using "91" as the currency label; only the first PayInfos entry is read.
	/// </summary>
	void Show91Products()
	{
		HttpClient.Instance.Request("deposit.php?do=GetPayInfo&MonthCard=1", null,
		                            delegate(Response ret)
		                            {
						UISystem.Instance.OnLoadOK(gameObject);
						if (!ret.Success) 
						   return;
						   
						// A failed reply has already returned after ending loading, so the goods
						// list stays empty in that case.
						JsonData list = ret.Body["PayInfos"][0]["Products"];
            		           for (int i = 0; i < list.Count; i++)
						{
							GoodsData m_goodsData = new GoodsData();
							m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
							m_goodsData.productDefaultPrice = list[i]["Memory"].ToString();    //元（人民币）
							m_goodsData.productPoint = list[i]["Cash"].ToString();  //代币
							m_goodsData.productId = list[i]["ProductId"].ToString(); ;
							m_goodsData.productDefaultCurrency = "91";
							//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
							m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + list[i]["Cash"].ToString();
							if (list[i].Contains("ptype"))
							{
								m_goodsData.isMonthCard = int.Parse(list[i]["ptype"].ToString());
								m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
							}
							else
								m_goodsData.isMonthCard = 0;
							m_ExUIMenuGroups.AddGoods(m_goodsData);
						}
						m_ExUIMenuGroups.ShowNowPageGoods();
					
				});
	}

	/// <summary>
	/// Same conversion as Show91Products with "CNY" as the currency label.
	/// </summary>
	void ShowUCProducts()
	{
		HttpClient.Instance.Request("deposit.php?do=GetPayInfo&MonthCard=1", null,
		                            delegate(Response ret)
		                            {
			UISystem.Instance.OnLoadOK(gameObject);
			if (!ret.Success) 
				return;
			
			JsonData list = ret.Body["PayInfos"][0]["Products"];
			for (int i = 0; i < list.Count; i++)
			{
				GoodsData m_goodsData = new GoodsData();
				m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
				m_goodsData.productDefaultPrice = list[i]["Memory"].ToString();    //元（人民币）
				m_goodsData.productPoint = list[i]["Cash"].ToString();  //代币
				m_goodsData.productId = list[i]["ProductId"].ToString(); ;
				m_goodsData.productDefaultCurrency = "CNY";
				//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
				m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + list[i]["Cash"].ToString();
				if (list[i].Contains("ptype"))
				{
					m_goodsData.isMonthCard = int.Parse(list[i]["ptype"].ToString());
					m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
				}
				else
					m_goodsData.isMonthCard = 0;
				m_ExUIMenuGroups.AddGoods(m_goodsData);
			}
			m_ExUIMenuGroups.ShowNowPageGoods();
			
		});
	}

	/// <summary>
	/// Unlike the relative Request used for UC, KY and PP, this builds a full address from
	/// m_strMasterLoginURL and appends hycltver and Param.
	/// </summary>
	void ShowAsProducts()
	{
		HttpClient.Instance.RequestUrl( 
		                               GameClient.Instance.m_strMasterLoginURL + "deposit.php?do=GetPayInfo&MonthCard=1" + GameClient.Instance.hycltver  + GameClient.Instance.Param,
		                               null,
		                               delegate(Response ret)
		                               {
			UISystem.Instance.OnLoadOK(gameObject);
			if (!ret.Success) 
				return;
			
			DebugLog.Log(ret.ToJson());
			
			JsonData list = ret.Body["PayInfos"][0]["Products"];
			for (int i = 0; i < list.Count; i++)
			{
				GoodsData m_goodsData = new GoodsData();
				m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
				m_goodsData.productDefaultPrice = list[i]["Memory"].ToString();    //元（人民币）
				m_goodsData.productPoint = list[i]["Cash"].ToString();  //代币
				m_goodsData.productId = list[i]["ProductId"].ToString(); ;
				m_goodsData.productDefaultCurrency = "CNY";
				//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
				m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + list[i]["Cash"].ToString();
				if (list[i].Contains("ptype"))
				{
					m_goodsData.isMonthCard = int.Parse(list[i]["ptype"].ToString());
					m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
				}
				else
					m_goodsData.isMonthCard = 0;
				m_ExUIMenuGroups.AddGoods(m_goodsData);
			}
			m_ExUIMenuGroups.ShowNowPageGoods();
			
		});
	}

	/// <summary>
	/// Fetches the Haima product list as raw WWW text rather than through the game server's
	/// response wrapper.
	/// </summary>
	void ShowHmProducts()
	{
		HttpClient.Instance.RequestUrl("http://pay.rechargehost.example/channels/hmpay/list.php?product_id=HY-IPHONE-CHS-HAIMA",                              
		                               delegate(WWW www)
		                               {
		
			DebugLog.Log("InitPayList isDone:" + www.isDone + " progress:" + www.progress);
			
			// A reply counts only with no error, isDone set and progress at 1; otherwise it is
			// logged and dropped.
			if (string.IsNullOrEmpty(www.error) == false
			    || www.isDone == false || www.progress < 1) 
			{
				DebugLog.Log(www.error);
				return;
			}
			
			JsonData JdPayList = JsonMapper.ToObject(www.text);
			if (JdPayList == null)
			{
				DebugLog.Log("InitWPPayList failed! text:" + www.text);
				return;
			}
			
			// Continues only when the code field equals "0"; other codes are logged with msg.
			if (!JdPayList["code"].Equals("0"))
			{
				DebugLog.Log("InitWPPayList failed! code:" + JdPayList["code"].ToString() + " msg:" + JdPayList["msg"].ToString());
				return;
			}
			
			// OnLoadOK is reached only after the transport, parse and code checks all pass.
			UISystem.Instance.OnLoadOK(gameObject);
			JsonData prods = JdPayList["obj"]["plist"];
			for (int i = 0; i < prods.Count; i++)
			{
				
				// price and gem may carry decimals and are truncated toward zero: "6.99" gives 6.
				int price = (int)(float.Parse(prods[i]["price"].ToString()));
				int gem = (int)(float.Parse(prods[i]["gem"].ToString()));
				
				GoodsData m_goodsData = new GoodsData();
				m_goodsData.payID = "1000";                             
				// iap is kept as text so OnBuy and OnGetHAIMAPAYStatus can parse it back to an
				// int.
				m_goodsData.productIap = prods[i]["iap"].ToString();
				m_goodsData.productDefaultPrice = price.ToString();    
				m_goodsData.productPoint = gem.ToString();  
				m_goodsData.productId = prods[i]["id"].ToString();
				m_goodsData.productDefaultCurrency = prods[i]["unit"].ToString();
				
				m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + gem.ToString();
				
				// monthcard is read only when present and not null, otherwise 0; the label is not
				// switched to the yueka string on this path.
				if (prods[i].Contains("monthcard") && prods[i]["monthcard"] != null)
				{
					m_goodsData.isMonthCard = int.Parse(prods[i]["monthcard"].ToString());
				}
				else
				{
					m_goodsData.isMonthCard = 0;
				}
				m_ExUIMenuGroups.AddGoods(m_goodsData);
			}
			m_ExUIMenuGroups.ShowNowPageGoods();
		});  
	}
	
	/// <summary>
	/// Same request and conversion as ShowAsProducts.
	/// </summary>
	void ShowXyProducts()
	{
		HttpClient.Instance.RequestUrl(
		                               GameClient.Instance.m_strMasterLoginURL + "deposit.php?do=GetPayInfo&MonthCard=1" + GameClient.Instance.hycltver + GameClient.Instance.Param,
		                               null,
		                               delegate(Response ret)
		                               {
			UISystem.Instance.OnLoadOK(gameObject);
			if (!ret.Success) 
				return;
			
			DebugLog.Log(ret.ToJson());
			
			JsonData list = ret.Body["PayInfos"][0]["Products"];
			for (int i = 0; i < list.Count; i++)
			{
				GoodsData m_goodsData = new GoodsData();
				m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
				m_goodsData.productDefaultPrice = list[i]["Memory"].ToString();    //元（人民币）
				m_goodsData.productPoint = list[i]["Cash"].ToString();  //代币
				m_goodsData.productId = list[i]["ProductId"].ToString(); ;
				m_goodsData.productDefaultCurrency = "CNY";
				//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
				m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + list[i]["Cash"].ToString();
				if (list[i].Contains("ptype"))
				
				{
					m_goodsData.isMonthCard = int.Parse(list[i]["ptype"].ToString());
					m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
				}
				else
					m_goodsData.isMonthCard = 0;
				m_ExUIMenuGroups.AddGoods(m_goodsData);
			}
			m_ExUIMenuGroups.ShowNowPageGoods();
			
		});
	}

	/// <summary>
	/// Used by both the KY and the PP branches of OnLoad.
	/// </summary>
	void ShowKYProducts()
	{
		HttpClient.Instance.Request( "deposit.php?do=GetPayInfo&MonthCard=1", null, delegate(Response ret)
		                            {
			UISystem.Instance.OnLoadOK(gameObject);
			if (!ret.Success) 
				return;
			
			DebugLog.Log(ret.ToJson());
			
			JsonData list = ret.Body["PayInfos"][0]["Products"];
			for (int i = 0; i < list.Count; i++)
			{
				GoodsData m_goodsData = new GoodsData();
				m_goodsData.payID = "1000";                             //近期SDK统一使用payID=1000
				m_goodsData.productDefaultPrice = list[i]["Memory"].ToString();    //元（人民币）
				m_goodsData.productPoint = list[i]["Cash"].ToString();  //代币
				m_goodsData.productId = list[i]["ProductId"].ToString(); ;
				m_goodsData.productDefaultCurrency = "CNY";
				//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
				m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + list[i]["Cash"].ToString();
				if (list[i].Contains("ptype"))
				{
					m_goodsData.isMonthCard = int.Parse(list[i]["ptype"].ToString());
					m_goodsData.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("yueka");
				}
				else
					m_goodsData.isMonthCard = 0;
				m_ExUIMenuGroups.AddGoods(m_goodsData);
			}
			m_ExUIMenuGroups.ShowNowPageGoods();
			
		});
	}

	/// <summary>
	/// Linear search by channel name; returns the first match or null.
	/// </summary>
	public Platform.PayChanelInfo GetPayChannelInfoByChannel(string channel)
	{
		foreach(Platform.PayChanelInfo channelInfo in m_tempChannelInfo)
		{
			if (channelInfo.payChannel == channel)
			{
				return channelInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Fills the PayChannelProductInfo list of the entry named by channel, then calls cb.
	/// ALIPAY_WEB and WINPHONE download a list from their configured URLs; YEEPAY builds entries
	/// locally from ExUIMenuGroups.m_yiBaoPayName without a request. cb runs on each exit,
	/// including failures, so the caller can always finish loading.
	/// </summary>
	private void InitPayList(string channel, Callback cb) 
	{

		string url = string.Empty;
		if (channel == "ALIPAY_WEB")
			url = GameClient.Instance.m_strALIPayListUrl;
		else if (channel == "WINPHONE")
		{
			url = GameClient.Instance.m_strPayListUrl;
		}
		else if (channel == "YEEPAY")
		{
			// The entry must already exist in m_tempChannelInfo, which OnGetPayChannel provides;
			// its product list is replaced rather than appended to.
			Platform.PayChanelInfo tempChannel = GetPayChannelInfoByChannel(channel);
			tempChannel.PayChannelProductInfo = new List<Platform.PayChannelProductInfo>();
			for (int i = 0; i < ExUIMenuGroups.m_yiBaoPayName.Length; i++)
			{
				Platform.PayChannelProductInfo productChannel = new Platform.PayChannelProductInfo();
				// gpId is the index into m_yiBaoPayName and productName the card code; price, id
				// and points stay empty because the face value is picked later in the card panel.
				productChannel.gpId = i.ToString();    
				productChannel.productCreateDate = string.Empty; 
				productChannel.productDefaultCurrency = string.Empty;  
				productChannel.productDefaultPrice = string.Empty;
				productChannel.productId = string.Empty;
				productChannel.productName = ExUIMenuGroups.m_yiBaoPayName [i];
				productChannel.productState = string.Empty;
				productChannel.productType = "CNY";
				productChannel.productPoint = string.Empty;
				productChannel.payChanelInfo = tempChannel;
				// productState "0" keeps these entries out of the month-card path in
				// GetPayChannelProduct.
				productChannel.productState = "0"; // 非月卡
				tempChannel.PayChannelProductInfo.Add(productChannel);
			}
			// Refreshing here mirrors the network path, which also ends with cb.
			cb();//Callback 这里就是刷新 
			return;
		}   
		HttpClient.Instance.RequestUrl(url,
		                               delegate(WWW www)
		                               {
			DebugLog.Log("InitPayList isDone:" + www.isDone + " progress:" + www.progress);
			
			// A reply counts only with no error, isDone set and progress at 1.
			if (string.IsNullOrEmpty(www.error) == false
			    || www.isDone == false || www.progress < 1) 
			{
				DebugLog.Log(www.error);
				cb();
				return;
			}
			
			JsonData JdPayList = JsonMapper.ToObject(www.text);
			if (JdPayList == null)
			{
				DebugLog.Log("InitWPPayList failed! text:" + www.text);
				cb();
				return;
			}
			
			// The list endpoint reports success with code "0"; anything else is logged with its
			// msg and ends with cb.
			if (!JdPayList["code"].Equals("0"))
			{
				DebugLog.Log("InitWPPayList failed! code:" + JdPayList["code"].ToString() + " msg:" + JdPayList["msg"].ToString());
				cb();
				return;
			}

			JsonData prods = JdPayList["obj"]["plist"];
			Platform.PayChanelInfo tempChannel = GetPayChannelInfoByChannel(channel);
			// Replacing the list means refetching a channel does not duplicate its entries.
			tempChannel.PayChannelProductInfo = new List<Platform.PayChannelProductInfo>();
			for (int i = 0; i < prods.Count; i++)
			{

				int price = (int)(float.Parse(prods[i]["price"].ToString()));
				int gem = (int)(float.Parse(prods[i]["gem"].ToString()));
				
				Platform.PayChannelProductInfo productChannel = new Platform.PayChannelProductInfo();
				productChannel.gpId = string.Empty;    
				productChannel.productCreateDate = string.Empty; 
				productChannel.productDefaultCurrency = string.Empty;  
				// Price text becomes "CNY " plus the truncated integer: "6.99" gives "CNY 6".
				productChannel.productDefaultPrice = "CNY " + price.ToString();
				// WINPHONE items use the iap field as product id and ALIPAY_WEB items use id;
				// OnBuy's product check compares against this value.
				if(channel == "WINPHONE")
				productChannel.productId = prods[i]["iap"].ToString();
				else if(channel == "ALIPAY_WEB")
				productChannel.productId = prods[i]["id"].ToString();
				productChannel.productName = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_2") + " x" + gem.ToString();
				productChannel.productState = string.Empty;
				// productType carries the unit field, while productDefaultCurrency stays empty.
				productChannel.productType = prods[i]["unit"].ToString();
				productChannel.productPoint = string.Empty;
				productChannel.payChanelInfo = tempChannel;
				// The monthcard value is kept as text; GetPayChannelProduct treats only "1" as a
				// month card.
				if (prods[i].Contains("monthcard") && prods[i]["monthcard"] != null)
				{
					productChannel.productState = prods[i]["monthcard"].ToString();
				}
				else
				{
					productChannel.productState = "0";    //0：不是月卡；非0：是月卡.
				}
				tempChannel.PayChannelProductInfo.Add(productChannel);
			}
			cb();
		});
		
		
	}

	// 获得支付渠道
	private void OnGetPayChannel(int returnCode)
	{
		// Builds channels and menus for builds without an SDK platform. Code 0 adds ALIPAY_WEB
		// (pcId "2") and WINPHONE (pcId "1") as OnlineConfig allows; code 1, which OnLoad passes,
		// adds ALIPAY_WEB with "2" and YEEPAY with "1". Menus are activated in insertion order,
		// then the selected menu's products load, or loading ends when nothing is selected.
		channel_count = 0;

        Platform.PayChanelInfo channelInfo1 = null;
        Platform.PayChanelInfo channelInfo2 = null;
        if (returnCode == 0)
        {
            if (Singleton<OnlineConfig>.Instance.OpenAliPay == true)
            {
                channelInfo2 = new Platform.PayChanelInfo();
                channelInfo2.payChannel = "ALIPAY_WEB";
                channelInfo2.pcId = "2";
                channel_count++;
                m_tempChannelInfo.Add(channelInfo2);
            }
			if (Singleton<OnlineConfig>.Instance.OpenMSPay == true)
			{
				channelInfo1 = new Platform.PayChanelInfo();
				channelInfo1.payChannel = "WINPHONE";
				channelInfo1.pcId = "1";
				channel_count++;
				m_tempChannelInfo.Add(channelInfo1);
			}
        }
        else if (returnCode == 1)
        {
            channelInfo1 =  new Platform.PayChanelInfo();
            channelInfo1.payChannel = "ALIPAY_WEB";
			channelInfo1.pcId = "2";
			channel_count++;
			m_tempChannelInfo.Add(channelInfo1);

            channelInfo2 =  new Platform.PayChanelInfo();
			channelInfo2.payChannel = "YEEPAY";
            // Stores in a static field of ExUIMenuGroups which pay id belongs to YEEPAY; under
            // code 0 the same id "1" belongs to WINPHONE instead.
            ExUIMenuGroups.m_YiBaoPayID = "1";
			channelInfo2.pcId = "1";
            channel_count++;
            m_tempChannelInfo.Add(channelInfo2);
        }

		// Reads the first channel_count entries, so m_tempChannelInfo must have been empty before
		// this call; each pcId is mapped to its index i, e.g. "2" to 0 and "1" to 1 under code 1.
		for (int i = 0; i < channel_count; i++)
		{
			m_ExUIMenuGroups.ActivateMenu(m_tempChannelInfo[i].payChannel, m_tempChannelInfo[i].pcId);
			m_dicPayChannel.Add(m_tempChannelInfo[i].pcId, i);
		}
		// Layout is recomputed once, after all menus are active.
		m_ExUIMenuGroups.Reposition();


		// A SelectMenu of -1 means no menu is chosen; then nothing is fetched and loading ends
		// here.
		if( m_ExUIMenuGroups.SelectMenu != -1 )
		{
			string payID = m_ExUIMenuGroups.GetMenuPayID( m_ExUIMenuGroups.SelectMenu );
			GetPayChannelProduct(payID);
		}
		else
		{
			UISystem.Instance.OnLoadOK(gameObject);
		}
	}

	/// <summary>
	/// Finds the channel entry by pcId; returns null when none matches.
	/// </summary>
	private Platform.PayChanelInfo GetPayChannelInfo(string payID)
	{
		foreach(Platform.PayChanelInfo channelInfo in m_tempChannelInfo)
		{
			if (channelInfo.pcId == payID)
			{
				return channelInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Switches the selected index without fetching anything; ClearUI is broadcast with
	/// DontRequireReceiver, so children lacking that method are skipped.
	/// </summary>
	private void OnClickALIMenu( int index )
	{
		if( m_ExUIMenuGroups.SelectMenu == index )
			return ;
		m_ExUIMenuGroups.SelectMenu = index;
		m_ExUIMenuGroups.RefreshMenuBtns( index );
		BroadcastMessage( "ClearUI", index, SendMessageOptions.DontRequireReceiver );
	}

	/// <summary>
	/// Loads one channel's products into the goods list. An unknown pay id is logged and returns
	/// without calling OnLoadOK.
	/// </summary>
	void GetPayChannelProduct(string payID)
	{
		Platform.PayChanelInfo tempChannel = GetPayChannelInfo(payID);
		if (tempChannel == null)
		{
			DebugLog.Log ("Wrong payID");
			return;
		}
		// The lambda runs after InitPayList finishes, on success and on failure alike, and always
		// ends the loading state.
		InitPayList(tempChannel.payChannel, () =>
		                              {
				foreach(Platform.PayChannelProductInfo channelInfo in tempChannel.PayChannelProductInfo)
				{
					GoodsData m_goodsData = new GoodsData();
					m_goodsData.payID = payID;
					// productDefaultPrice already carries the "CNY " prefix from InitPayList, e.g.
					// "CNY 6"; card entries keep an empty price.
					m_goodsData.productDefaultPrice = channelInfo.productDefaultPrice.ToString();    //元（人民币）
					m_goodsData.productPoint = channelInfo.productPoint.ToString();  //代币
					m_goodsData.productId = channelInfo.productId;
					m_goodsData.productDefaultCurrency = channelInfo.productDefaultCurrency;
					//策划意见：商品列表中如果是月卡，直接显示月卡，不显示代币，这样玩家点击购买时显示中的财神领取会有月卡标识.
					m_goodsData.productName = channelInfo.productName;
					// Only "1" counts as a month card; "2" or any other text gives 0.
					if (channelInfo.productState.Equals("1"))
					{
						m_goodsData.isMonthCard = 1;
					}
					else
						m_goodsData.isMonthCard = 0;
					m_ExUIMenuGroups.AddGoods(m_goodsData);
				}
				// Drawing waits until all goods are added, then OnLoadOK ends the loading started
				// by OnClickMenu or OnLoad.
				m_ExUIMenuGroups.ShowNowPageGoods();
				UISystem.Instance.OnLoadOK(gameObject);
			});
	}

	/// <summary>
	/// Ignores a click on the menu already selected. With ShowMSWarning on and pay id "1", the
	/// MSStatement prefab is loaded under this transform and the switch waits for its callback;
	/// otherwise it happens at once. Switching sets SelectMenu, shows loading, clears that menu's
	/// goods and refetches them.
	/// </summary>
	void OnClickMenu(int index)
	{
		if( m_ExUIMenuGroups.SelectMenu == index )
			return;
		string payID = m_ExUIMenuGroups.GetMenuPayID( index );

		// The check compares only the id, so under code 1 it applies to YEEPAY and under code 0 to
		// WINPHONE.
		if( Singleton<OnlineConfig>.Instance.ShowMSWarning && payID == "1" )
		{
			ResourceSystem.Load( "GUI/Store/MSStatement", delegate(UnityEngine.Object prefab) 
			{
				GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
				obj.transform.parent = transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = new Vector3(0, 0, -40);
				
				MSStatement script = obj.GetComponent<MSStatement>();
				script.setCallback( delegate() {
					// The switch inside the callback repeats the direct branch below, so both
					// routes leave the same state.
					if( !string.IsNullOrEmpty( payID ) )
					{
						m_ExUIMenuGroups.SelectMenu = index;
						UISystem.Instance.ShowLoading( gameObject );
						m_ExUIMenuGroups.ClearMenu( payID );
						GetPayChannelProduct( payID );
					}
				});
			});
		}
		else if( !string.IsNullOrEmpty( payID ) )
		{
			m_ExUIMenuGroups.SelectMenu = index;
			UISystem.Instance.ShowLoading( gameObject );
			m_ExUIMenuGroups.ClearMenu( payID );
			GetPayChannelProduct( payID );
		}
	}
	

	/// <summary>
	/// Refreshes the cash label from UserData; the response argument is not read.
	/// </summary>
	void OnGetUserInfo(Response ret)
	{
		m_CashNum.text = UserData.Instance.Info.Cash.ToString();
	}
	//易宝参数确认
	void OnYiBaoPayOk()
	{
		// Submits a card payment. Both inputs must fully match the patterns GetYiBaoChannelInfo
		// set, e.g. for SZX a 17-digit serial and an 18-digit password; a mismatch shows yibao_7
		// and keeps the panel open with its text.
		string acc = m_InputAcc.text;
		string psw = m_InputPwd.text;

		if(!checkRechargeInfo(acc,m_strAccRegex) || !checkRechargeInfo(psw,m_strPwdRegex))
		{
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer) 
			                                  {
				Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
				messageBox.Init("yibao_7", "dialog_sclose");
			});
			return ;
		}
		// The selected item's productName is the card code sent as frp_id.
		GoodsData m_goodsData = m_ExUIMenuGroups.GetSelectGoods();

		UISystem.Instance.ShowLoading( gameObject );

		string product_id = string.Empty;
		product_id = "HY-DROID-CHS";

		String url= "http://pay.rechargehost.example/channels/yeepay/pay_request.php"
				+ "?lng=" + Singleton<LanguageSystem>.Instance.CurrentLanguage
					+ "&product_id=" + product_id 
					+ "&user_id=" + UserData.Instance.Info.UID 
					+ "&user_name=" + UserData.Instance.Info.UserName
					+ "&frp_id=" + m_goodsData.productName 
					+ "&custom=" + UserPassportData.GameServerIP
					+ "&cardAmt=" + Convert.ToDouble( m_strYiBaoPrice ).ToString("0.00")
					+ "&serial=" + acc
					+ "&password=" + psw;
	
		HttpClient.Instance.RequestUrl(url, OnGetYEEPAYStatus); 

		// Inputs are cleared and the panel hidden as soon as the request is issued; the result
		// arrives later in OnGetYEEPAYStatus while loading stays shown.
		m_InputAcc.text = string.Empty;
		m_InputPwd.text = string.Empty;
		m_yiBaoUI.gameObject.SetActive(false);


	}

	/// <summary>
	/// Asks the result endpoint for the payment outcome; the reply goes to OnCheckYEEPAYStatus.
	/// </summary>
	void CheckYEEPAYStatus()
	{
		HttpClient.Instance.RequestUrl("http://pay.rechargehost.example/channels/yeepay/pay_result.php?t=code", OnCheckYEEPAYStatus);
	}

	/// <summary>
	/// Handles the Haima order reply. A transport failure is only logged. status "1" with msg other
	/// than "0" means msg is the bill number, which starts the SDK payment; anything else ends
	/// loading and shows pay_failed.
	/// </summary>
	void OnGetHAIMAPAYStatus(WWW www)
	{
		if (string.IsNullOrEmpty(www.error) == false
		    || www.isDone == false || www.progress < 1) 
		{
			DebugLog.Log(www.error);
			return;
		}
		
		// HttpClient.Process turns the reply into JsonData before the fields are read.
		JsonData data = HttpClient.Instance.Process(www);
		
		if( data["status"].ToString() == "1" && data["msg"].ToString() != "0")
		{
			// Turning off the collider on the buy button's parent stops a second order while the
			// SDK payment is open.
			m_objBuyBtn.gameObject.transform.parent.GetComponent<BoxCollider>().enabled = false;
			UnityEngine.Debug.Log("haima Billno back:" + data.ToJson());
			
			string expoint = data["msg"].ToString();
			string buyPrice = m_ExUIMenuGroups.GetSelectGoods().productDefaultPrice;
			int iap = int.Parse(m_ExUIMenuGroups.GetSelectGoods().productIap);
			
			DebugLog.Log("iap:" + iap);
			HaimaSdk.Instance.exchangeGoods(buyPrice, iap, expoint);
		}
		else
		{
			UISystem.Instance.OnLoadOK(gameObject);
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
			                                   {
				Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
				messageBox.Init("pay_failed", "dialog_sclose");
			});

			return;
		}
	}
	
	/// <summary>
	/// Handles the card submit reply. msg "success" with t other than "0" schedules the first
	/// status check through NextTick with a delay argument of 3; any other reply ends loading and
	/// shows pay_failed. A transport failure is only logged, leaving loading shown.
	/// </summary>
	void OnGetYEEPAYStatus(WWW www)
	{
		if (string.IsNullOrEmpty(www.error) == false
		    || www.isDone == false || www.progress < 1) 
		{
			DebugLog.Log(www.error);
			return;
		}
		
		JsonData data = HttpClient.Instance.Process(www);
		
		if( data["msg"].ToString() == "success" && data["t"].ToString() != "0" )
		{
			GameClient.Instance.NextTick( delegate() {
				CheckYEEPAYStatus();
			}, 3 );
		}
		else
		{
			//服务器返回失败.
			UISystem.Instance.OnLoadOK(gameObject);
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
			                                   {
				Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
				messageBox.Init("pay_failed", "dialog_sclose");
			});
			return;
		}
	}
	
	/// <summary>
	/// Counts status checks that came back still pending; reset to 0 on every final outcome.
	/// </summary>
	int checkCount = 0;
	/// <summary>
	/// Reads the polled status. "1" ends loading and shows pay_success; "2", "0" and "10" end
	/// loading and show pay_failed; any other value counts as pending and triggers another check. A
	/// transport failure is only logged and stops polling.
	/// </summary>
	void OnCheckYEEPAYStatus(WWW www)
	{
		if (string.IsNullOrEmpty(www.error) == false
		    || www.isDone == false || www.progress < 1) 
		{
			DebugLog.Log(www.error);
			return;
		}
		
		JsonData data = HttpClient.Instance.Process(www);
		
		string status = data["status"].ToString();
		if( status.Equals("1") )
		{
			//充值成功
			UISystem.Instance.OnLoadOK(gameObject);
			checkCount = 0;
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
			                                   {
				Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
				messageBox.Init("pay_success", "dialog_sclose");
			});
		}
		else if( status.Equals("2") || status.Equals("0") || status.Equals("10") )
		{
			//充值失败
			UISystem.Instance.OnLoadOK(gameObject);
			checkCount = 0;
			UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
			                                   {
				Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
				messageBox.Init("pay_failed", "dialog_sclose");
			});
		}
		else
		{
			// Pending replies seen with checkCount 0, 1, 2 and 3 each schedule one more check; the
			// fifth pending reply finds 4, ends loading and shows yibaoRechargeFailed.
			DebugLog.Log("reset check");
			//重新尝试获取.
			if (checkCount == 4)
			{
				UISystem.Instance.OnLoadOK(gameObject);
				//提示信息.
				checkCount = 0;
				UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", delegate(GameObject layer)
				                                   {
					Alpha_MsgBox messageBox = layer.GetComponent<Alpha_MsgBox>();
					messageBox.Init("yibaoRechargeFailed", "dialog_sclose");
				});
				return;
			}
			// The increment happens before scheduling, so the next pending reply sees the raised
			// count.
			checkCount++;
			GameClient.Instance.NextTick( delegate() {
				CheckYEEPAYStatus();
			}, 3 );
		}
	}

	/// <summary>
	/// Discards the typed card details and hides the panel without sending anything.
	/// </summary>
	void OnYiBaoPayCancel()
	{
		m_InputAcc.text = string.Empty;
		m_InputPwd.text = string.Empty;
		m_yiBaoUI.gameObject.SetActive(false);
	}
	

	/// <summary>
	/// Stores the picker's current selection for OnYiBaoPayOk.
	/// </summary>
	void GetYiBaoPrice()
	{
		m_strYiBaoPrice = m_pobjPopupList.selection;
	}

	/// <summary>
	/// The patterns are anchored with ^ and $, so the whole input must match, not just part of it.
	/// </summary>
	bool checkRechargeInfo(string str,string regex)
	{
		return System.Text.RegularExpressions.Regex.IsMatch(str,regex);
	}

	/// <summary>
	/// Returns the face values offered for a card code in ascending order and, as a side effect,
	/// sets m_strAccRegex and m_strPwdRegex for that card. An unknown code returns an empty list
	/// and leaves both patterns unchanged.
	/// </summary>
	public List<string> GetYiBaoChannelInfo(string channel)
	{
		List<string> sPrice = new List<string>();
		switch(channel)
		{
		case "SZX":	// 神州行
			sPrice.Add("10");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			sPrice.Add("300");
			sPrice.Add("500");
			// Serial of exactly 17 digits, password of exactly 18.
			m_strAccRegex = "^[0-9]{17}$";
			m_strPwdRegex = "^[0-9]{18}$";
			break;
		case "SNDACARD": //盛大
			sPrice.Add("5");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			sPrice.Add("350");
			sPrice.Add("500");
			// This serial may mix letters and digits, 15 or 16 characters long; the password has 8
			// or 9 digits.
			m_strAccRegex = "^[A-Za-z0-9]{15,16}$";
			m_strPwdRegex = "^[0-9]{8,9}$";
			break;
		case "JUNNET": //骏网一卡通
			sPrice.Add("5");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			sPrice.Add("300");
			sPrice.Add("500");
			m_strAccRegex = "^[0-9]{16}$";
			m_strPwdRegex = "^[0-9]{16}$";
			break;
		case "ZHENGTU": //征途卡
			sPrice.Add("5");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			sPrice.Add("300");
			sPrice.Add("500");
			m_strAccRegex = "^[0-9]{16}$";
			m_strPwdRegex = "^[0-9]{8}$";
			break;
		case "UNICOM"://联通
			sPrice.Add("20");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			sPrice.Add("300");
			sPrice.Add("500");
			m_strAccRegex = "^[0-9]{15}$";
			m_strPwdRegex = "^[0-9]{19}$";
			break;
		case "QQCARD": //Q币
			sPrice.Add("5");
			sPrice.Add("10");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			sPrice.Add("200");
			m_strAccRegex = "^[0-9]{9}$";
			m_strPwdRegex = "^[0-9]{12}$";
			break;
		case "JIUYOU": // 久游
			sPrice.Add("5");
			sPrice.Add("10");
			sPrice.Add("30");
			sPrice.Add("50");
			m_strAccRegex = "^[0-9]{13}$";
			m_strPwdRegex = "^[0-9]{10}$";
			break;
		case "NETEASE": //网易
			sPrice.Add("10");
			sPrice.Add("15");
			sPrice.Add("20");
			sPrice.Add("30");
			sPrice.Add("50");
			m_strAccRegex = "^[0-9]{13}$";
			m_strPwdRegex = "^[0-9]{9}$";
			break;
		case "WANMEI": //完美
			sPrice.Add("10");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			m_strAccRegex = "^[0-9]{10}$";
			m_strPwdRegex = "^[0-9]{15}$";
			break;
		case "SOHU": //搜狐
			sPrice.Add("5");
			sPrice.Add("10");
			sPrice.Add("15");
			sPrice.Add("30");
			sPrice.Add("40");
			sPrice.Add("100");
			m_strAccRegex = "^[0-9]{20}$";
			m_strPwdRegex = "^[0-9]{12}$";
			break;
		case "TELECOM": //电信
			sPrice.Add("50");
			sPrice.Add("100");
			m_strAccRegex = "^[0-9]{19}$";
			m_strPwdRegex = "^[0-9]{18}$";
			break;
		case "TIANXIA": //天下
			sPrice.Add("5");
			sPrice.Add("10");
			sPrice.Add("15");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			m_strAccRegex = "^[0-9]{15}$";
			m_strPwdRegex = "^[0-9]{8}$";
			break;
		case "ZONGYOU": //纵游
			sPrice.Add("5");
			sPrice.Add("10");
			sPrice.Add("15");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			m_strAccRegex = "^[0-9]{15}$";
			m_strPwdRegex = "^[0-9]{15}$";
			break;
		case "TIANHONG": //天宏
			sPrice.Add("5");
			sPrice.Add("10");
			sPrice.Add("15");
			sPrice.Add("30");
			sPrice.Add("50");
			sPrice.Add("100");
			// Serial of 10 to 12 letters or digits, with an 8 to 10 digit password.
			m_strAccRegex = "^[A-Za-z0-9]{10,12}$";
			m_strPwdRegex = "^[0-9]{8,10}$";
			break;
		// Unknown codes add no values and set no patterns.
		default:
			break;
		}
		// The list is fresh on each call, so the picker receives only the values for the current
		// card.
		return sPrice;
	}
}
