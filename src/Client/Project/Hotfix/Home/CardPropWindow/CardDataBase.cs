/*
 * Looks cards up in a JSON table that is parsed from Resources/Config/Card on first use and then
 * kept, and copies one entry's name and star count into a new CardInfo.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 卡牌表：从 Resources/Config/Card 读取
/// </summary>
public class CardDataBase : Singleton<CardDataBase>
{
	private JsonData m_pobjCards;

	public CardInfo GetCardForID(string cardID)
	{
		if (m_pobjCards == null)
		{
			m_pobjCards = JsonMapper.ToObject((Resources.Load("Config/Card") as TextAsset).text);
		}
		if (!m_pobjCards.Contains(cardID))
		{
			// An unknown ID gives null, so callers must check for it.
			return null;
		}

		CardInfo info = new CardInfo();
		info.CardId = cardID;
		info.CardName = m_pobjCards[cardID]["CardName"].ToString();
		// Star is read back as text and parsed, so a non-integer value throws here.
		info.Star = int.Parse(m_pobjCards[cardID]["Star"].ToString());
		return info;
	}
}
