/*
 * An info box with a main text and a hint, both looked up by ID; an empty ID gives empty text.
 * setFormatInfo formats the string of the ID that Init stored, so Init must come first. The close
 * callback gets 1 and runs at most once, whether the box is closed by its button or destroyed.
 */
using UnityEngine;

/// <summary>
/// 提示框：一段文字与一个关闭按钮，关闭时回调
/// </summary>
public class Alpha_MsgBox : MonoBehaviour
{
	public UILabel m_labelInfo;
	public UILabel m_labelHint;

	private string m_strInfoID = string.Empty;
	private CallbackInt m_pfunCallback;

	public void Init(string textId, string hintId)
	{
		m_strInfoID = textId;
		m_labelInfo.text = string.IsNullOrEmpty(textId) ? string.Empty : GetString(textId);
		setHintsID(hintId);
	}

	public void setInfoText(string text)
	{
		m_labelInfo.text = text;
	}

	public void setHintsID(string hintId)
	{
		m_labelHint.text = string.IsNullOrEmpty(hintId) ? string.Empty : GetString(hintId);
	}

	public void setFormatInfo(string arg)
	{
		setFormatInfo(new string[] { arg });
	}

	public void setFormatInfo(string[] args)
	{
		// If the stored ID's string were "Level {0}", args {"7"} would give "Level 7".
		m_labelInfo.text = string.Format(GetString(m_strInfoID), args);
	}

	public void SetCallback(CallbackInt cb)
	{
		m_pfunCallback = cb;
	}

	void OnClickClose()
	{
		UISystem.Instance.Backward(gameObject);
		Close();
	}

	// 随场景切换销毁（没有点关闭）时，也按关闭处理
	void OnDestroy()
	{
		Close();
	}

	// 关闭回调只运行一次
	private void Close()
	{
		CallbackInt cb = m_pfunCallback;
		// Cleared before the call, so the OnDestroy that follows Backward finds nothing left to
		// run.
		m_pfunCallback = null;
		if (cb != null)
		{
			cb(1);
		}
	}

	private static string GetString(string id)
	{
		return Singleton<LanguageSystem>.Instance.IDTable.GetUIString(id);
	}
}
