/*
 * Shows the master's current server name and stores the chosen server ID.
 */
using UnityEngine;

/// <summary>
/// 服务器列表：新账户选择服务器
/// </summary>
public class AccountLogin_ServerList : MonoBehaviour
{
    public UILabel m_labelServer;

    private string m_strSelect = string.Empty;

    public void MasterInit()
    {
        // Master.currentServer must already hold a server with GS_NAME when this runs.
        m_labelServer.text = Master.currentServer["GS_NAME"].ToString();
    }

    public void SetSelect(string serverId)
    {
        m_strSelect = serverId;
    }
}
