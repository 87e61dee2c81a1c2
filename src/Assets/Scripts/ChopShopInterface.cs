/*
 * A window whose close handler destroys its own object instead of going through UISystem.
 */
using UnityEngine;

/// <summary>
/// 小三爷商店窗口：挂在打开它的界面上
/// </summary>
public class ChopShopInterface : MonoBehaviour
{
	public void Init(GameObject parent)
	{
	}

	void OnClickClose()
	{
		Destroy(gameObject);
	}
}
