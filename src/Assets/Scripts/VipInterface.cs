using UnityEngine;

/// <summary>
/// VIP 界面：显示玩家的 VIP 等级
/// </summary>
public class VipInterface : MonoBehaviour
{
	public UILabel m_labelVip;

	public void Init()
	{
		m_labelVip.text = UserData.Instance.Info.VipLevel;
	}
}
