/*
 * A static flag, false by default, that is shared and outlives any instance of this component.
 */
using UnityEngine;

/// <summary>
/// 强化界面：进入时是否播放强化动画
/// </summary>
public class StrengthenMainInterface : MonoBehaviour
{
	public static bool s_isStrengthenAnimation = false;
}
