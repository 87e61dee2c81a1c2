/// <summary>
/// 支付中心：打开充值界面
/// </summary>
public static class PayCenter
{
	public static void Open()
	{
		UISystem.Instance.CreateLayer("Recharge");
	}
}
