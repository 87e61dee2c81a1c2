/*
 * Holds the player's data fetched from the game server and relays each reply to open screens
 * through UISystem.BroadcastMessage, whether or not it succeeded. User info and thieves are stored
 * only on success. A welfare reply is held back until user info exists and is then broadcast.
 * StartRequestUserInfo arms a 300-second timer that UserInfoTimeout checks and RequestUserInfo
 * restarts, and Clear drops all of it.
 */
using UnityEngine;

/// <summary>
/// 玩家数据：向游戏服务器请求，保存结果，再把应答广播给打开的界面
/// </summary>
public class UserData : Singleton<UserData>
{
    public UserInfo Info;
    public ThievesInfo Thieves;
    public bool InBattle = false;

    private const float m_fUserInfoInterval = 300f;     // 玩家信息刷新间隔（秒）
    private bool m_bUserInfoStarted = false;
    private Response m_pobjWelfare;
    private float m_fLastUserInfoTime;

    /// <summary>
    /// 玩家信息是否需要刷新
    /// </summary>
    public bool UserInfoTimeout
    {
        // False until StartRequestUserInfo runs; after that it is true once more than 300 seconds
        // of real time have passed since the last start or request, e.g. started at 10 s, true
        // from just after 310 s.
        get { return m_bUserInfoStarted && Time.realtimeSinceStartup - m_fLastUserInfoTime > m_fUserInfoInterval; }
    }

    public void StartRequestUserInfo()
    {
        m_bUserInfoStarted = true;
        m_fLastUserInfoTime = Time.realtimeSinceStartup;
    }

    public void RequestUserInfo()
    {
        // The timer restarts when the request is sent, not when the reply arrives.
        m_fLastUserInfoTime = Time.realtimeSinceStartup;
        HttpClient.Instance.Request("user.php?do=GetUserinfo", null, delegate(Response ret)
        {
            if (ret.Success)
            {
                // A failed reply leaves the previous Info in place, but OnGetUserInfo is still
                // broadcast with that reply.
                Info = new UserInfo(ret.Data);
                UISystem.Instance.BroadcastMessage("OnChargeChanged");
            }
            UISystem.Instance.BroadcastMessage("OnGetUserInfo", ret);
            // Delivers a welfare reply that arrived before any user info did.
            if (Info != null && m_pobjWelfare != null)
            {
                OnAckGetWelfare(m_pobjWelfare);
            }
        });
    }

    public void RequestThieves()
    {
        HttpClient.Instance.Request("thieves.php?do=GetThieves", null, delegate(Response ret)
        {
            if (ret.Success)
            {
                // data must hold a Thieves array; ThievesInfo reads it element by element.
                Thieves = new ThievesInfo(ret.Data["Thieves"]);
            }
            UISystem.Instance.BroadcastMessage("OnGetThieves", ret);
        });
    }

    public void RequestLegion()
    {
        Request("legion.php?do=GetUserLegion", "OnGetUserLegion");
    }

    public void RequestUserCardGroup()
    {
        Request("card.php?do=GetCardGroup", "OnGetUserCardGroup");
    }

    public void RequestUserCards()
    {
        Request("card.php?do=GetUserCards", "OnGetUserCards");
    }

    public void RequestUserRunes()
    {
        Request("rune.php?do=GetUserRunes", "OnGetUserRunes");
    }

    public void RequestWelfare()
    {
        HttpClient.Instance.Request("shop.php?do=GetWelfare", null, OnAckGetWelfare);
    }

    /// <summary>
    /// 福利应答交给主界面，由它按玩家等级决定福利提示；玩家信息还没到时等它到了再交
    /// </summary>
    public void OnAckGetWelfare(Response ret)
    {
        // Only the latest early reply is kept: a second welfare reply before user info replaces
        // the first.
        if (Info == null)
        {
            m_pobjWelfare = ret;
            return;
        }
        m_pobjWelfare = null;
        UISystem.Instance.BroadcastMessage("OnGetWelfare", ret);
    }

    public void Clear()
    {
        Info = null;
        Thieves = null;
        InBattle = false;
        m_bUserInfoStarted = false;
        m_pobjWelfare = null;
    }

    /// <summary>
    /// Used by the requests whose replies are only broadcast under the given message name and never
    /// stored.
    /// </summary>
    private void Request(string path, string message)
    {
        HttpClient.Instance.Request(path, null, delegate(Response ret)
        {
            UISystem.Instance.BroadcastMessage(message, ret);
        });
    }
}
