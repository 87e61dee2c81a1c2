/*
 * Drives an automatic maze run. Once a stage is set and the battle is started, Update walks floor
 * by floor: it asks the server for each floor's layout, queues the treasure, monster and boss
 * items it finds, and fights them one at a time through an AutoMazeResult row added to a scrolling
 * list. The flags m_bNextFloor and m_bNextEnemy form the step machine. They are cleared before
 * each request and set again when its callback returns, so Update does not start a second request
 * while one is pending. A failed floor request or a null battle result pauses the run and leaves
 * the layer or enemy in place, so it is retried on resume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AutoMazeInterface : MonoBehaviour
{
    // Operate Datas.
    public struct Enemy
    {
        public string mapID;
        public int layer;
        /// <summary>
        /// Position of the item in the floor's Map.Items array, sent back to the server as
        /// ItemIndex.
        /// </summary>
        public int index;
        /// <summary>
        /// Item code from the floor layout: 2, 3 or 5, which AutoMazeResult shows as treasure,
        /// monster and layer boss.
        /// </summary>
        public int type;
    }

    // Operate GameObjects.
    public StringIDLabel m_pobjName;
    public StringIDLabel m_pobjIndicator;
    public RollingDots m_pobjDots;
    public UIButton m_pobjStartAttack;
    public UIButton m_pobjPause;
    public UIButton m_pobjContinue;
    public UIGrid m_pobjBattleList;
    public UIDraggablePanel m_pobjPanel;

    // Cache datas.
    private string m_strStageID;
    private string m_strMapID;
    private int m_n32Layer;
    /// <summary>
    /// Starts very large so the first floor is always fetched; each floor response replaces it with
    /// the server's TotalLayer, which then ends the run in Update.
    /// </summary>
    private int m_n32TotalLayer = 100000;
    /// <summary>
    /// Running count of battle rows; it advances only when a new row is created, so a retried
    /// battle keeps its number.
    /// </summary>
    private int m_n32Index;
    private List<Enemy> m_listEnemies = new List<Enemy>();
    /// <summary>
    /// The row for the enemy being fought; it is kept after a null result so a retry reuses it, and
    /// cleared after a real result so the next enemy gets a new row.
    /// </summary>
    private AutoMazeResult m_pobjCurrentBattle;
    /// <summary>
    /// Starts true so the first Update moves from layer 0 to layer 1.
    /// </summary>
    private bool m_bNextFloor = true;
    private bool m_bNextEnemy = true;
    private bool m_bInBattle;

    /// <summary>
    /// Puts the view in its idle state, with only the start button visible.
    /// </summary>
    private void OnLoad(UISystem.LoadOperation op)
    {
        op.bInLoading = false;

        m_pobjIndicator.gameObject.SetActive(false);
        m_pobjStartAttack.gameObject.SetActive(true);
        m_pobjPause.gameObject.SetActive(false);
        m_pobjContinue.gameObject.SetActive(false);
    }

    public void Init(string stageID)
    {
        m_strStageID = stageID;
        MapDataBase.StageData pStageData = Singleton<MapDataBase>.Instance.GetStageData(stageID);
        m_strMapID = pStageData.MapID;
        // For example, map "3" at rank 0 gives the string ID "Crossing3_1".
        m_pobjName.stringID = "Crossing" + m_strMapID + "_" + (pStageData.Rank + 1);
    }

    public void StartBattle()
    {
        m_bInBattle = true;
        m_pobjIndicator.gameObject.SetActive(true);
        m_pobjStartAttack.gameObject.SetActive(false);
        m_pobjPause.gameObject.SetActive(true);
        m_pobjContinue.gameObject.SetActive(false);
        m_pobjDots.StartRoll();
    }

    public void PauseBattle()
    {
        m_pobjIndicator.gameObject.SetActive(false);
        m_pobjStartAttack.gameObject.SetActive(false);
        m_pobjPause.gameObject.SetActive(false);
        m_pobjContinue.gameObject.SetActive(true);
        m_pobjDots.StopRoll();
        // Pausing does not cancel a request in flight; its callback still updates the flags, and
        // Update acts on them only after StartBattle sets m_bInBattle again.
        m_bInBattle = false;
    }

    private void Update()
    {
        if (!m_bInBattle)
            return;

        if (m_bNextFloor)
        {
            m_n32Layer++;
            // The layer goes past TotalLayer only after the last floor's enemies are gone; for
            // example, with TotalLayer 5 the step from 5 to 6 finishes the run.
            if (m_n32Layer > m_n32TotalLayer)
            {
                OnFinish();
                return;
            }

            // Both flags stay false until the GetFloorInfo callback sets one, so Update idles
            // while the request is pending.
            m_bNextFloor = false;
            m_bNextEnemy = false;
            GetFloorInfo();
        }
        else if (m_bNextEnemy)
        {
            m_bNextEnemy = false;

            if (m_listEnemies.Count == 0)
            {
                m_bNextFloor = true;
                return;
            }

            CreateBattle();
        }
    }

    private void GetFloorInfo()
    {
        WWWForm pParameters = new WWWForm();
        pParameters.AddField("MapStageId", m_strMapID);
        pParameters.AddField("Layer", m_n32Layer);
        HttpClient.Instance.Request("maze.php?do=Info", pParameters, (ret) =>
        {
            if (!ret.Success)
            {
                PauseBattle();
                // Stepping the layer back means the first Update after resume increments it to the
                // same layer and requests it again.
                m_n32Layer--;
                m_bNextFloor = true;
                return;
            }

            // Replaces the initial large limit with the real floor count.
            m_n32TotalLayer = int.Parse(ret.Data["TotalLayer"].ToString());

            // Find enemys.
            for (int i = 0; i < ret.Data["Map"]["Items"].Count; ++i)
            {
                int n32Type = int.Parse(ret.Data["Map"]["Items"][i].ToString());
                // Types 2 and 3 are always queued; type 5 is queued only while the floor's map
                // reports IsFinish as false.
                if (n32Type == 2 || n32Type == 3 || (n32Type == 5 && ret.Data["Map"]["IsFinish"].Equals(false)))
                {
                    Enemy enemy;
                    enemy.mapID = m_strMapID;
                    enemy.layer = m_n32Layer;
                    enemy.index = i;
                    enemy.type = n32Type;
                    m_listEnemies.Add(enemy);
                }
            }

            if (m_listEnemies.Count == 0)
            {
                m_bNextFloor = true;
                return;
            }

            // If the first one is the boss, fight it last.
            if (m_listEnemies[0].type == 5)
            {
                // For example, types [5,3,2] become [3,2,5].
                m_listEnemies.Add(m_listEnemies[0]);
                m_listEnemies.RemoveAt(0);
            }

            // Hands control back to Update, which starts the first battle on its next frame.
            m_bNextEnemy = true;

        });
    }

    private void CreateBattle()
    {
        // Create result prefab.
        if (m_pobjCurrentBattle != null)
        {
            // A row left from a null result is reinitialised for the same front enemy, keeping its
            // index.
            m_pobjCurrentBattle.Init(m_n32Index, m_listEnemies[0], OnBattleResult);
        }
        else
        {
            // The index is bumped before the async load so the new row's name and label use it.
            m_n32Index++;

            ResourceSystem.Load("GUI/Maze/AutoMazeResult", (prefab) =>
            {
                if (prefab == null)
                    return;

                GameObject pobjResult = Instantiate(prefab) as GameObject;
                pobjResult.transform.parent = m_pobjBattleList.transform;
                // Zero-padded name, so index 7 becomes "0007".
                pobjResult.name = m_n32Index.ToString("0000");
                pobjResult.transform.localScale = Vector3.one;
                pobjResult.transform.localPosition = Vector3.zero;
                m_pobjBattleList.Reposition();
                // Once four or more rows exist, the panel position is reset after the reposition.
                if (m_pobjBattleList.transform.childCount >= 4)
                {
                    m_pobjPanel.ResetPosition();
                }

                m_pobjCurrentBattle = pobjResult.GetComponent<AutoMazeResult>();
                m_pobjCurrentBattle.Init(m_n32Index, m_listEnemies[0], OnBattleResult);
            });
        }
    }

    private void OnBattleResult(LitJson.JsonData result)
    {
        // Set first so Update moves on after either outcome; after a null result it takes effect
        // only once the run is resumed.
        m_bNextEnemy = true;
        // AutoMazeResult passes null on a failed request or a lost battle. The enemy stays at the
        // front and the row is kept, so continuing fights it again.
        if (result == null)
        {
            PauseBattle();
            return;
        }
        else
        {
            m_pobjCurrentBattle = null;
            // Rewards are announced only when the result reports IsClear equal to 1, and
            // Clear.Coins is then added to the player's coins below.
            if (result["Clear"]["IsClear"].Equals(1))
            {
                int nTotalCoins = 0;
                if (!result["Clear"]["Coins"].Equals(0))
                {
                    nTotalCoins += int.Parse(result["Clear"]["Coins"].ToString());
                    BonusShow.AddBonus("MazeCoinsExp_" + result["Clear"]["Coins"] + "_0");
                }
                if (!result["Clear"]["CardId"].Equals(0))
                {
                    BonusShow.AddBonus("MazeCard_" + result["Clear"]["CardId"]);
                }
                if (result["Clear"].Contains("SecondDropCard"))
                {
                    for (int m = 0; m < result["Clear"]["SecondDropCard"].Count; ++m)
                    {
                        BonusShow.AddBonus("Card_" + result["Clear"]["SecondDropCard"][m]["CardId"]);
                    }
                }

                // The message box opens only after the bonus display calls back, and its text
                // differs for map "100".
                BonusShow.Show(UISystem.Layer.Layer_MessageBox_Top, delegate(int ret2)
                 {
                     UISystem.Instance.CreateMessageBox("CommonWindows/OK_MsgBox", delegate(GameObject layer)
                     {
                         Agree_Cancel_MsgBox com = layer.GetComponent<Agree_Cancel_MsgBox>();
                         if (this.m_strMapID == "100")
                         {
                             com.Init("mystic_cleartips");
                         }
                         else
                         {
                             com.Init("mazeChallengeSuccess");
                         }
                        
                     });

                 });

                UserData.Instance.Info.Coins += nTotalCoins;


            }
            // The front enemy is removed after any non-null result, cleared or not, so it is not
            // fought again.
            m_listEnemies.RemoveAt(0);
            if (m_listEnemies.Count == 0)
            {
                m_bNextFloor = true;
                return;
            }
        }
    }

    private void Backward()
    {
        UISystem.Instance.Backward(gameObject);
    }

    /// <summary>
    /// Ends the run with every button hidden, including start, so it cannot be started again from
    /// this view.
    /// </summary>
    private void OnFinish()
    {
        m_pobjIndicator.gameObject.SetActive(false);
        m_pobjStartAttack.gameObject.SetActive(false);
        m_pobjPause.gameObject.SetActive(false);
        m_pobjContinue.gameObject.SetActive(false);
        m_pobjDots.StopRoll();
        m_bInBattle = false;
    }

    private void OnStartBattle()
    {
        StartBattle();
    }

    private void OnPauseBattle()
    {
        PauseBattle();
    }

}
