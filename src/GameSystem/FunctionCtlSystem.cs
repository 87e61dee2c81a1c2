/*
 * Parses the FunctionCtl JSON config into a static table that other code reads for feature
 * switches. The table stays null when the asset is missing.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 功能开关：从 Resources/Config/FunctionCtl 读取
/// </summary>
public static class FunctionCtlSystem
{
    public static JsonData m_objLanguageTable;

    public static void Init()
    {
        TextAsset text = Resources.Load("Config/FunctionCtl") as TextAsset;
        m_objLanguageTable = text == null ? null : JsonMapper.ToObject(text.text);
    }
}
