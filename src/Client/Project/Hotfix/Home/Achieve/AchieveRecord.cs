/*
 * Shows one achievement row. Init fills it from a definition: condition, reward icon and amount, a
 * name with a grade prefix, an icon loaded asynchronously, and the target amount. Select applies
 * the user's progress, styles the row as reached or not finished, and returns whether it is
 * complete. The counter's visibility, set in Init, tells Select whether the achievement counts
 * amounts. Update keeps the click collider sized to the background each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class AchieveRecord : MonoBehaviour {

	public UILabel m_objRecordName;
	public UITexture m_objTex;
	public UILabel m_objContent;
	
	public UISprite m_objBackground;	// UI透明
	public GameObject  m_objFrame;		// 边框
	public BoxCollider m_objColider;	// 碰撞
	
	public UILabel m_objAmount;			// 成就的次数
											// 未达成状态
	public UISprite m_objBackground_scroll;	// 背景
	public UISprite m_objAward_icon;		// 奖励的图标
	
	public UILabel m_objAward;
	public StringIDLabel m_objStatus;		// 成就的状态
	string m_strAmount;
	
	static Dictionary<string, int> agp;

	public void Init(JsonData data)
	{
		m_objContent.text = data["Condition"].ToString();
		
		if (data.Contains("Coins") && data["Coins"].ToString() != "0") 
		{
			m_objAward_icon.spriteName = "icon_coin_2";
			m_objAward.text = "x" + data["Coins"].ToString();
		}
		
		// Cash is checked after Coins, so when both are non-zero the diamond icon and the cash
		// amount are shown.
		if (data.Contains("Cash") && data["Cash"].ToString() != "0") 
		{
			m_objAward_icon.spriteName = "icon_dimond_2";
			m_objAward.text = "x" + data["Cash"].ToString();
		}

		// The grades D to S map to startLv_1 to startLv_5 as a name prefix; for example, "D" gives
		// the startLv_1 text, then "-", then the name. A Level that is present but null gives the
		// plain name. Other letters, or no Level key, leave the name unset.
		if (data.Contains("Level") && data["Level"] != null)
		{
			switch (data["Level"].ToString()) 
			{
				case "D" :
					m_objRecordName.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("startLv_1") + "-" + data["Name"].ToString();
					break;
				case "C" :
					m_objRecordName.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("startLv_2") + "-" + data["Name"].ToString();
					break;
				case "B" :
					m_objRecordName.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("startLv_3") + "-" + data["Name"].ToString();
					break;
				case "A" :
					m_objRecordName.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("startLv_4") + "-" + data["Name"].ToString();
					break;
				case "S" :
					m_objRecordName.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("startLv_5") + "-" + data["Name"].ToString();
					break;
			}
		}
		else if (data.Contains("Level") && data["Level"] == null)
		{
			m_objRecordName.text = data["Name"].ToString();
		}

		// The icon is set later in the callback, so the texture may be empty at first.
		ResourceSystem.Load("Imgs/AchievementTex/" + data["AchievementId"].ToString(), (Object asset)=>
														{
															m_objTex.mainTexture = asset as Texture;     // 成就的icon
														});
		
		m_strAmount = data["Amount"].ToString();		// 成就的总次数
		// A target of "1" hides the counter. Select then reads that hidden state as "done once is
		// enough".
		if(data["Amount"].ToString() == "1")			// 一次达成的成就没有次数显示
			m_objAmount.gameObject.SetActive(false);
	}
	
	void Update()
	{
		// The width is fixed at 650 and the height follows the background's y scale plus 10. This
		// runs every frame so the collider tracks changes in the background.
		m_objColider.size = new Vector3(650f, m_objBackground.transform.localScale.y + 10f, m_objBackground.transform.localScale.z);
		m_objColider.center = new Vector3(320, m_objColider.center.y, m_objColider.center.z);
	}

	public bool Select(string num)		// 表示是否已经解开这个成就
	{
		m_objBackground.spriteName = "yellow_short";
		m_objBackground_scroll.spriteName = "green_scroll";
		
		// The counter shows progress over target, such as "3/5". The row is styled as reached
		// first, and this is undone below if it falls short.
		m_objAmount.text = num + "/" + m_strAmount;
		m_objStatus.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("reached");
		if (!m_objAmount.gameObject.activeSelf) //没有这一项代表只是完成就行了
		{
			return true;
		}

		// The compare is on integers: target 5 with progress 7 returns true, and progress 3 falls
		// through to the gray style. Text that is not a number throws.
		if (int.Parse(m_strAmount) <= int.Parse(num)) 
		{
			return true;
		}
		

		
		m_objStatus.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("dwarfNotFin");
		m_objBackground.spriteName = "gray_short";
		m_objBackground_scroll.spriteName = "gray_scroll";
		return false;
	}
}
