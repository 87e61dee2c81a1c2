/// <summary>
/// 按文字 ID 显示的标签
/// </summary>
public class StringIDLabel : UILabel
{
    public string m_strStringID = string.Empty;

    public string stringID
    {
        get { return m_strStringID; }
        set
        {
            m_strStringID = value;
            // Setting the ID redraws the text at once; a null or empty ID clears it.
            text = string.IsNullOrEmpty(value) ? string.Empty : Singleton<LanguageSystem>.Instance.IDTable.GetUIString(value);
        }
    }

    public void Format(string[] args)
    {
        // The stored ID's string is the format pattern; for example, "Lv {0}" with { "5" } gives
        // "Lv 5".
        text = string.Format(Singleton<LanguageSystem>.Instance.IDTable.GetUIString(m_strStringID), args);
    }
}
