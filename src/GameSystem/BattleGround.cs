/// <summary>
/// 战场：登出时重置
/// </summary>
public static class BattleGround
{
    public static void Reset()
    {
        UserData.Instance.InBattle = false;
    }
}
