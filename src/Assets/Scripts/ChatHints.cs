/*
 * Clicking this object opens the chat layer on top of the current UI.
 */
using UnityEngine;

/// <summary>
/// 主界面的聊天提示：点击打开聊天
/// </summary>
public class ChatHints : MonoBehaviour
{
	void OnClick()
	{
		UISystem.Instance.CreateLayer("Chat/ChatUI");
	}
}
