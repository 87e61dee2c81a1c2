/*
 * Opens the card details message box through UISystem and fills it from CardDataBase with the
 * card's name and stars. Closing the box removes it through UISystem and reports the card ID with
 * 0 to the caller's callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 卡牌详情窗口
/// </summary>
public class TiptopCardDetails : MonoBehaviour
{
	public UILabel m_labelName;
	public CardQualityManager m_pobjStars;

	private string m_strCardID;
	private Action<string, int> m_pfunCallback;

	public static void CreateBaseCardID(string cardID, GameObject parent, LitJson.JsonData userCard, Action<string, int> callback, bool showButton)
	{
		UISystem.Instance.CreateMessageBox("CardDetails/TiptopCardDetails", delegate(GameObject layer)
		{
			layer.GetComponent<TiptopCardDetails>().Init(cardID, callback);
		});
	}

	private void Init(string cardID, Action<string, int> callback)
	{
		m_strCardID = cardID;
		m_pfunCallback = callback;
		CardInfo info = Singleton<CardDataBase>.Instance.GetCardForID(cardID);
		// An unknown card ID leaves the prefab's name label and stars as they are.
		if (info != null)
		{
			m_labelName.text = info.CardName;
			m_pobjStars.setCardQuality(info.Star, CardQualityManager.IconSize.Null);
		}
	}

	private void OnClickClose()
	{
		// Backward runs first, so the box is already out of UISystem's message box list when the
		// callback fires.
		UISystem.Instance.Backward(gameObject);
		if (m_pfunCallback != null)
		{
			m_pfunCallback(m_strCardID, 0);
		}
	}
}
