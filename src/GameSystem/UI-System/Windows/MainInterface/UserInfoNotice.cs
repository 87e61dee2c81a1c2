/*
 * Drives the player panel of the main screen. OnUpdateUserInfo copies level, gems, coins, name,
 * VIP and experience from UserData into labels, picks the head frame and picture, and adds or
 * removes marker copies and activity buttons. Each of seven activities keeps a 0/1 flag in
 * m_activityStatusList. The plain Create and Destroy methods set the flag, the underscore Create
 * methods build a button from m_pobjActivityItem in m_objActivityList only while the list is
 * expanded, and OnCommonActivity_ rebuilds or clears the buttons from the flags. In English, Start
 * greys three buttons and reroutes them to unlock message boxes.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class UserInfoNotice : MonoBehaviour
{
    #region UI以及活动状态类型

    /// <summary>
    /// 活动分组个数，如果以后增加活动要改这边
    /// </summary>
    const int activityCount = 7;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public UILabel m_pobjLvLabel;
    /// <summary>
    /// 玩家名
    /// </summary>
    public UILabel m_pobjNameLabel;

    /// <summary>
    /// 玩家钻石
    /// </summary>
    public UILabel m_pobjGemLabel;
    /// <summary>
    /// 玩家金币
    /// </summary>
    public UILabel m_pobjCoinLabel;
    /// <summary>
    /// 玩家VIP等级
    /// </summary>
    public UILabel m_pobjVipLabel;
    /// <summary>
    /// 邮箱界面选择器
    /// </summary>
    public UIButton m_pobjMenuButton;
    /// <summary>
    /// 神秘商店界面选择器
    /// </summary>
    public UIButton m_pobjShopButton;
    /// <summary>
    /// 活动界面选择器
    /// </summary>
    public UIButton m_pobjActivityButton;
    /// <summary>
    /// 玩家头像
    /// </summary>
    public GameObject m_PlayerHeader;
    /// <summary>
    /// 领取奖励的瓶子父容器
    /// </summary>
    public GameObject m_objAwardParent;
    /// <summary>
    /// 领取奖励的瓶子预制体
    /// </summary>
    public GameObject m_objAwardPrefab;
    /// <summary>
    /// 用于显示剧情副本的按钮
    /// </summary>
    public GameObject m_objPlayGround;
    /// <summary>
    /// 玩家贴图
    /// </summary>
    public UITexture m_objHeaderPic;
    /// <summary>
    /// 玩家头像背景Sprite
    /// </summary>
    public UISprite m_objHeadBgSprite;
    /// <summary>
    /// 玩家新提示标签
    /// </summary>
    public GameObject m_LabelNew;
    /// <summary>
    /// 玩家其他提示标签
    /// </summary>
    public GameObject m_LabelSigh;
    /// <summary>
    /// 玩家免费提示标签
    /// </summary>
    public GameObject m_LabelFree;
    /// <summary>
    /// 控制其他活动的Grid
    /// </summary>
    public UIGrid m_objActivityList;
    /// <summary>
    /// 其他活动的按钮
    /// </summary>
    public GameObject m_pObjCommon;
    /// <summary>
    /// 其他活动的预设
    /// </summary>
    public GameObject m_pobjActivityItem;
    /// <summary>
    /// 玩家新邮件提示
    /// </summary>
    private GameObject m_objLabelNew;
    /// <summary>
    /// 玩家其他提示
    /// </summary>
    private GameObject m_objLabelSigh;
    /// <summary>
    /// 玩家免费提示
    /// </summary>
    private GameObject m_objLabelFree;
    /// <summary>
    /// 玩家福利商城提示
    /// </summary>
    private GameObject m_objLabelWelfare;
    /// <summary>
    /// Boss战活动标签
    /// </summary>
    private GameObject m_objBossNotice;
    /// <summary>
    /// 无双活动标签
    /// </summary>
    private GameObject m_objThieveNotice;
    /// <summary>
    /// 小三爷活动标签
    /// </summary>
    private GameObject m_objChopshopNotice;
    /// <summary>
    /// 神秘商店活动标签
    /// </summary>
    private GameObject m_objMisteryNotice;
    /// <summary>
    /// 破阵前行活动标签
    /// </summary>
    private GameObject m_objRenLoad;
    /// <summary>
    /// 同学申请好友活动标签
    /// </summary>
    private GameObject m_objApplyFriend;
    /// <summary>
    /// 金币找茬
    /// </summary>
    private GameObject m_objCoinNotice;

    /// <summary>
    /// 其他活动显示按钮
    /// </summary>
    public UIButton m_btnCommon;
    /// <summary>
    /// 玩家奖励提示
    /// </summary>
    private GameObject m_objAward;
    /// <summary>
    /// Grid of main buttons. It is laid out again after the story button is shown or hidden, and on
    /// OnRefresh.
    /// </summary>
    public UIGrid m_Gride;
    /// <summary>
    /// 出力按钮
    /// </summary>
    public GameObject m_btnStrength;
    /// <summary>
    /// 竞技按钮
    /// </summary>
    public GameObject m_btnAtheletics;
    /// <summary>
    /// 金库按钮
    /// </summary>
    public GameObject m_btnScroll;
    /// <summary>
    /// 玩家经验
    /// </summary>
    public UISprite m_usExpIcon;
    /// <summary>
    /// 社交按钮
    /// </summary>
    public GameObject m_btnSocial;
    /// <summary>
    /// 其他活动按钮
    /// </summary>
    public UISprite m_btnCommonBk;
    /// <summary>
    /// 其他活动按钮精灵
    /// </summary>
    public GameObject m_objCommonBtn;
    /// <summary>
    /// 埋伏带来的黑边图片
    /// </summary>
    private GameObject m_objStrengthTarget;
    /// <summary>
    /// 竞技带来的黑边图片
    /// </summary>
    private GameObject m_objArenaTarget;
    /// <summary>
    /// 金库带来的黑边图片
    /// </summary>
    private GameObject m_objMuseTarget;
    /// <summary>
    /// 埋伏方法名
    /// </summary>
    private string m_strStrengthFunction;
    /// <summary>
    /// 竞技方法名
    /// </summary>
    private string m_strArenaFunction;
    /// <summary>
    /// 金库方法名
    /// </summary>
    private string m_strMuseFunction;
    #endregion

    #region 活动状态
    /// <summary>
    /// 活动状态列表
    /// </summary>
    private int[] m_activityStatusList = new int[activityCount];

    /// <summary>
    /// 类型枚举
    /// </summary>
    private enum ActivityType
    {
        /// <summary>
        /// These values index m_activityStatusList, so the members must stay within activityCount.
        /// </summary>
        Boss,
        Thieve,
        Chopshop,
        Mistery,
        Renload,
        ApplyFriend,
        Coin,
    };


    /// <summary>
    /// 判断是否需要显示其他活动按钮
    /// </summary>
    private bool beActiveActivity;
    /// <summary>
    /// 判断是否需要展开其他活动列表
    /// </summary>
    private bool beShowActivity;
    #endregion


    // Use this for initialization
    private void Start()
    {
        // Every activity starts as not pending.
        for (int i = 0; i < activityCount; i++)
        {
            m_activityStatusList[i] = 0;
        }

        // Only the English client locks these three buttons. They are greyed but stay clickable,
        // and their UIButtonMessage now sends OnUnLock7, OnUnLock11 or OnUnLock21 to this object.
        // The old target and function are kept in the matching fields.
        if (GameClient.Instance.m_strLanguage == "en")
        {
            Common.disabledBtn(m_btnStrength);
            Common.disabledBtn(m_btnAtheletics);
            Common.disabledBtn(m_btnScroll);

            Common.setLevelfunctionName(m_btnStrength, "OnUnLock7", gameObject, ref m_objStrengthTarget,
                ref m_strStrengthFunction);

            Common.setLevelfunctionName(m_btnAtheletics, "OnUnLock11", gameObject, ref m_objArenaTarget,
                ref m_strArenaFunction);

            Common.setLevelfunctionName(m_btnScroll, "OnUnLock21", gameObject, ref m_objMuseTarget, ref m_strMuseFunction);
        }
    }

    #region 点击事件
    private void OnGetUserInfo(Response ret)
    {
        // This response callback does not read the response body. Success only triggers a refresh
        // from UserData, and failure just logs.
        if (!ret.Success)
        {
            DebugLog.Log("Get User Info failure");
            return;
        }

        OnUpdateUserInfo();
    }

    /// <summary>
    /// 通过服务器请求当前步骤，进行判断是否允许显示剧情副本按钮
    /// </summary>
    private void OnGetPlayGround(Response2 res)
    {
        // A failed request leaves the button's visibility unchanged.
        if (!res.Success)
        {
            return;
        }

        // stat "0" hides the button. Any other value shows it only at level 10 or above; below
        // that, the button keeps whatever state it had.
        if (res.Data["stat"].ToString() == "0")
        {
            m_objPlayGround.SetActive(false);
        }
        else
        {
            if (UserData.Instance.Info.Level >= 10)
            {
                m_objPlayGround.SetActive(true);
            }
        }
        // The grid is laid out again so the button's slot opens or closes.
        m_Gride.Reposition();
    }

    private void OnShowCommon(bool beShow)
    {
        // Shows the other-activities button and marks it active. Whether the list expands is left
        // to the coroutine.
        m_objCommonBtn.gameObject.SetActive(true);
        beActiveActivity = true;

        StartCoroutine(HideComActivityByLowLevel());
    }

    /// <summary>
    /// 当等级小于开启等级 1时，隐藏右边金币活动按钮
    /// </summary>
    private IEnumerator HideComActivityByLowLevel()
    {
        // If Info is not set yet, it waits 0.2 seconds once and then reads Level.
        if (UserData.Instance.Info == null)
        {
            yield return new WaitForSeconds(0.2f);
        }

        // At level 2 and above the list opens and is filled from the flags. At level 1 the button
        // shows, but the list stays closed.
        if (UserData.Instance.Info.Level > 1)
        {
            beShowActivity = true;
            OnCommonActivity_();
        }
    }

    private void RefreshCommonActive()
    {
        // Runs after a button is removed. It hides the other-activities button and list, and
        // clears the active flag, only once all seven button objects are gone.
        if (m_objBossNotice == null && m_objChopshopNotice == null && m_objMisteryNotice == null
                && m_objThieveNotice == null && m_objRenLoad == null && m_objApplyFriend == null && m_objCoinNotice ==null)
        {
            m_objCommonBtn.gameObject.SetActive(false);
            beActiveActivity = false;
            m_pObjCommon.gameObject.SetActive(false);
        }
    }

    private void OnCommonShowOver()
    {

    }

    private void OnGetThieves(Response ret)
    {
        // Reads the thieves data from UserData, not from the response, and only the first entry
        // decides.
        ThievesInfo comInfo = UserData.Instance.Thieves;
        if (comInfo != null && comInfo.Count > 0)
        {
            if (comInfo.Get(0) != null)
            {
                // A live entry with positive FleeTime asks for the notice unless its button
                // already exists.
                if (comInfo.Get(0).isDead == false && comInfo.Get(0).FleeTime > 0 && m_objThieveNotice == null)
                {
                    GameClient.Instance.NextTick(CreateThievesNotice);
                }
            }

            if (comInfo.Get(0) != null)
            {
                // A dead entry or a negative FleeTime removes the notice. A live entry with
                // FleeTime exactly 0 changes nothing.
                if (comInfo.Get(0).isDead == true || comInfo.Get(0).FleeTime < 0)
                {
                    GameClient.Instance.NextTick(DestroyThievesNotice);
                }
            }
        }
        else if (m_objThieveNotice != null || m_activityStatusList[(int)ActivityType.Thieve] == 1)
        {
            GameClient.Instance.NextTick(DestroyThievesNotice);
        }
    }

    /// <summary>
    /// 创建无双活动标签
    /// </summary>
    private void CreateThievesNotice()
    {
        // The flag is set even while the list is collapsed. OnCommonActivity_ builds the button
        // later, when the list opens.
        m_activityStatusList[(int)ActivityType.Thieve] = 1;
        // The first pending activity reveals the other-activities button.
        if (beActiveActivity == false)
        {
            OnShowCommon(true);
        }

        if (beShowActivity == false)
        {
            return;
        }

        CreateThievesNotice_();
    }

    private void CreateCoinNotice()
    {
        // Coin activity, using the same flag-then-build steps as the thieves notice.
        m_activityStatusList[(int)ActivityType.Coin] = 1;
        if (beActiveActivity == false)
        {
            OnShowCommon(true);
        }

        if (beShowActivity == false)
        {
            return;
        }

        CreateCoinNotice_();
    }

    private void CreateCoinNotice_()
    {
        // This guard keeps a single coin button when both OnCommonActivity_ and a create call
        // reach here.
        if (m_objCoinNotice != null)
        {
            return;
        }

        // Copies the shared activity template into the activity grid. The zero position is only a
        // start, because Reposition places the child.
        m_objCoinNotice = Instantiate(m_pobjActivityItem) as GameObject;
        m_objCoinNotice.name = "coin_button";
        m_objCoinNotice.transform.parent = m_objActivityList.transform;
        m_objCoinNotice.transform.localPosition = new Vector3(0, 0, 0);
        m_objCoinNotice.transform.localScale = Vector3.one;

        // Only the first UISprite found, starting with the root, gets the activity icon. The
        // template must also carry a UIButtonMessage on its root for the lines below.
        UISprite _UISprite = m_objCoinNotice.gameObject.GetComponentInChildren<UISprite>();
        if (_UISprite != null)
        {
            _UISprite.spriteName = "activity_find";
        }

        m_objCoinNotice.GetComponent<UIButtonMessage>().target = gameObject;
        m_objCoinNotice.GetComponent<UIButtonMessage>().functionName = "OnClickCoinBtn";

        // Lays the grid out again so the new button takes its slot.
        m_objActivityList.Reposition();
    }

    private void DestroyCoinNotice()
    {
        // The flag is cleared even when no button exists, so a collapsed list will not rebuild
        // this button later.
        m_activityStatusList[(int)ActivityType.Coin] = 0;
        if (m_objCoinNotice != null)
        {
            Destroy(m_objCoinNotice);
            // The field is nulled at once because Destroy is deferred, and RefreshCommonActive
            // tests these fields for null right after.
            m_objCoinNotice = null;
            m_objActivityList.Reposition();

            RefreshCommonActive();
        }
    }

    private void CreateThievesNotice_()
    {
        if (m_objThieveNotice != null)
        {
            return;
        }

        m_objThieveNotice = Instantiate(m_pobjActivityItem) as GameObject;
        m_objThieveNotice.name = "thief_button";
        m_objThieveNotice.transform.parent = m_objActivityList.transform;
        m_objThieveNotice.transform.localPosition = new Vector3(0, 0, 0);
        m_objThieveNotice.transform.localScale = Vector3.one;

        UISprite _UISprite = m_objThieveNotice.gameObject.GetComponentInChildren<UISprite>();
        if (_UISprite != null)
        {
            _UISprite.spriteName = "thieve";
        }

        m_objThieveNotice.transform.GetComponent<UIButtonMessage>().target = gameObject;
        m_objThieveNotice.transform.GetComponent<UIButtonMessage>().functionName = "OnClickThieveWar";
        m_objActivityList.Reposition();
    }
    /// <summary>
    /// 销毁无双活动标签
    /// </summary>
    private void DestroyThievesNotice()
    {
        // Clears the pending flag first, so the thieves button is not rebuilt when the list next
        // opens.
        m_activityStatusList[(int)ActivityType.Thieve] = 0;
        if (m_objThieveNotice != null)
        {
            Destroy(m_objThieveNotice);
            m_objThieveNotice = null;
            m_objActivityList.Reposition();

            RefreshCommonActive();
        }
    }

    /// <summary>
    /// 创建Boss战活动标签
    /// </summary>
    private void CreateBossLabel()
    {
        // Reached through NextTick from OnUpdateUserInfo. It sets the boss flag before the
        // expanded check.
        m_activityStatusList[(int)ActivityType.Boss] = 1;
        if (beActiveActivity == false)
        {
            OnShowCommon(true);
        }

        if (beShowActivity == false)
        {
            return;
        }

        CreateBossLabel_();
    }

    private void CreateBossLabel_()
    {
        if (m_objBossNotice != null)
        {
            return;
        }

        m_objBossNotice = Instantiate(m_pobjActivityItem) as GameObject;
        m_objBossNotice.name = "boss_button";
        m_objBossNotice.transform.parent = m_objActivityList.transform;
        m_objBossNotice.transform.localPosition = new Vector3(0, 0, 0);
        m_objBossNotice.transform.localScale = Vector3.one;

        UISprite _UISprite = m_objBossNotice.gameObject.GetComponentInChildren<UISprite>();
        if (_UISprite != null)
        {
            _UISprite.spriteName = "boss";
        }

        m_objBossNotice.transform.GetComponent<UIButtonMessage>().target = gameObject;
        m_objBossNotice.transform.GetComponent<UIButtonMessage>().functionName = "OnClickBossWar";
        m_objActivityList.Reposition();
    }

    private void CreateApplyFriendNotice()
    {
        // Uses the same steps for the friend-application button. Its underscore creator sets
        // sprite round_yaoqing and the OnClickApplyFriend target.
        m_activityStatusList[(int)ActivityType.ApplyFriend] = 1;
        if (beActiveActivity == false)
        {
            OnShowCommon(true);
        }

        if (beShowActivity == false)
        {
            return;
        }

        CreateApplyFriendNotice_();
    }

    private void CreateApplyFriendNotice_()
    {
        if (m_objApplyFriend != null)
        {
            return;
        }

        m_objApplyFriend = Instantiate(m_pobjActivityItem) as GameObject;
        m_objApplyFriend.name = "apply_button";
        m_objApplyFriend.transform.parent = m_objActivityList.transform;
        m_objApplyFriend.transform.localPosition = new Vector3(0, 0, 0);
        m_objApplyFriend.transform.localScale = Vector3.one;

        UISprite _UISprite = m_objApplyFriend.gameObject.GetComponentInChildren<UISprite>();
        if (_UISprite != null)
        {
            _UISprite.spriteName = "round_yaoqing";
        }
        m_objApplyFriend.transform.GetComponent<UIButtonMessage>().target = gameObject;
        m_objApplyFriend.transform.GetComponent<UIButtonMessage>().functionName = "OnClickApplyFriend";
        m_objActivityList.Reposition();
    }


    /// <summary>
    /// 销毁Boss战活动标签
    /// </summary>
    private void DestroyBossLabel()
    {
        // RefreshCommonActive runs only if a boss button was really removed.
        m_activityStatusList[(int)ActivityType.Boss] = 0;
        if (m_objBossNotice != null)
        {
            Destroy(m_objBossNotice);
            m_objBossNotice = null;
            m_objActivityList.Reposition();

            RefreshCommonActive();
        }
    }

    /// <summary>
    /// 创建小三爷活动标签
    /// </summary>
    private void CreateChopshopNotice()
    {
        // Called directly from OnUpdateUserInfo, so it runs on every update while the maze status
        // is true. The underscore guard keeps a single button.
        m_activityStatusList[(int)ActivityType.Chopshop] = 1;
        if (beActiveActivity == false)
        {
            OnShowCommon(true);
        }

        if (beShowActivity == false)
        {
            return;
        }

        CreateChopshopNotice_();
    }

    private void CreateChopshopNotice_()
    {
        if (m_objChopshopNotice != null)
        {
            return;
        }

        m_objChopshopNotice = Instantiate(m_pobjActivityItem) as GameObject;
        m_objChopshopNotice.name = "chopshop_button";
        m_objChopshopNotice.transform.parent = m_objActivityList.transform;
        m_objChopshopNotice.transform.localPosition = new Vector3(0, 0, 0);
        m_objChopshopNotice.transform.localScale = Vector3.one;

        UISprite _UISprite = m_objChopshopNotice.gameObject.GetComponentInChildren<UISprite>();
        if (_UISprite != null)
        {
            _UISprite.spriteName = "miao_shop";
        }

        m_objChopshopNotice.transform.GetComponent<UIButtonMessage>().target = gameObject;
        m_objChopshopNotice.transform.GetComponent<UIButtonMessage>().functionName = "OnClickChopShopBtn";

        m_objActivityList.Reposition();
    }

    /// <summary>
    /// 销毁小三爷活动标签
    /// </summary>
    private void DestroyChopshopNotice()
    {
        // Also called directly on every update while the maze status is false. With no button, it
        // just rewrites 0 into the flag.
        m_activityStatusList[(int)ActivityType.Chopshop] = 0;
        if (m_objChopshopNotice != null)
        {
            Destroy(m_objChopshopNotice);
            m_objChopshopNotice = null;
            m_objActivityList.Reposition();

            RefreshCommonActive();
        }
    }

    /// <summary>
    /// 创建神秘商店活动标签
    /// </summary>
    private void CreateMisteryNotice()
    {
        // The mystery flag survives collapsing the list, so the button returns when the list
        // reopens.
        m_activityStatusList[(int)ActivityType.Mistery] = 1;
        if (beActiveActivity == false)
        {
            OnShowCommon(true);
        }

        if (beShowActivity == false)
        {
            return;
        }

        CreateMisteryNotice_();
    }

    private void CreateMisteryNotice_()
    {
        if (m_objMisteryNotice != null)
        {
            return;
        }

        m_objMisteryNotice = Instantiate(m_pobjActivityItem) as GameObject;
        m_objMisteryNotice.name = "mistery_button";
        m_objMisteryNotice.transform.parent = m_objActivityList.transform;
        m_objMisteryNotice.transform.localPosition = new Vector3(0, 0, 0);
        m_objMisteryNotice.transform.localScale = Vector3.one;

        UISprite _UISprite = m_objMisteryNotice.gameObject.GetComponentInChildren<UISprite>();
        if (_UISprite != null)
        {
            _UISprite.spriteName = "mistery";
        }

        m_objMisteryNotice.transform.GetComponent<UIButtonMessage>().target = gameObject;
        m_objMisteryNotice.transform.GetComponent<UIButtonMessage>().functionName = "OnClickMysticMaze";
        m_objActivityList.Reposition();
    }

    /// <summary>
    /// 销毁神秘商店活动标签
    /// </summary>
    private void DestroyMisteryNotice()
    {
        m_activityStatusList[(int)ActivityType.Mistery] = 0;
        if (m_objMisteryNotice != null)
        {
            Destroy(m_objMisteryNotice);
            m_objMisteryNotice = null;
            m_objActivityList.Reposition();

            RefreshCommonActive();
        }
    }

    /// <summary>
    /// 创建破阵前行活动标签
    /// </summary>
    private void CreateRenLoadNotice()
    {
        m_activityStatusList[(int)ActivityType.Renload] = 1;
        if (beActiveActivity == false)
        {
            OnShowCommon(true);
        }

        if (beShowActivity == false)
        {
            return;
        }

        CreateRenLoadNotice_();
    }

    private void CreateRenLoadNotice_()
    {
        if (m_objRenLoad != null)
        {
            return;
        }

        m_objRenLoad = Instantiate(m_pobjActivityItem) as GameObject;
        m_objRenLoad.name = "load_button";
        m_objRenLoad.transform.parent = m_objActivityList.transform;
        m_objRenLoad.transform.localPosition = new Vector3(0, 0, 0);
        m_objRenLoad.transform.localScale = Vector3.one;

        UISprite _UISprite = m_objRenLoad.gameObject.GetComponentInChildren<UISprite>();
        if (_UISprite != null)
        {
            _UISprite.spriteName = "ren_load";
        }

        m_objRenLoad.transform.GetComponent<UIButtonMessage>().target = gameObject;
        m_objRenLoad.transform.GetComponent<UIButtonMessage>().functionName = "OnClickJourney";
        m_objActivityList.Reposition();
    }

    /// <summary>
    /// 销毁破阵前行活动标签
    /// </summary>
    private void DestroyRenLoadNotice()
    {
        // RefreshCommonActive runs only if a button was removed, so clearing the flag while the
        // list is collapsed never hides the other-activities button.
        m_activityStatusList[(int)ActivityType.Renload] = 0;
        if (m_objRenLoad != null)
        {
            Destroy(m_objRenLoad);
            m_objRenLoad = null;
            m_objActivityList.Reposition();

            RefreshCommonActive();
        }
    }

    /// <summary>
    /// 重排Grid
    /// </summary>
    private void RefreshGrid()
    {
        m_Gride.Reposition();
    }

    /// <summary>
    /// 重排资源列表的Grid
    /// </summary>
    private void RefreshActivityGrid()
    {
        m_objActivityList.Reposition();
    }

    /// <summary>
    /// 创建福利提示标签
    /// </summary>
    private void CreateWelfareLabel()
    {
        // The field guard keeps at most one welfare marker, a copy of m_LabelSigh placed on the
        // activity button.
        if (m_objLabelWelfare != null)
        {
            return;
        }

        m_objLabelWelfare = (GameObject)Instantiate(m_LabelSigh);
        m_objLabelWelfare.transform.parent = m_pobjActivityButton.transform;
        // Offsets are local to the parent button. The mail and free markers use x -63, and this
        // one uses -78.
        m_objLabelWelfare.transform.localPosition = new Vector3(-78.0f, 13.0f, -3.0f);
        m_objLabelWelfare.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 销毁福利提示标签
    /// </summary>
    private void DestroyWelfareLabel()
    {
        if (m_objLabelWelfare != null)
        {
            // The field stays set, but Unity's null check treats it as null once the destroy takes
            // effect at the end of the frame. After that, the create guard passes again.
            Destroy(m_objLabelWelfare);
        }
    }

    /// <summary>
    /// 创建邮箱提示标签
    /// </summary>
    private void CreateNewMailLabel()
    {
        if (m_objLabelSigh != null)
        {
            return;
        }

        // Copies the same m_LabelSigh template as the welfare marker, this time onto the mail
        // button.
        m_objLabelSigh = (GameObject)Instantiate(m_LabelSigh);
        m_objLabelSigh.transform.parent = m_pobjMenuButton.transform;
        m_objLabelSigh.transform.localPosition = new Vector3(-63.0f, 13.0f, -3.0f);
        m_objLabelSigh.transform.localScale = Vector3.one;
    }

    private void OnRefresh()
    {
        // Matches the OnRefresh message that UISystem.Backward sends to the new top layer. Here it
        // only lays out the main grid again.
        RefreshGrid();
    }

    /// <summary>
    /// 销毁邮箱提示标签
    /// </summary>
    private void DestroyNewMailLabel()
    {
        if (m_objLabelSigh != null)
        {
            Destroy(m_objLabelSigh);
        }
    }

    /// <summary>
    /// 创建新好友提示
    /// </summary>
    private void CreateNewFriendLabel()
    {
        if (m_objLabelNew != null)
        {
            return;
        }

        // A copy of m_LabelNew placed on the social button.
        m_objLabelNew = (GameObject)Instantiate(m_LabelNew);
        m_objLabelNew.transform.parent = m_btnSocial.transform;
        m_objLabelNew.transform.localPosition = new Vector3(-86.0f, 0.0f, 0.0f);
        m_objLabelNew.transform.localScale = Vector3.one;

    }

    /// <summary>
    /// 销毁新好友提示
    /// </summary>
    private void DestroyNewFriendLabel()
    {
        if (m_objLabelNew != null)
        {
            Destroy(m_objLabelNew);
        }
    }

    /// <summary>
    /// 创建玩家奖励提示符
    /// </summary>
    private void CreateAward()
    {
        if (m_objAward != null)
        {
            return;
        }

        m_objAward = Instantiate(m_objAwardPrefab) as GameObject;
        m_objAward.transform.parent = m_objAwardParent.transform;
        m_objAward.transform.localPosition = new Vector3(0, 0, -1);
        // The award prefab must have a UISprite on its root. MakePixelPerfect sizes it to its
        // sprite.
        m_objAward.GetComponent<UISprite>().MakePixelPerfect();
    }

    /// <summary>
    /// 销毁玩家奖励提示符
    /// </summary>
    private void DestroyAward()
    {
        if (m_objAward != null)
        {
            Destroy(m_objAward);
        }
    }

    /// <summary>
    /// 创建免费NEW提示
    /// </summary>
    private void CreateFreeCardLabel()
    {
        if (m_objLabelFree != null)
        {
            return;
        }

        // A copy of m_LabelFree placed on the shop button, at the same offset as the mail marker.
        m_objLabelFree = (GameObject)Instantiate(m_LabelFree);
        m_objLabelFree.transform.parent = m_pobjShopButton.transform;
        m_objLabelFree.transform.localPosition = new Vector3(-63.0f, 13.0f, -3.0f);
        m_objLabelFree.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 销毁免费附属NEW提示
    /// </summary>
    private void DestroyFreeCardLabel()
    {
        if (m_objLabelFree != null)
        {
            Destroy(m_objLabelFree);
        }
    }

    /// <summary>
    /// 点击其他活动按钮
    /// </summary>
    private void OnCommonActivity()
    {
        // Each click flips the expanded state, and OnCommonActivity_ then builds or removes
        // buttons to match.
        beShowActivity = !beShowActivity;
        OnCommonActivity_();
    }
    /// <summary>
    /// 点击其他活动按钮
    /// </summary>
    private void OnCommonActivity_()
    {
        m_pObjCommon.gameObject.SetActive(beShowActivity);
        if (beShowActivity)
        {
            // Opening builds a button for every flag equal to 1. The underscore creators skip
            // buttons that already exist.
            if (m_activityStatusList[(int)ActivityType.Boss] == 1)
            {
                CreateBossLabel_();
            }

            if (m_activityStatusList[(int)ActivityType.Chopshop] == 1)
            {
                CreateChopshopNotice_();
            }

            if (m_activityStatusList[(int)ActivityType.Mistery] == 1)
            {
                CreateMisteryNotice_();
            }
            if (m_activityStatusList[(int)ActivityType.Renload] == 1)
            {
                CreateRenLoadNotice_();
            }
            if (m_activityStatusList[(int)ActivityType.Thieve] == 1)
            {
                CreateThievesNotice_();
            }
            if (m_activityStatusList[(int)ActivityType.ApplyFriend] == 1)
            {
                CreateApplyFriendNotice_();
            }

            if (m_activityStatusList[(int)ActivityType.Coin] == 1)
            {
                CreateCoinNotice_();
            }
        }
        else
        {
            // Closing destroys the buttons directly instead of calling the Destroy methods, so the
            // flags survive and reopening brings the same buttons back.
            if (m_objApplyFriend != null)
            {
                Destroy(m_objApplyFriend);
                m_objApplyFriend = null;
            }


            if (m_objThieveNotice != null)
            {
                Destroy(m_objThieveNotice);
                m_objThieveNotice = null;
            }

            if (m_objBossNotice != null)
            {
                Destroy(m_objBossNotice);
                m_objBossNotice = null;
            }

            if (m_objChopshopNotice != null)
            {
                Destroy(m_objChopshopNotice);
                m_objChopshopNotice = null;
            }

            if (m_objMisteryNotice != null)
            {
                Destroy(m_objMisteryNotice);
                m_objMisteryNotice = null;
            }
            if (m_objRenLoad != null)
            {
                Destroy(m_objRenLoad);
                m_objRenLoad = null;
            }

            if (m_objCoinNotice != null)
            {
                Destroy(m_objCoinNotice);
                m_objCoinNotice = null;
            }
        }
    }

    /// <summary>
    /// 更新用户信息
    /// </summary>
    private void OnUpdateUserInfo()
    {
        // Nothing is updated until UserData holds user info.
        if (UserData.Instance.Info == null)
        {
            return;
        }



        m_pobjLvLabel.text = "Lv:" + UserData.Instance.Info.Level;
        m_pobjGemLabel.text = UserData.Instance.Info.Cash.ToString();
        m_pobjCoinLabel.text = UserData.Instance.Info.Coins.ToString();
        m_pobjNameLabel.text = UserData.Instance.Info.NickName;
        m_pobjVipLabel.text = UserData.Instance.Info.VipLevel;
        // The experience icon must carry a ControlExp, whose SetFill reads the same UserData info.
        m_usExpIcon.GetComponent<ControlExp>().SetFill();


        // The VIP checks below run in order, and each later match overwrites the sprite, so VIP 8
        // ends on headbg2. VIP 3 or lower leaves the prefab's frame, and VipLevel must be integer
        // text.
        UISprite sprite = m_objHeadBgSprite.GetComponent<UISprite>();
        //VIP4-6为第一种
        if (int.Parse(UserData.Instance.Info.VipLevel) > 3)
        {
            sprite.spriteName = "headbg1";
        }
        //VIP7-9为第二种
        if (int.Parse(UserData.Instance.Info.VipLevel) > 6)
        {
            sprite.spriteName = "headbg2";
        }
        //vip满级为第三种
        if (int.Parse(UserData.Instance.Info.VipLevel) == 10)
        {
            sprite.spriteName = "headbg3";
        }

        // An empty avatar or "0" falls back to the sex-based head. The texture is set whenever
        // ResourceSystem.Load runs the callback.
        ResourceSystem.Load(Common.GetCardHeadPath(UserData.Instance.Info.Avatar,UserData.Instance.Info.Sex.ToString()), asset =>
       {
           m_objHeaderPic.mainTexture = asset as Texture;
       });

        #region 显示Icon
        //设置应征提示
        if (UserData.Instance.Info.FriendApplyNum > 0)
        {
            // Marker creation and removal are handed to GameClient.Instance.NextTick instead of
            // being done here. The Create methods check their field again, so two requests still
            // give one marker.
            if (m_objLabelNew == null)
            {
                GameClient.Instance.NextTick(CreateNewFriendLabel);
            }
        }
        else if (m_objLabelNew != null)
        {
            GameClient.Instance.NextTick(DestroyNewFriendLabel);
        }

        //设置邮件提示
        if (UserData.Instance.Info.NewEmail > 0)
        {
            if (m_objLabelSigh == null)
            {
                GameClient.Instance.NextTick(CreateNewMailLabel);
            }
        }
        else if (m_objLabelSigh != null)
        {
            GameClient.Instance.NextTick(DestroyNewMailLabel);
        }

        //设置Boss战开启
        if (UserData.Instance.Info.Boss)
        {
            //增加屏蔽开关==========
            if (FunctionCtlSystem.m_objLanguageTable != null)
            {
                // The boss switch counts only if the FunctionCtl table loaded and has a "boss"
                // key; any value other than "0" turns it on. Without the table, the boss notice is
                // never requested.
                if (FunctionCtlSystem.m_objLanguageTable.Contains("boss"))
                {
                    int iBoss = FunctionCtlSystem.m_objLanguageTable["boss"].ToString() == "0" ? 0 : 1;
                    if (iBoss != 0)
                    {
                        if (m_objBossNotice == null)
                        {
                            GameClient.Instance.NextTick(CreateBossLabel);
                            // OnAutoBoss goes to every open window each time the notice is
                            // requested while no boss button object exists.
                            UISystem.Instance.BroadcastMessage("OnAutoBoss");
                        }
                    }
                }
                else
                {
                    Debug.LogError("Can't find key: boss in FunctionCtlSystem");
                }
            }
        }
        else if (m_objBossNotice != null || m_activityStatusList[(int)ActivityType.Boss] == 1)
        {
            // Removal runs if a boss button exists or the flag is still set, which also covers a
            // collapsed list.
            GameClient.Instance.NextTick(DestroyBossLabel);
        }

        //设置临时奖励标签
        if (UserData.Instance.Info.SalaryCount > 0 && m_objAward == null)
        {
            if (m_objAward == null)
            {
                // The award marker follows SalaryCount: it shows while the count is above 0 and is
                // removed at exactly 0.
                GameClient.Instance.NextTick(CreateAward);
            }
        }
        else if (UserData.Instance.Info.SalaryCount == 0 && m_objAward != null)
        {
            if (m_objAward != null)
            {
                GameClient.Instance.NextTick(DestroyAward);
            }
        }

        //设置小三爷
        if (FunctionCtlSystem.m_objLanguageTable != null)
        {
            if (FunctionCtlSystem.m_objLanguageTable.Contains("chopshop"))
            {
                // Unlike the boss switch, this value is parsed as an integer, so it must be
                // numeric text. 0 means off.
                int iChop = int.Parse(FunctionCtlSystem.m_objLanguageTable["chopshop"].ToString()) == 0 ? 0 : 1;
                if (iChop != 0)
                {
                    // Needs both DevoteActStatus and its "maze" key. The maze boolean then adds or
                    // removes the button directly, without NextTick.
                    if (UserData.Instance.Info.m_pobjData.Contains("DevoteActStatus"))
                    {
                        if (UserData.Instance.Info.m_pobjData["DevoteActStatus"].Contains("maze"))
                        {
                            if ((bool)UserData.Instance.Info.DevoteActStatus["maze"])
                            {
                                CreateChopshopNotice();
                            }
                            else
                            {
                                DestroyChopshopNotice();
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("Can't find key: chopshop in FunctionCtlSystem");
            }
        }

        #region 设置神秘商店
        //增加屏蔽开关==========
        if (FunctionCtlSystem.m_objLanguageTable != null && FunctionCtlSystem.m_objLanguageTable.Contains("arcane tower"))
        {
            // The mystery button needs a non-zero "arcane tower" switch, an openMysticalMaze entry
            // and language chs or cht. "1" creates it and any other value removes it, while other
            // languages leave it unchanged.
            int iMistery = int.Parse(FunctionCtlSystem.m_objLanguageTable["arcane tower"].ToString()) == 0 ? 0 : 1;
            if (iMistery != 0)
            {
                if (UserData.Instance.Info.m_pobjData.Contains("openMysticalMaze"))
                {
                    if (Singleton<LanguageSystem>.Instance.CurrentLanguage == "chs" || Singleton<LanguageSystem>.Instance.CurrentLanguage == "cht")
                    {
                        if (UserData.Instance.Info.m_pobjData["openMysticalMaze"].ToString() == "1")
                        {
                            CreateMisteryNotice();
                        }
                        else
                        {
                            DestroyMisteryNotice();
                        }
                    }
                }

            }
        }


        #endregion

        #region 设置破阵前行
        if (UserData.Instance.Info.m_pobjData.Contains("JourneyActStatus"))
        {
            if (Singleton<LanguageSystem>.Instance.CurrentLanguage == "chs" || Singleton<LanguageSystem>.Instance.CurrentLanguage == "cht")
            {
                // isOpen must be a JSON boolean for the cast. Only chs and cht clients show or
                // remove this button.
                if ((bool)UserData.Instance.Info.m_pobjData["JourneyActStatus"]["isOpen"])
                {
                    CreateRenLoadNotice();
                }
                else
                {
                    DestroyRenLoadNotice();
                }
            }

        }

        #endregion
        #region 设置金币找茬
        if (UserData.Instance.Info.m_pobjData.Contains("actStatus"))
        {
            if (Singleton<LanguageSystem>.Instance.CurrentLanguage == "chs" || Singleton<LanguageSystem>.Instance.CurrentLanguage == "cht")
            {
                if (UserData.Instance.Info.m_pobjData["actStatus"].Contains("activityCoins"))
                {
                    // activityCoins true adds the coin button and false removes it. A missing key
                    // leaves it unchanged.
                    if ((bool)UserData.Instance.Info.m_pobjData["actStatus"]["activityCoins"])
                    {
                        CreateCoinNotice();
                    }
                    else
                    {
                        DestroyCoinNotice();
                    }
                }
            }
        }

        #endregion

        #endregion
    }
    #endregion

    #region 等级未解锁

    /// <summary>
    /// 解锁埋伏按钮
    /// </summary>
    private void OnUnLock7()
    {
        // Opens the shared Alpha_MsgBox. Init must run before setFormatInfo because the formatted
        // text uses the ID that Init stored.
        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", (
        GameObject layer) =>
         {
             var boxScript = layer.GetComponent<Alpha_MsgBox>();
             string[] formatInfo = new string[1];
             // The level shown differs by language: "4" for English and "7" otherwise, filled into
             // the unlockButtonLevel string.
             if (GameClient.Instance.m_strLanguage == "en")
             {
                 formatInfo[0] = "4";
             }
             else
             {
                 formatInfo[0] = "7";
             }

             boxScript.Init("unlockButtonLevel", "dialog_sclose");
             boxScript.setFormatInfo(formatInfo);
         });
    }

    /// <summary>
    /// 解锁竞技按钮
    /// </summary>
    private void OnUnLock11()
    {
        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", (
        GameObject layer) =>
         {
             Alpha_MsgBox boxScript = layer.GetComponent<Alpha_MsgBox>();
             string[] formatInfo = new string[1];
             // The same box as OnUnLock7, with level 11 for every language.
             formatInfo[0] = "11";
             boxScript.Init("unlockButtonLevel", "dialog_sclose");
             boxScript.setFormatInfo(formatInfo);
         });
    }
    /// <summary>
    /// 解锁博物馆按钮
    /// </summary>
    private void OnUnLock21()
    {
        UISystem.Instance.CreateMessageBox("CommonWindows/Alpha_MsgBox", (
        GameObject layer) =>
         {
             Alpha_MsgBox boxScript = layer.GetComponent<Alpha_MsgBox>();
             string[] formatInfo = new string[1];
             // Level 21 for every language. In English, Start reroutes the vault button to this
             // method.
             formatInfo[0] = "21";
             boxScript.Init("unlockButtonLevel", "dialog_sclose");
             boxScript.setFormatInfo(formatInfo);
         });
    }
    #endregion
}
