/*
 * A confirm box that shows the given text as is. Either button closes the box through UISystem
 * before calling the stored callback, if one is set.
 */
using UnityEngine;

/// <summary>
/// 显示一段 HTML 的确认框：同意回调 1，取消回调 0
/// </summary>
public class Agree_Cancel_HtmlMsgBox : MonoBehaviour
{
	public UILabel m_labelHtml;

	private CallbackInt m_pfunCallback;

	public void Init(string html)
	{
		m_labelHtml.text = html;
	}

	public void SetCallback(CallbackInt cb)
	{
		m_pfunCallback = cb;
	}

	void OnClickAgree()
	{
		UISystem.Instance.Backward(gameObject);
		if (m_pfunCallback != null) m_pfunCallback(1);
	}

	void OnClickCancel()
	{
		UISystem.Instance.Backward(gameObject);
		if (m_pfunCallback != null) m_pfunCallback(0);
	}
}
