/*
 * Copies the fields of the user-info object into typed fields and keeps the raw object in
 * m_pobjData. Str reads a key as text, falling back to the field's starting value when the key is
 * missing or holds JSON null. Int parses that text, so a missing number becomes 0.
 */
using LitJson;

/// <summary>
/// 玩家信息：user.php?do=GetUserinfo 返回的数据
/// </summary>
public class UserInfo
{
    public JsonData m_pobjData;

    public string UID = string.Empty;
    public string NickName = string.Empty;
    public string UserName = string.Empty;
    public string VipLevel = "0";
    public string Avatar = string.Empty;
    public int Level;
    public int Sex;
    public int Cash;
    public int Coins;
    public int Energy;
    public int Exp;
    public int PrevExp;
    public int NextExp;
    public int LeaderShip;
    public int CardResidueDay;
    public int SalaryCount;
    public int NewEmail;
    public int FriendApplyNum;
    public bool hadCharged;
    public bool Boss;
    public JsonData DevoteActStatus;

    public UserInfo(JsonData data)
    {
        // data must not be null, because every read goes through m_pobjData.
        m_pobjData = data;
        UID = Str("Uid", UID);
        NickName = Str("NickName", NickName);
        UserName = Str("UserName", UserName);
        VipLevel = Str("VipLevel", VipLevel);
        Avatar = Str("Avatar", Avatar);
        Level = Int("Level");
        Sex = Int("Sex");
        Cash = Int("Cash");
        Coins = Int("Coins");
        Energy = Int("Energy");
        Exp = Int("Exp");
        PrevExp = Int("PrevExp");
        NextExp = Int("NextExp");
        LeaderShip = Int("LeaderShip");
        CardResidueDay = Int("CardResidueDay");
        SalaryCount = Int("SalaryCount");
        NewEmail = Int("NewEmail");
        FriendApplyNum = Int("FriendApplyNum");
        // HadCharged and Boss are numbers, and any value other than 0 means true.
        hadCharged = Int("HadCharged") != 0;
        Boss = Int("Boss") != 0;
        // Kept as raw JSON, or null when the key is absent.
        DevoteActStatus = data.Contains("DevoteActStatus") ? data["DevoteActStatus"] : null;
    }

    private string Str(string key, string def)
    {
        return m_pobjData.Contains(key) && m_pobjData[key] != null ? m_pobjData[key].ToString() : def;
    }

    private int Int(string key)
    {
        // The value's text must be a whole number within int range: a value such as 1.5, "abc" or
        // true makes int.Parse throw.
        return int.Parse(Str(key, "0"));
    }
}
