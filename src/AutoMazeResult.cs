/*
 * Shows and runs one automatic maze battle. Init resets the row to its in-battle look, starts an
 * on-screen timer and posts the battle request for the given enemy. The response callback fills in
 * the win or loss view, the rewards and the user's experience, then reports to the callback passed
 * to Init. That callback gets null on a failed request or a loss, and the response's ExtData on a
 * win. Update redraws the timer only while a request is pending.
 */
using System;
using UnityEngine;

public class AutoMazeResult : MonoBehaviour
{
    public StringIDLabel m_pobjIndex;
    public GameObject m_pobjInBattle;
    public GameObject m_pobjFinish;
    public StringIDLabel m_pobjTexWin;
    public StringIDLabel m_pobjTexLoose;
    public UILabel m_pobjExp;
    public UILabel m_pobjCoins;
    public UILabel m_pobjAward;
    public StringIDLabel m_pobjAwardPrefix;
    public StringIDLabel m_pobjLayer;
    public StringIDLabel m_pobjEnemy;
    public StringIDLabel m_pobjCounting;
    public UISprite m_pobjScrollbg;
    public UISprite m_pobjScrollhead;

    /// <summary>
    /// True from Init until the battle response arrives; Update redraws the timer only while it is
    /// set.
    /// </summary>
    private bool m_bCounting;
    private float m_fCountStart;
    private Action<LitJson.JsonData> m_pfunCallback;

    /// <summary>
    /// Can be called again on the same row, which resets it and sends a new request.
    /// </summary>
    public void Init(int index, AutoMazeInterface.Enemy enemy, Action<LitJson.JsonData> callback)
    {
        m_pfunCallback = callback;
        m_pobjFinish.SetActive(false);
        m_pobjInBattle.SetActive(true);
        m_pobjIndex.Format(new string[] { index.ToString() });
        m_pobjLayer.Format(new string[] { enemy.layer.ToString() });
        // Types other than 2, 3 and 5 leave the previous enemy label unchanged.
        switch(enemy.type)
        {
            case 2:
                m_pobjEnemy.stringID = "mazeTreasure";
                break;
            case 3:
                m_pobjEnemy.stringID = "mazeMonster";
                break;
            case 5:
                m_pobjEnemy.stringID = "mazeLayerBoss";
                break;
        }

        m_bCounting = true;
        m_pobjCounting.stringID = string.Empty;
        m_pobjCounting.text = "00:00";
        // Real time is used, so the timer keeps counting regardless of time scale.
        m_fCountStart = Time.realtimeSinceStartup;

        WWWForm pParameter = new WWWForm();
        pParameter.AddField("MapStageId", enemy.mapID);
        pParameter.AddField("manual", 0);
        pParameter.AddField("Layer", enemy.layer);
        pParameter.AddField("ItemIndex", enemy.index);
        HttpClient.Instance.Request("maze.php?do=Battle", pParameter, (ret) =>
        {
            m_bCounting = false;
            if (!ret.Success)
            {
                m_pobjCounting.text = string.Empty;
                // The clearMazeWarning message is shown only for a server-reported error of type
                // "4", never for network errors.
                if (!ret.NetError && ret.ErrorType == "4")
                {
                    m_pobjCounting.stringID = "clearMazeWarning";
                }
                // Null makes AutoMazeInterface pause and keep this enemy for a retry.
                m_pfunCallback(null);
                return;
            }

            int need = 2;
            // Two energy is deducted locally on any successful response, before the win flag is
            // read.
            UserData.Instance.Info.Energy = UserData.Instance.Info.Energy - need;
            m_pobjCounting.text = string.Empty;
            int n32Win = int.Parse(ret.Data["Win"].ToString());
            m_pobjFinish.SetActive(true);
            m_pobjInBattle.SetActive(false);
            m_pobjExp.text = "0";
            m_pobjCoins.text = "0";
            m_pobjAward.text = string.Empty;
            // Win is compared to 1, and any other value is treated as a loss.
            if (n32Win == 1)
            {
                m_pobjTexWin.gameObject.SetActive(true);
                m_pobjTexLoose.gameObject.SetActive(false);
                m_pobjScrollbg.spriteName = "yellow_short";
                m_pobjScrollhead.spriteName = "green_scroll";
            }
            else
            {
                m_pobjTexWin.gameObject.SetActive(false);
                m_pobjTexLoose.gameObject.SetActive(true);
                m_pobjAwardPrefix.gameObject.SetActive(false);
                // A loss also reports null, so the run pauses on this enemy just as after a failed
                // request.
                m_pfunCallback(null);
                return;
            }

            LitJson.JsonData pExtData = ret.Data["ExtData"];

            int n32Coins = int.Parse(pExtData["Award"]["Coins"].ToString());
            m_pobjCoins.text = n32Coins.ToString();
            m_pobjExp.text = pExtData["Award"]["Exp"].ToString();
            // A card is listed only when CardId is not 0; if the card database lacks it, only the
            // label and a space are added.
            if (!pExtData["Award"]["CardId"].Equals(0))
            {
                m_pobjAward.text += Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_4") + ":";
                CardInfo info = Singleton<CardDataBase>.Instance.GetCardForID(pExtData["Award"]["CardId"].ToString());
                if (info != null)
                {
                    m_pobjAward.text += info.CardName;
                }
                m_pobjAward.text += " ";
            }
            if (pExtData["Award"].Contains("Chip"))
            {
                m_pobjAward.text += Singleton<LanguageSystem>.Instance.IDTable.GetUIString("magicChip") + pExtData["Award"]["Chip"].ToString() + " ";
            }
            // CardChip is read at the ExtData level, not under Award, and each entry adds its name
            // and count, such as "x3".
            if (pExtData.Contains("CardChip"))
            {
                for (int i = 0; i < pExtData["CardChip"].Count; i++)
                {
                    m_pobjAward.text += Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_7") + ":";
                    CardInfo info = Singleton<CardDataBase>.Instance.GetCardForID(pExtData["CardChip"][i]["ChipId"].ToString());
                    if (info != null)
                    {
                        m_pobjAward.text += info.CardName + " x" + pExtData["CardChip"][i]["Num"].ToString();
                    }
                    m_pobjAward.text += " ";
                }
            }
            if (pExtData["Award"].Contains("SecondDropCard"))
            {
                for (int i = 0; i < pExtData["Award"]["SecondDropCard"].Count; i++)
                {
                    m_pobjAward.text += Singleton<LanguageSystem>.Instance.IDTable.GetUIString("Award_4") + ":";
                    CardInfo info = Singleton<CardDataBase>.Instance.GetCardForID(pExtData["Award"]["SecondDropCard"][i]["CardId"].ToString());
                    if (info != null)
                    {
                        m_pobjAward.text += info.CardName;
                    }
                    m_pobjAward.text += " ";
                }
            }
            // The prefix is hidden when no card, chip or second drop was added.
            if (string.IsNullOrEmpty(m_pobjAward.text))
            {
                m_pobjAwardPrefix.gameObject.SetActive(false);
            }

            // Experience values are copied from the server as given, while coins are added to the
            // local total.
            UserData.Instance.Info.Exp = int.Parse(pExtData["User"]["Exp"].ToString());
            UserData.Instance.Info.PrevExp = int.Parse(pExtData["User"]["PrevExp"].ToString());
            UserData.Instance.Info.NextExp = int.Parse(pExtData["User"]["NextExp"].ToString());

            UserData.Instance.Info.Coins += n32Coins;

            // A full user refresh is requested only when the server reports a higher level than
            // the local one.
            if (int.Parse(pExtData["User"]["Level"].ToString()) > UserData.Instance.Info.Level)
            {
                UserData.Instance.RequestUserInfo();
            }

            // AutoMazeInterface reads Clear from this ExtData when deciding which bonuses to show.
            m_pfunCallback(pExtData);
        });
    }

    private void Update()
    {
        if (m_bCounting)
        {
            float progress = Time.realtimeSinceStartup - m_fCountStart;
            // For example, 125.7 seconds shows "02:05": 125.7/60 truncates to 2 and 125 % 60 is 5.
            // Minutes are not capped.
            m_pobjCounting.text = ((int)(progress / 60.0f)).ToString("00") + ":" + ((int)progress % 60).ToString("00");
        }
    }
}
