/*
 * Shows one piece on the maze board and moves it from cell to cell. Init picks a sprite from the
 * absolute value of the cell type and removes the swords sprite for some types. SetDepth stacks
 * the sprites by row. StepTo starts a tween, and when the tween ends OnStepArrive passes the
 * caller's callback to GameClient.NextTick.
 */
using UnityEngine;

public class MazeItem : MonoBehaviour
{
	public UISprite m_pobjSprite;
	public UISprite m_pobjSwords;
	/// <summary>
	/// The signed type is kept because SetDepth checks it against 0, which is the player piece.
	/// </summary>
	private int m_n32Type;
	public TweenPosition m_pobjTweener;
	private Callback m_pfuncCallback;

	public void Init(int type, bool bFinished, bool bLeft)
	{
		m_n32Type = type;
		// Negative types get the same sprite as their positive value. Any other type leaves the
		// sprite and swords as they are.
		switch (Mathf.Abs(type))
		{
		case 0:
		{
			// The checks run in order and later ones override earlier ones. VIP 8 sets VIP4 and
			// then VIP7, and VIP 10 ends as VIP10. A VipLevel that is not a number throws.
			int vip = int.Parse(UserData.Instance.Info.VipLevel);
			m_pobjSprite.spriteName = "chess_piece_player";
			if (UserSettings.ShowVIPAvatar)
			{
				if (vip > 3)
					m_pobjSprite.spriteName = "VIP4";
				if (vip > 6)
					m_pobjSprite.spriteName = "VIP7";
				if (vip == 10)
					m_pobjSprite.spriteName = "VIP10";
			}
			Destroy(m_pobjSwords.gameObject);
			// The field is set to null so that SetDepth and the later checks in case 5 skip the
			// destroyed swords.
			m_pobjSwords = null;
			m_pobjSprite.MakePixelPerfect();
			break;
		}
		case 3:
			m_pobjSprite.spriteName = "chess_piece_monster";
			m_pobjSprite.MakePixelPerfect();
			break;
		case 100:	// 终点
			m_pobjSprite.spriteName = "braizer";
			Destroy(m_pobjSwords.gameObject);
			m_pobjSwords = null;
			m_pobjSprite.MakePixelPerfect();
			break;
		// The treasure keeps its swords and its sprite size is not reset.
		case 2:
			m_pobjSprite.spriteName = "treasure_close";
			break;
		case 4:
			m_pobjSprite.spriteName = "downstairs";
			Destroy(m_pobjSwords.gameObject);
			m_pobjSwords = null;
			if (!bLeft)
				m_pobjSprite.transform.localEulerAngles = new Vector3(0, 180, 0);
			m_pobjSprite.MakePixelPerfect();
			break;
		case 5:
			m_pobjSprite.spriteName = "upstairs";
			if (bFinished)
			{
				Destroy(m_pobjSwords.gameObject);
				m_pobjSwords = null;
			}
			if (bLeft)
				m_pobjSprite.transform.localEulerAngles = new Vector3(0, 180, 0);
			Vector3 tmp = m_pobjSprite.transform.localPosition;
			// The stairs move 17 units toward their side: bLeft moves them -17, otherwise +17.
			tmp.x += bLeft ? -17 : 17;
			m_pobjSprite.transform.localPosition = tmp;
			if (m_pobjSwords != null)
			{
				tmp = m_pobjSwords.transform.localPosition;
				tmp.x += bLeft ? -11 : 11;
				m_pobjSwords.transform.localPosition = tmp;
			}
			m_pobjSprite.MakePixelPerfect();
			break;
		}
	}

	public void SetDepth(int y)
	{
		// Each row y gets five depth slots. For y = 2 the sprite is 11, the swords 12 and the
		// player 13, so the player draws above the swords.
		m_pobjSprite.depth = y * 5 + 1;
		if (m_pobjSwords != null)
			m_pobjSwords.depth = y * 5 + 2;
		if (m_n32Type == 0)
			m_pobjSprite.depth = y * 5 + 3;
	}

	public void StepTo(Vector3 position, Callback cb)
	{
		m_pobjTweener.enabled = true;
		m_pfuncCallback = cb;
		m_pobjTweener.style = UITweener.Style.Once;
		m_pobjTweener.from = transform.localPosition;
		m_pobjTweener.to = position;
		m_pobjTweener.eventReceiver = gameObject;
		// The method is called by name, so renaming OnStepArrive stops arrival callbacks.
		m_pobjTweener.callWhenFinished = "OnStepArrive";
		// Reset restarts the tween from the 'from' value set above, which is the current position.
		m_pobjTweener.Reset();
	}

	private void OnStepArrive()
	{
		m_pobjTweener.enabled = false;
		GameClient.Instance.NextTick(m_pfuncCallback);
	}
}
