/*
 * Shows one, two, then three dots on the label, stepping once per interval while rolling.
 * StartRoll begins the cycle and StopRoll halts it and blanks the label.
 */
using UnityEngine;

/// <summary>
/// 滚动的省略号：战斗进行中的提示
/// </summary>
public class RollingDots : MonoBehaviour
{
    public UILabel m_pobjLabel;
    public float m_fInterval = 0.3f;

    private bool m_bRolling;
    private float m_fLastTime;
    private int m_n32Dots;

    public void StartRoll()
    {
        m_bRolling = true;
        m_fLastTime = Time.realtimeSinceStartup;
    }

    public void StopRoll()
    {
        m_bRolling = false;
        m_pobjLabel.text = string.Empty;
    }

    private void Update()
    {
        if (!m_bRolling || Time.realtimeSinceStartup - m_fLastTime < m_fInterval) return;
        m_fLastTime = Time.realtimeSinceStartup;
        // The count cycles 0→1, 1→2, 2→3, 3→1. StopRoll does not reset it, so a restart continues
        // from the last count.
        m_n32Dots = m_n32Dots % 3 + 1;
        m_pobjLabel.text = new string('.', m_n32Dots);
    }
}
