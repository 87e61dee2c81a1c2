/*
 * A window whose close handler destroys its own object instead of going through UISystem.
 */
using UnityEngine;

/// <summary>
/// 签到窗口：挂在打开它的界面上
/// </summary>
public class CoinDay : MonoBehaviour
{
	public void Init(GameObject parent)
	{
	}

	void OnClickClose()
	{
		Destroy(gameObject);
	}
}
