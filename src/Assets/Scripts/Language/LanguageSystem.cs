/*
 * Loads the UI text table for the client's language from a JSON resource under Resources/Language,
 * falling back to chs, and looks strings up by ID. Init must run after GameClient has its
 * language, and each run replaces the whole table.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 多语言：从 Resources/Language/<语言> 读取界面文字，没有该语言时用 chs
/// </summary>
public class LanguageSystem : Singleton<LanguageSystem>
{
    private StringTable m_pobjTable = new StringTable();
    private string m_strLanguage = string.Empty;

    public string CurrentLanguage
    {
        get { return m_strLanguage; }
    }

    public StringTable IDTable
    {
        get { return m_pobjTable; }
    }

    public void Init()
    {
        m_strLanguage = GameClient.Instance.m_strLanguage;
        // The as cast gives null both when the resource is missing and when it is not a TextAsset,
        // so either case falls back to chs.
        TextAsset text = Resources.Load("Language/" + m_strLanguage) as TextAsset;
        if (text == null)
        {
            text = Resources.Load("Language/chs") as TextAsset;
        }
        // Each Init starts a fresh table, so keys from an earlier language are not kept. If
        // neither resource loads, the table stays empty and every lookup returns its ID.
        m_pobjTable = new StringTable();
        if (text != null)
        {
            m_pobjTable.Load(JsonMapper.ToObject(text.text));
        }
    }
}

/// <summary>
/// 文字表：按 ID 取界面文字，表中没有时返回 ID 本身
/// </summary>
public class StringTable
{
    private Dictionary<string, string> m_dicStrings = new Dictionary<string, string>();

    public void Load(JsonData data)
    {
        foreach (string key in data.Keys)
        {
            // A later duplicate key overwrites an earlier one. Values that are not strings are
            // stored through ToString.
            m_dicStrings[key] = data[key].ToString();
        }
    }

    public string GetUIString(string id)
    {
        string str;
        if (id != null && m_dicStrings.TryGetValue(id, out str))
        {
            return str;
        }
        // A missing or null ID comes back unchanged, so text that has no translation shows its own
        // ID.
        return id;
    }
}
