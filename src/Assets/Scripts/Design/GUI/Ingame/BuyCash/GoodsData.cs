/// <summary>
/// 充值商品
/// </summary>
public class GoodsData
{
	/// <summary>
	/// This is the pay method the item is filed under in ExUIMenuGroups.
	/// </summary>
	public string payID;
	public string productId;
	public string productName;
	/// <summary>
	/// The price is kept as text and shown after the currency.
	/// </summary>
	public string productDefaultPrice;
	public string productDefaultCurrency;
	public string productPoint;
	public string productIap;
	public int isMonthCard;
}
