using UnityEngine;

/// <summary>
/// 签到窗口：挂在打开它的界面上
/// </summary>
public class CoinDay : MonoBehaviour
{
	private GameObject m_pobjParent;

	public void Init(GameObject parent)
	{
		m_pobjParent = parent;
	}

	void OnClickClose()
	{
		Destroy(gameObject);
	}
}
