/*
 * Builds the payment-method menu and the goods list of the recharge screen. ActivateMenu adds one
 * button for each pay ID and selects the first one added. AddGoods files each GoodsData under its
 * payID, and ShowNowPageGoods rebuilds the goods grid for the selected menu. A menu click is
 * passed up to the parent's OnClickMenu with the button's index. A goods click records the chosen
 * item, and GetSelectGoods returns it until the menu changes or ClearMenu runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 充值界面的支付方式菜单与各菜单的商品
/// </summary>
public class ExUIMenuGroups : MonoBehaviour
{
	// 易宝支持的充值卡
	public static string[] m_yiBaoPayName = new string[]
	{
		"SZX", "SNDACARD", "JUNNET", "ZHENGTU", "UNICOM", "QQCARD", "JIUYOU",
		"NETEASE", "WANMEI", "SOHU", "TELECOM", "TIANXIA", "ZONGYOU", "TIANHONG",
	};
	/// <summary>
	/// This is static, so all instances share it. IsYiBaoPay compares the selected menu's pay ID
	/// with it, and while it is empty no menu counts as a match.
	/// </summary>
	public static string m_YiBaoPayID = string.Empty;

	public UIGrid m_pobjMenuGrid;
	public UIGrid m_pobjGoodsGrid;

	/// <summary>
	/// m_listPayIDs and m_listMenuBtns run in parallel: index i in both lists is the same menu.
	/// This is how a clicked button is mapped back to its pay ID.
	/// </summary>
	private List<string> m_listPayIDs = new List<string>();
	private List<GameObject> m_listMenuBtns = new List<GameObject>();
	/// <summary>
	/// Goods are kept for each pay ID. A pay ID can hold goods before its menu exists, because
	/// AddGoods creates the list when it is first needed.
	/// </summary>
	private Dictionary<string, List<GoodsData>> m_dicGoods = new Dictionary<string, List<GoodsData>>();
	/// <summary>
	/// Goods are kept in the order their rows were built, so the number in a row's name indexes
	/// this list.
	/// </summary>
	private List<GoodsData> m_listShowGoods = new List<GoodsData>();
	/// <summary>
	/// A value of -1 means no menu is chosen yet; GetMenuPayID then returns null, and
	/// ShowNowPageGoods shows nothing.
	/// </summary>
	private int m_n32SelectMenu = -1;
	private GoodsData m_pobjSelectGoods;

	public int SelectMenu
	{
		get { return m_n32SelectMenu; }
		// Changing the menu drops the chosen goods and repaints the buttons, but it does not
		// rebuild the goods grid. ShowNowPageGoods has to be called for that.
		set
		{
			m_n32SelectMenu = value;
			m_pobjSelectGoods = null;
			RefreshMenuBtns(value);
		}
	}

	/// <summary>
	/// 加入一个支付方式菜单；还没有选中菜单时选中第一个
	/// </summary>
	public void ActivateMenu(string name, string payID)
	{
		// The button is named from the count before it is added (Menu0, Menu1 and so on), so the
		// number in its name equals its index in both lists.
		GameObject btn = new GameObject("Menu" + m_listPayIDs.Count);
		btn.transform.parent = m_pobjMenuGrid.transform;
		btn.transform.localScale = Vector3.one;
		btn.AddComponent<UISprite>();
		btn.AddComponent<UILabel>().text = name;
		UIButtonMessage msg = btn.AddComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "OnClickMenuBtn";
		m_listMenuBtns.Add(btn);
		m_listPayIDs.Add(payID);
		// An existing goods list for this pay ID is kept, so goods added before the menu survive.
		if (!m_dicGoods.ContainsKey(payID))
		{
			m_dicGoods[payID] = new List<GoodsData>();
		}
		// The first call moves -1 to 0. Later calls reassign the current index, which still clears
		// the chosen goods and repaints every button.
		SelectMenu = m_n32SelectMenu == -1 ? 0 : m_n32SelectMenu;
	}

	// 菜单按钮的点击交给充值界面（父节点）的 OnClickMenu(序号)
	void OnClickMenuBtn(GameObject btn)
	{
		// IndexOf gives -1 for a button that is not in the list. The parent receives the index as
		// an int.
		transform.parent.gameObject.SendMessage("OnClickMenu", m_listMenuBtns.IndexOf(btn), SendMessageOptions.DontRequireReceiver);
	}

	public string GetMenuPayID(int index)
	{
		return index >= 0 && index < m_listPayIDs.Count ? m_listPayIDs[index] : null;
	}

	public void RefreshMenuBtns(int index)
	{
		for (int i = 0; i < m_listMenuBtns.Count; i++)
		{
			// Only the button at the given index gets menu_select. With -1 or an index out of
			// range, every button stays at menu_normal.
			m_listMenuBtns[i].GetComponent<UISprite>().spriteName = i == index ? "menu_select" : "menu_normal";
		}
	}

	public void Reposition()
	{
		m_pobjMenuGrid.Reposition();
	}

	public void ClearMenu(string payID)
	{
		// The list is replaced rather than cleared, and the grid is rebuilt at once, even when
		// payID is not the selected menu.
		m_dicGoods[payID] = new List<GoodsData>();
		m_pobjSelectGoods = null;
		ShowNowPageGoods();
	}

	public void AddGoods(GoodsData goods)
	{
		if (!m_dicGoods.ContainsKey(goods.payID))
		{
			m_dicGoods[goods.payID] = new List<GoodsData>();
		}
		m_dicGoods[goods.payID].Add(goods);
	}

	/// <summary>
	/// 显示选中菜单的商品（一页放下全部商品）
	/// </summary>
	public void ShowNowPageGoods()
	{
		foreach (Transform child in m_pobjGoodsGrid.transform)
		{
			Destroy(child.gameObject);
		}
		m_listShowGoods.Clear();

		string payID = GetMenuPayID(m_n32SelectMenu);
		if (payID == null || !m_dicGoods.ContainsKey(payID)) return;

		List<GoodsData> goods = m_dicGoods[payID];
		for (int i = 0; i < goods.Count; i++)
		{
			// Rows are named Goods00, Goods01 and so on from the count of shown goods.
			// OnClickGoods reads the number back from the name as an index.
			GameObject row = new GameObject("Goods" + m_listShowGoods.Count.ToString("00"));
			row.transform.parent = m_pobjGoodsGrid.transform;
			row.transform.localScale = Vector3.one;
			AddLabel(row, "Name", goods[i].productName);
			// A null currency leaves only the price after Trim: null with 6 gives "6", and USD
			// with 0.99 gives "USD 0.99".
			AddLabel(row, "Price", ((goods[i].productDefaultCurrency ?? string.Empty) + " " + goods[i].productDefaultPrice).Trim());
			UIButtonMessage msg = row.AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "OnClickGoods";
			m_listShowGoods.Add(goods[i]);
		}
		m_pobjGoodsGrid.Reposition();
	}

	private static void AddLabel(GameObject row, string name, string text)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = row.transform;
		obj.AddComponent<UILabel>().text = text;
	}

	void OnClickGoods(GameObject row)
	{
		// Substring(5) skips the five letters of "Goods", so a click on Goods03 selects
		// m_listShowGoods[3].
		m_pobjSelectGoods = m_listShowGoods[int.Parse(row.name.Substring(5))];
	}

	public GoodsData GetSelectGoods()
	{
		return m_pobjSelectGoods;
	}

	public bool IsYiBaoPay()
	{
		// An empty m_YiBaoPayID never matches, even when the selected menu has no pay ID.
		return !string.IsNullOrEmpty(m_YiBaoPayID) && GetMenuPayID(m_n32SelectMenu) == m_YiBaoPayID;
	}
}
