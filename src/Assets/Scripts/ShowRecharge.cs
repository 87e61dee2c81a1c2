/*
 * Shows offer text from the string table ID "rechargeOffer_" plus the id; for example, id 2 reads
 * rechargeOffer_2. Buy opens the recharge layer and then closes this window.
 */
using UnityEngine;

/// <summary>
/// 首充优惠窗口：按优惠 ID 显示优惠内容，购买时打开充值界面
/// </summary>
public class ShowRecharge : MonoBehaviour
{
	public UILabel m_labelOffer;

	public void Init(string id)
	{
		m_labelOffer.text = Singleton<LanguageSystem>.Instance.IDTable.GetUIString("rechargeOffer_" + id);
	}

	void OnClickBuy()
	{
		PayCenter.Open();
		Destroy(gameObject);
	}

	void OnClickClose()
	{
		Destroy(gameObject);
	}
}
