using UnityEngine;

/// <summary>
/// 荣誉榜界面（榜单内容不在这部分代码里）
/// </summary>
public class HonorRollUI : MonoBehaviour
{
	public void Init()
	{
	}
}
