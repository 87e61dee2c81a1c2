/// <summary>
/// 卡牌基本信息
/// </summary>
public class CardInfo
{
	public string CardId;
	public string CardName;
	public int Star;
}
