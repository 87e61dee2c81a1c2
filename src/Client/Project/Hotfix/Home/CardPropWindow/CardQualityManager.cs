/*
 * Rebuilds a row of star sprites under this transform: it destroys the old children, then adds one
 * UISprite per star, 30 units apart along x.
 */
using UnityEngine;

/// <summary>
/// 卡牌星级：按星数显示星星
/// </summary>
public class CardQualityManager : MonoBehaviour
{
	public enum IconSize
	{
		Null,
		Small,
		Big,
	}

	public void setCardQuality(int star, IconSize size)
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}
		for (int i = 0; i < star; i++)
		{
			GameObject obj = new GameObject("star" + (i + 1));
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3(i * 30f, 0, 0);
			// Null uses sprite "star", Small gives "star_small" and Big gives "star_big".
			obj.AddComponent<UISprite>().spriteName = size == IconSize.Null ? "star" : "star_" + size.ToString().ToLower();
		}
	}
}
