/*
 * Shows the time value from the data's actStatus, or a blank label when actStatus has no time.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 在线奖励的货箱：显示领取倒计时
/// </summary>
public class ShowCDAward : MonoBehaviour
{
	public UILabel m_labelTime;

	public void Init(JsonData data)
	{
		JsonData status = data["actStatus"];
		m_labelTime.text = status.Contains("time") ? status["time"].ToString() : string.Empty;
	}
}
