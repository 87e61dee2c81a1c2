/*
 * Shows a number of seconds as minutes and seconds; for example, 125 becomes 02:05.
 */
using UnityEngine;

/// <summary>
/// Boss 战的可战斗倒计时
/// </summary>
public class BossTimeCount : MonoBehaviour
{
	public UILabel m_labelTime;

	public void setTime(int seconds)
	{
		m_labelTime.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}
}
