/*
 * Shows one card slot. Init resets it to an empty frame with the stars hidden. Active loads the
 * card's head image, shows the stars and stores the card ID. The two-argument Active also marks
 * the card as owned or grays its frame. A click opens card details only after Active has stored an
 * ID.
 */
using System;
using UnityEngine;

public class CardElement : MonoBehaviour
{
	public UITexture m_uitexCardTex;
	public UISprite m_uiHeaderSprite;
	public UISprite m_sprAccomplish;
	public CardQualityManager m_StarNumManager;

	private string m_strID = string.Empty;

	public void Init(CardInfo cardInfo)
	{
		// Clearing the ID makes clicks do nothing until Active runs.
		m_strID = string.Empty;
		m_StarNumManager.setCardQuality(cardInfo.Star, CardQualityManager.IconSize.Null);
		m_StarNumManager.gameObject.SetActive(false);

		m_sprAccomplish.gameObject.SetActive(false);
		m_uiHeaderSprite.spriteName = "fuwen_kuang_empty";
		m_uiHeaderSprite.gameObject.SetActive(true);

	}

	//激活卡片
	public void Active(CardInfo info)
	{
		m_strID = info.CardId;
		ResourceSystem.Load(Common.GetCardHeadPath(info.CardId), (UnityEngine.Object asset) =>
		{
			// The load finishes later, so the texture is only set if there is an asset and the
			// slot still exists.
			if (null != asset && null != m_uitexCardTex)
			{
				m_uitexCardTex.mainTexture = asset as Texture;
			}
		});
		m_uitexCardTex.gameObject.SetActive(true);

		m_StarNumManager.gameObject.SetActive(true);

	}
	
	public void Active(CardInfo info, bool userHasCard)
	{
		Active(info);
		//判断是否拥有
		if (userHasCard)
		{
			m_sprAccomplish.gameObject.SetActive(true);
		}
		else
		{
			// A card the user does not own gets a gray frame, and the owned mark stays hidden as
			// Init left it.
			m_uiHeaderSprite.spriteName = "fuwen_kuang_empty_gray";
		}
	}

	private void OnCallback(string id, int btnid)
	{
		
	}
	private void OnClickCard()
	{
		if(m_strID != string.Empty)
		{
			TiptopCardDetails.CreateBaseCardID(m_strID, null, null, OnCallback, false);
        }
	}
}
