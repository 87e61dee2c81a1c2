/*
 * Tests open the Recharge screen from a started game with a set host and fetched user info, then
 * check the cash label, payment menus, goods grid, message boxes and the list, pay_request,
 * pay_result and shop requests that were sent. Replies overridden with Put simulate a closed shop,
 * a warning config and failing card payments. AndroidJavaObject.Calls records native calls so the
 * pay page URL can be read back. Passing a config to Game switches to a master channel whose goods
 * come from a static product list.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class RechargeTests
{
    /// <summary>
    /// The host is set before RequestUserInfo and reappears URL-encoded as the custom parameter of
    /// the pay page; Run lets the pending user info reply be handled before the screen opens, which
    /// is why cash reads 320.
    /// </summary>
    private static Game OpenRecharge(Game game)
    {
        game.Start();
        GameClient.Instance.m_strHost = "http://s1.game.example/";
        UserData.Instance.RequestUserInfo();
        return game.Run().Open("Recharge");
    }

    private static string[] Goods(Game game)
    {
        // Label texts are taken in child order with blanks dropped; each good gives two labels, so
        // three goods yield six strings such as "Gems x60", "CNY 6".
        return game.Layer<Recharge>().m_ExUIMenuGroups.m_pobjGoodsGrid.GetComponentsInChildren<UILabel>().Select(l => l.text).Where(t => t.Length > 0).ToArray();
    }

    private static string Box(Game game)
    {
        // Single throws unless exactly one box is open, so tests close a box with OnClickClose
        // before expecting the next.
        return game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text;
    }

    [Fact]
    public void SppLoadShowsCashMenusAndTheAlipayGoods()
    {
        using (Game game = OpenRecharge(new Game()))
        {
            Recharge recharge = game.Layer<Recharge>();
            Assert.Equal("320", recharge.m_CashNum.text);
            Assert.Equal(new[] { "ALIPAY_WEB", "YEEPAY" }, recharge.m_ExUIMenuGroups.m_pobjMenuGrid.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray());
            Assert.Equal(new[] { "Gems x60", "CNY 6", "Gems x300", "CNY 30", "Gems x300", "CNY 25" }, Goods(game));
            // The goods list is fetched once, for the product id used on open.
            Assert.Single(game.Requests("alipay/list.php?product_id=HY-DROID-CHS"));
        }
        // A code "9" reply leaves the grid empty even after switching menus away and back, and the
        // loading overlay is not left on.
        using (Game game = OpenRecharge(new Game().Put("list.php", "{\"code\":\"9\",\"msg\":\"closed\"}")))
        {
            Assert.Empty(Goods(game));
            game.Act("OnClickMenu 1").Act("OnClickMenu 0");
            Assert.Empty(Goods(game));
            Assert.False(UISystem.Instance.InLoading);
        }
    }

    [Fact]
    public void SwitchingMenuLoadsItsGoodsAfterTheStatementWhenWarned()
    {
        using (Game game = OpenRecharge(new Game()))
        {
            // Menu1 shows the fixed m_yiBaoPayName list; going back to Menu0 fetches the list a
            // second time.
            game.Act("OnClick Menu1");
            Assert.Equal(ExUIMenuGroups.m_yiBaoPayName, Goods(game));
            game.Act("OnClick Menu0");
            Assert.Equal(2, game.Requests("alipay/list.php").Length);
            Assert.Equal("Gems x60", Goods(game)[0]);
        }
        // The saved config is edited so mspay_warning is 1; then switching to menu 1 first shows
        // MSStatement while the grid still holds the first menu's six strings, and the second
        // menu's fourteen appear only after agreeing and running.
        string online = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", "onlieconfig.php", "GetConfig.json"));
        using (Game game = OpenRecharge(new Game().Put("onlieconfig.php/GetConfig", online.Replace("\"mspay_warning\":0", "\"mspay_warning\":1"))))
        {
            game.Act("OnClickMenu 1");
            MSStatement statement = game.Layer<MSStatement>();
            Assert.Equal(6, Goods(game).Length);
            statement.SendMessage("OnClickAgree");
            game.Run();
            Assert.Equal(14, Goods(game).Length);
        }
    }

    [Fact]
    public void BuyingNeedsGoodsAndAlipayOpensThePayPage()
    {
        using (Game game = OpenRecharge(new Game()))
        {
            // With nothing selected, buying only shows the select_goods box.
            game.Act("OnBuy");
            Assert.Equal(Game.S("select_goods"), Box(game));

            // Calls is cleared so the one recorded call is the webview opened by this purchase;
            // its extra tag joins the user id and price id, e.g. 10001 and gem60.
            AndroidJavaObject.Calls.Clear();
            game.Act("OnClickClose").Act("OnClick Goods00").Act("OnBuy");
            string open = AndroidJavaObject.Calls.Single();
            Assert.StartsWith("openWebview(http://pay.paycenter.example/channels/alipay/pay.php?custom=http%3A%2F%2Fs1.game.example%2F", open);
            Assert.Contains("&user_id=10001&user_name=guest10001&price_id=gem60", open);
            Assert.EndsWith("&extra=ttrz_droid__10001__gem60_0)", open);
        }
    }

    [Fact]
    public void YeePayChecksTheCardThenPollsTheResult()
    {
        using (Game game = OpenRecharge(new Game()).Act("OnClickMenu 1").Act("OnClick Goods00").Act("OnBuy"))
        {
            Recharge recharge = game.Layer<Recharge>();
            // Card amounts offered for the chosen good; picking "30" and calling GetYiBaoPrice
            // applies it.
            Assert.Equal(new[] { "10", "30", "50", "100", "300", "500" }, recharge.m_pobjPopupList.items.ToArray());
            recharge.m_pobjPopupList.selection = "30";
            game.Act("GetYiBaoPrice");

            // A 4-digit account with an 18-digit password is rejected locally with yibao_7 and no
            // pay_request is sent; the 17-digit account below passes.
            recharge.m_InputAcc.text = "1234";
            recharge.m_InputPwd.text = "123456789012345678";
            game.Act("OnYiBaoPayOk");
            Assert.Equal(Game.S("yibao_7"), Box(game));
            Assert.Empty(game.Requests("pay_request.php"));
            game.Act("OnClickClose");

            recharge.m_InputAcc.text = "12345678901234567";
            recharge.m_InputPwd.text = "123456789012345678";
            // A status "3" result keeps polling; advancing 480 frames gives five polls before the
            // failure box.
            game.Put("pay_result.php", "{\"status\":\"3\"}");
            game.Act("OnYiBaoPayOk").Frames(16 * 30).Run();
            Assert.Contains("frp_id=SZX", game.Requests("pay_request.php").Single());
            Assert.Contains("cardAmt=30.00", game.Requests("pay_request.php").Single());
            Assert.Equal(5, game.Requests("pay_result.php").Length);
            Assert.Equal(Game.S("yibaoRechargeFailed"), Box(game));
        }
        using (Game game = OpenRecharge(new Game()).Act("OnClickMenu 1").Act("OnClick Goods00").Act("OnBuy"))
        {
            Recharge recharge = game.Layer<Recharge>();
            // With the default result reply, amount 10 ends in pay_failed within 120 frames.
            recharge.m_pobjPopupList.selection = "10";
            recharge.m_InputAcc.text = "12345678901234567";
            recharge.m_InputPwd.text = "123456789012345678";
            game.Act("GetYiBaoPrice").Act("OnYiBaoPayOk").Frames(4 * 30).Run();
            Assert.Equal(Game.S("pay_failed"), Box(game));
        }
    }

    [Fact]
    public void MasterChannelListsTheSdkProductsAndItsPaymentAnswersUnpaid()
    {
        // This config selects the master channel "91"; with no products the grid stays empty,
        // loading is cleared and buying still asks for a selection.
        string config = "{\"Channel\":\"91\",\"Master\":\"http://127.0.0.1:8077/\",\"UmengKey\":\"K\",\"UmengChannel\":\"standin\"}";
        using (Game game = OpenRecharge(new Game(config)))
        {
            Assert.Empty(Goods(game));
            Assert.False(UISystem.Instance.InLoading);
            game.Act("OnBuy");
            Assert.Equal(Game.S("select_goods"), Box(game));
        }
        using (Game game = new Game(config))
        {
            // The product list is set before opening, so its one product shows gems from Cash and
            // a price label of channel plus Memory, "91 6"; buying it answers pay_failed.
            SdkStandIn.Products = JsonMapper.ToObject("[{\"Memory\":\"6\",\"Cash\":\"60\",\"ProductId\":\"p60\"}]");
            OpenRecharge(game);
            Assert.Equal(new[] { "Gems x60", "91 6" }, Goods(game));
            game.Act("OnClick Goods00").Act("OnBuy");
            Assert.Equal(Game.S("pay_failed"), Box(game));
        }
    }

    [Fact]
    public void ReturnAsksForWelfareAndCloses()
    {
        using (Game game = OpenRecharge(new Game()))
        {
            // The welfare request count is taken first so OnReturn is shown to add exactly one;
            // without a login the screen underneath is LoginRegisterUI.
            int welfare = game.Requests("shop.php?do=GetWelfare").Length;
            game.Act("OnReturn");
            Assert.Equal(welfare + 1, game.Requests("shop.php?do=GetWelfare").Length);
            Assert.Equal("LoginRegisterUI", UISystem.Instance.Top.name);
        }
    }
}
