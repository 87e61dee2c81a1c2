/*
 * A confirmation window: agreeing destroys it and then runs the stored callback if one is set;
 * cancelling only destroys it.
 */
using UnityEngine;

/// <summary>
/// 支付声明：同意后回调
/// </summary>
public class MSStatement : MonoBehaviour
{
	private Callback m_pfunCallback;

	public void setCallback(Callback cb)
	{
		m_pfunCallback = cb;
	}

	void OnClickAgree()
	{
		Destroy(gameObject);
		if (m_pfunCallback != null)
		{
			m_pfunCallback();
		}
	}

	void OnClickCancel()
	{
		Destroy(gameObject);
	}
}
