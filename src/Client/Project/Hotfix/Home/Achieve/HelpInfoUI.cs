/*
 * Fills the label with the UI string whose key is "help_" plus the id, so id 3 reads "help_3", and
 * destroys its own object on close.
 */
using UnityEngine;

/// <summary>
/// 帮助说明：按 ID 显示帮助文字
/// </summary>
public class HelpInfoUI : MonoBehaviour
{
	public UILabel m_labelText;

	public void Init(int id)
	{
		m_labelText.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("help_" + id);
	}

	private void OnClickClose()
	{
		Destroy(gameObject);
	}
}
