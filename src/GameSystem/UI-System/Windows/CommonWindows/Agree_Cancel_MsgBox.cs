/*
 * A confirm box whose text is looked up by ID in the UI string table. Both buttons go through
 * Close, which removes the box through UISystem and then passes 1 or 0 to the callback from
 * SetCallback.
 */
using UnityEngine;

/// <summary>
/// 确认框：同意回调 1，取消回调 0
/// </summary>
public class Agree_Cancel_MsgBox : MonoBehaviour
{
	public UILabel m_labelInfo;

	private CallbackInt m_pfunCallback;

	public void Init(string textId)
	{
		m_labelInfo.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString(textId);
	}

	public void SetCallback(CallbackInt cb)
	{
		m_pfunCallback = cb;
	}

	void OnClickAgree()
	{
		Close(1);
	}

	void OnClickCancel()
	{
		Close(0);
	}

	private void Close(int ret)
	{
		UISystem.Instance.Backward(gameObject);
		if (m_pfunCallback != null)
		{
			m_pfunCallback(ret);
		}
	}
}
