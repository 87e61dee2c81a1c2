using UnityEngine;

/// <summary>
/// 小三爷商店窗口：挂在打开它的界面上
/// </summary>
public class ChopShopInterface : MonoBehaviour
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
