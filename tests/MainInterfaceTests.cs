/*
 * Tests the main interface after a UDID login. Covered are the requests its load sends, the
 * activity layer, the header UserInfoNotice with its notices and buttons, level gates, the
 * automatic boss fight and the recharge panel. Main chains start, login and opening MainInterface.
 * UserOf builds a Game whose user info has a chosen level and VIP and whose activity reply is
 * empty, so nothing opens over the main screen. Any reply a test does not put comes from the data
 * files the Game copies in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainInterfaceTests
{
    /// <summary>
    /// LEVEL and VIP are replaced by numbers; LEVEL sits unquoted, so the JSON parses only after
    /// replacement, while VipLevel stays a string.
    /// </summary>
    private const string User = "{\"status\":1,\"data\":{\"Uid\":\"7\",\"NickName\":\"Kai\",\"VipLevel\":\"VIP\",\"Level\":LEVEL,\"Cash\":50,\"Coins\":900,\"Exp\":150,\"PrevExp\":100,\"NextExp\":300}}";

    private static Game Main(Game game)
    {
        // Login and opening MainInterface each run to idle, so the returned Game has every load
        // request answered.
        return game.Start().Act("OnClickUDIDLogin").Open("MainInterface/MainInterface");
    }

    private static Game UserOf(int level, int vip)
    {
        // The empty activity reply keeps the activity layer closed, so tests can act on
        // MainInterface at once.
        return new Game().Put("user.php/GetUserinfo", User.Replace("LEVEL", level.ToString()).Replace("VIP", vip.ToString()))
            .Put("activity.php/ActivityInfo", "{\"status\":1,\"data\":null}");
    }

    [Fact]
    public void LoadSendsNineRequestsAndStartsTheGuideWhenAllHaveAnswered()
    {
        using (Game game = new Game().Start().Act("OnClickUDIDLogin"))
        {
            List<string> log = game.Log();
            // Program.Act runs no frames, which lets the loading screen be seen before Run answers
            // the load requests.
            Program.Act("open MainInterface/MainInterface");
            Assert.True(UISystem.Instance.InLoading);
            game.Run();

            // All nine requests must go to s1. After they are answered the loading screen is down,
            // EnterMainUI has fired, MsgHandler has connected and one online-reward status request
            // has been sent.
            foreach (string request in new[] { "user.php?do=GetUserinfo", "thieves.php?do=GetThieves", "legion.php?do=GetUserLegion", "card.php?do=GetCardGroup",
                "card.php?do=GetUserCards", "rune.php?do=GetUserRunes", "activity.php?do=ActivityInfo", "shop.php?do=GetWelfare", "user.php?do=GetBackGround" })
            {
                Assert.Contains(game.Server.Requests, r => r.Contains(request) && r.Contains("s1.game.example"));
            }
            Assert.False(UISystem.Instance.InLoading);
            Assert.Contains("GuideSystem.OnEvent EnterMainUI", log);
            Assert.Contains("MsgHandler.Connect", log);
            Assert.Single(game.Requests("onlineReward.php?do=GetCurStatus"));
        }
    }

    [Fact]
    public void ActivitiesInTheReplyOpenTheActivityLayer()
    {
        using (Game game = Main(new Game()))
        {
            ActivityInterface activity = game.Layer<ActivityInterface>();
            Assert.Equal("ActivityInterface", UISystem.Instance.Top.name);
            Assert.Equal(new[] { "Double drops weekend", "Maze rush" }, activity.m_pobjGrid.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray());
            // The label shows the reply's Unix time in local time in this format. The expected
            // text is computed the same way, so the check holds in any time zone.
            Assert.Equal(System.DateTimeOffset.FromUnixTimeSeconds(1765368000).LocalDateTime.ToString("yyyy-MM-dd HH:mm"), activity.m_labelServerTime.text);
        }
    }

    [Fact]
    public void WelfareAndFreeCardLabelsFollowTheirReplies()
    {
        using (Game game = Main(UserOf(12, 0)))
        {
            UserInfoNotice header = game.Layer<UserInfoNotice>();
            // One child under each button is its badge. After the welfare and free-card replies
            // below are requested and run, both buttons are left with no children.
            Assert.Equal(1, header.m_pobjActivityButton.transform.childCount);
            Assert.Equal(1, header.m_pobjShopButton.transform.childCount);

            game.Put("shop.php/GetWelfare", "{\"status\":1,\"data\":{\"PayWelfare\":[{\"Get\":0}],\"LevelWelfare\":[{\"Level\":20}]}}")
                .Put("freecard.php/CheckStatus", "{\"status\":1,\"data\":{\"2\":\"1\",\"3\":\"1\"}}");
            UserData.Instance.RequestWelfare();
            game.Layer<MainInterface>().GetFreeCardStatus();
            game.Run();
            Assert.Equal(0, header.m_pobjActivityButton.transform.childCount);
            Assert.Equal(0, header.m_pobjShopButton.transform.childCount);
        }
    }

    [Fact]
    public void HeaderShowsTheUserAndNoticesThatOpenTheirScreens()
    {
        // OnClickClose dismisses the activity layer that the default data opens over the main
        // screen.
        using (Game game = Main(new Game()).Act("OnClickClose"))
        {
            UserInfoNotice header = game.Layer<UserInfoNotice>();
            Assert.Equal("Lv:12", header.m_pobjLvLabel.text);
            Assert.Equal("320", header.m_pobjGemLabel.text);
            Assert.Equal("15800", header.m_pobjCoinLabel.text);
            Assert.Equal("Mira", header.m_pobjNameLabel.text);
            Assert.Equal("5", header.m_pobjVipLabel.text);
            Assert.Equal("headbg1", header.m_objHeadBgSprite.spriteName);
            // The experience bar fill comes from the default user data: half full.
            Assert.Equal(0.5f, header.m_usExpIcon.GetComponent<ControlExp>().m_fFill);
            Assert.Equal(1, header.m_pobjMenuButton.transform.childCount);
            Assert.Equal(1, header.m_btnSocial.transform.childCount);
            Assert.Equal(1, header.m_objAwardParent.transform.childCount);

            string[][] notices =
            {
                new[] { "boss_button", "BossWar" }, new[] { "thief_button", "ThieveList" }, new[] { "mistery_button", "MysticMazeUI" },
                new[] { "load_button", "JourneyInterface" },
            };
            // Each notice opens its screen on top, and Backward pops it before the next click, so
            // Top is always the screen just opened.
            foreach (string[] notice in notices)
            {
                header.m_objActivityList.transform.Find(notice[0]).gameObject.SendMessage("OnClick");
                game.Run();
                Assert.Equal(notice[1], UISystem.Instance.Top.name);
                UISystem.Instance.Backward(UISystem.Instance.Top);
            }
            // These two open inside the header, not as top layers.
            header.m_objActivityList.transform.Find("chopshop_button").gameObject.SendMessage("OnClick");
            header.m_objActivityList.transform.Find("coin_button").gameObject.SendMessage("OnClick");
            game.Run();
            Assert.NotNull(header.GetComponentInChildren<ChopShopInterface>());
            Assert.NotNull(header.GetComponentInChildren<CoinDay>());

            string user = System.IO.File.ReadAllText(System.IO.Path.Combine(game.Server.DataDir, "user.php", "GetUserinfo.json"));
            // Setting activityCoins to false removes coin_button after the refresh. Two
            // OnCommonActivity messages then rebuild the list with boss_button but still without
            // coin_button.
            game.Put("user.php/GetUserinfo", user.Replace("\"activityCoins\":true", "\"activityCoins\":false"));
            UserData.Instance.RequestUserInfo();
            game.Run();
            Assert.Null(header.m_objActivityList.transform.Find("coin_button"));
            header.SendMessage("OnCommonActivity");
            header.SendMessage("OnCommonActivity");
            game.Run();
            Assert.NotNull(header.m_objActivityList.transform.Find("boss_button"));
            Assert.Null(header.m_objActivityList.transform.Find("coin_button"));
        }
        using (Game game = Main(UserOf(12, 10)))
        {
            // VIP 10 gives the headbg3 frame, where the default user has headbg1.
            Assert.Equal("headbg3", game.Layer<UserInfoNotice>().m_objHeadBgSprite.spriteName);
        }
    }

    [Fact]
    public void ButtonsAreGatedByLevelAndOpenTheirLayers()
    {
        using (Game game = Main(UserOf(5, 0)))
        {
            // At level 5 each gated button opens a box with its "ByLevel" text instead of its
            // screen, and Backward closes the box before the next try.
            foreach (string[] gate in new[] { new[] { "OnClickAtheletics", "openArenaByLevel" }, new[] { "OnClickStrength", "openStrengthByLevel" }, new[] { "OnClickScroll", "openTempleByLevel" } })
            {
                game.Act(gate[0]);
                Alpha_MsgBox box = game.Boxes<Alpha_MsgBox>().Single();
                Assert.Equal(Game.S(gate[1]), box.m_labelInfo.text);
                UISystem.Instance.Backward(box.gameObject);
                game.Run();
            }
        }
        using (Game game = Main(UserOf(30, 0)))
        {
            // Arena opens only after frames run, so right after the click MainInterface is still
            // on top.
            Program.Act("OnClickAtheletics");
            Assert.Equal("MainInterface", UISystem.Instance.Top.name);
            game.Run();
            Assert.Equal("Arena", UISystem.Instance.Top.name);
        }
        using (Game game = UserOf(30, 0))
        {
            // Set before Main, so the main interface loads with the setting; the strengthen flag
            // checked at the end is set during this run.
            UserSettings.D3CameraMoving = true;
            Main(game);
            foreach (string[] button in new[]
            {
                new[] { "OnClickScroll", "muse_main" }, new[] { "OnClickStrength", "StrengthenMainInterface" }, new[] { "OnButtonMissson", "MapUI" },
                new[] { "OnClickSociety", "SocietyMainInterface" }, new[] { "OnShop", "UIStore" }, new[] { "OnMenu", "GameMenu" }, new[] { "OnVipBtn", "VipInterface" },
                new[] { "OnClickHonorRoll", "HonorRollInterface" }, new[] { "OnClickGame", "PlayGroundInterface" }, new[] { "OnClickApplyFriend", "InviteFriendInterface" },
            })
            {
                // Unlike Arena at level 30, each of these is on top right after the click, before
                // any frame runs.
                Program.Act(button[0]);
                Assert.Equal(button[1], UISystem.Instance.Top.name);
                UISystem.Instance.Backward(UISystem.Instance.Top);
                game.Run();
            }
            Assert.True(StrengthenMainInterface.s_isStrengthenAnimation);
        }
    }

    [Fact]
    public void EnglishLockedButtonsShowTheirUnlockLevel()
    {
        using (Game game = new Game("{\"Channel\":\"spp\",\"Passport\":\"http://127.0.0.1:8077/\",\"Language\":\"en\",\"UmengKey\":\"K\",\"UmengChannel\":\"standin\"}"))
        {
            Main(game).Act("OnClickClose");
            game.Layer<UserInfoNotice>().m_btnAtheletics.SendMessage("OnClick");
            game.Run();
            // In English the locked Arena button shows the unlock level, 11 here, with
            // OnClickClose having cleared the activity layer first.
            Assert.Equal("Unlocks at level 11.", game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text);
        }
    }

    [Fact]
    public void AutoBossWaitsFightsAndUpdatesTheBossWarScreen()
    {
        // CanFightTime 20 holds back the Fight request. The second GetBoss reply with 0 lets
        // exactly one Fight go out.
        using (Game game = new Game().Put("boss.php/GetBoss", "{\"status\":1,\"data\":{\"CanFightTime\":20,\"MyHonor\":120,\"Boss\":{\"BossCurrentHp\":5000,\"BossHp\":20000}}}"))
        {
            UserSettings.AutoBoss = true;
            Main(game.Start().Act("OnClickUDIDLogin"));
            Assert.Single(game.Requests("boss.php?do=GetBoss"));
            Assert.Empty(game.Requests("boss.php?do=Fight"));

            game.Put("boss.php/GetBoss", "{\"status\":1,\"data\":{\"CanFightTime\":0,\"MyHonor\":150,\"Boss\":{\"BossCurrentHp\":4000,\"BossHp\":20000}}}")
                .Put("boss.php/Fight", "{\"status\":0,\"message\":\"Boss is resting\"}");
            // After the frames the BossWar screen shows the second GetBoss values (4000/20000,
            // 00:00, honor 150), even though the Fight reply is an error.
            game.Open("BossWar/BossWar").Frames(20 * 30).Run();

            Assert.Equal(2, game.Requests("boss.php?do=GetBoss").Length);
            Assert.Single(game.Requests("boss.php?do=Fight"));
            BossWar war = game.Layer<BossWar>();
            Assert.Equal("4000/20000", war.m_labelHp.text);
            Assert.Equal("00:00", war.m_TimeCount.m_labelTime.text);
            Assert.Equal("150", war.m_labelMyHonor.text);
        }
    }

    [Fact]
    public void RechargePanelOpensTheOfferAndTheGiftPlaysOnceAtATime()
    {
        using (Game game = Main(new Game()).Act("OnClickClose"))
        {
            MainInterface main = game.Layer<MainInterface>();
            Assert.True(main.m_pobjRechargePanel.activeSelf);
            game.Act("OnClickSideBtn");
            // The side button fills the panel's ShowRecharge with the rechargeOffer_152 text.
            Assert.Equal(Game.S("rechargeOffer_152"), main.m_pobjRechargePanel.GetComponentInChildren<ShowRecharge>().m_labelOffer.text);

            // Two quick clicks play a single Effect. After 90 frames it is gone, and the next
            // click plays a new one.
            Program.Act("OnClickGift");
            Program.Act("OnClickGift");
            Assert.Single(main.m_pobjBackground.GetComponentsInChildren<Effect>());
            game.Frames(3 * 30);
            Assert.Empty(main.m_pobjBackground.GetComponentsInChildren<Effect>());
            Program.Act("OnClickGift");
            Assert.Single(main.m_pobjBackground.GetComponentsInChildren<Effect>());
        }
    }
}
