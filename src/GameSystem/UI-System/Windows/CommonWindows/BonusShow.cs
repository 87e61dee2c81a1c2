/*
 * Bonus strings wait in a static queue. Show copies and empties it, opens a message box listing
 * one localized line per bonus, and passes 1 to the callback when the box is closed. With nothing
 * queued, no box opens and the callback gets 0 at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 奖励展示：AddBonus 排队，Show 在消息框中显示排队的奖励，关闭时回调
/// 奖励格式：MazeCoinsExp_金币_经验、MazeCard_卡牌ID、Card_卡牌ID、Achieve_成就名_成就ID
/// </summary>
public class BonusShow : MonoBehaviour
{
	public UILabel m_labelBonus;

	private static List<string> s_listBonus = new List<string>();
	private CallbackInt m_pfunCallback;

	public static void AddBonus(string bonus)
	{
		s_listBonus.Add(bonus);
	}

	public static void Show(CallbackInt cb)
	{
		Show(UISystem.Layer.Layer_MessageBox_High, cb);
	}

	public static void Show(UISystem.Layer layer, CallbackInt cb)
	{
		if (s_listBonus.Count == 0)
		{
			if (cb != null) cb(0);
			return;
		}

		// Copied and cleared before the box opens, so bonuses added afterwards wait for the next
		// Show.
		List<string> bonus = new List<string>(s_listBonus);
		s_listBonus.Clear();
		UISystem.Instance.CreateMessageBox("CommonWindows/BonusShow", layer, delegate(GameObject box)
		{
			BonusShow show = box.GetComponent<BonusShow>();
			show.m_pfunCallback = cb;
			show.m_labelBonus.text = string.Join("\n", bonus.ConvertAll(Describe).ToArray());
		});
	}

	private static string Describe(string bonus)
	{
		string[] parts = bonus.Split('_');
		StringTable table = Singleton<LanguageSystem>.Instance.IDTable;
		switch (parts[0])
		{
			case "MazeCoinsExp":
				return string.Format(table.GetUIString("bonus_coins_exp"), parts[1], parts[2]);
			case "MazeCard":
			case "Card":
				CardInfo card = Singleton<CardDataBase>.Instance.GetCardForID(parts[1]);
				// Falls back to the raw card ID when the card is not in the table.
				return string.Format(table.GetUIString("bonus_card"), card != null ? card.CardName : parts[1]);
			case "Achieve":
				// Joins every part except the first and the last, so "Achieve_First_Win_12" shows
				// "First_Win".
				return string.Format(table.GetUIString("bonus_achieve"), string.Join("_", parts, 1, parts.Length - 2));
			default:
				return bonus;
		}
	}

	void OnClickClose()
	{
		UISystem.Instance.Backward(gameObject);
		if (m_pfunCallback != null)
		{
			m_pfunCallback(1);
		}
	}
}
