/*
 * Scales this object along x to the player's progress within the current level. Exp 150 between
 * PrevExp 100 and NextExp 300 gives 0.25, and a zero or negative range fills the bar fully.
 */
using UnityEngine;

/// <summary>
/// 经验条：按本级经验的进度缩放
/// </summary>
public class ControlExp : MonoBehaviour
{
    public float m_fFill = 0f;

    public void SetFill()
    {
        UserInfo info = UserData.Instance.Info;
        int range = info.NextExp - info.PrevExp;
        m_fFill = range > 0 ? Mathf.Clamp01((float)(info.Exp - info.PrevExp) / range) : 1f;
        Vector3 scale = transform.localScale;
        scale.x = m_fFill;
        transform.localScale = scale;
    }
}
