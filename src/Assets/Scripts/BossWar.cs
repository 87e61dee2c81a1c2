/*
 * Holds the boss fight labels and countdown; setHp shows hp over maxHp, for example 350/1000.
 */
using UnityEngine;

/// <summary>
/// Boss 战界面：血量、倒计时与我的荣誉
/// </summary>
public class BossWar : MonoBehaviour
{
	public UILabel m_labelHp;
	public BossTimeCount m_TimeCount;
	public UILabel m_labelMyHonor;

	public void setHp(int hp, int maxHp)
	{
		m_labelHp.text = hp + "/" + maxHp;
	}
}
