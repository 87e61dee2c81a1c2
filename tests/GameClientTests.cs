/*
 * Checks how the client reacts around its requests. Covered are error boxes for network failures
 * and for Response2 replies of RequestUrl, achievements and version fields in replies, and
 * notifications on pause, resume and quit. The error-log upload and the platform plugin bridge
 * with its callback controller are checked too. Each test uses a fresh Game, so statics and
 * AndroidJavaObject.Calls start empty. Calls is the shared list that each bridge call appends to,
 * and tests clear it between phases so they look at one phase alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameClientTests
{
    [Fact]
    public void NetErrorShowsOneBoxAndResponse2ErrorsShowTheirArcadeText()
    {
        using (Game game = new Game().Start())
        {
            GameClient.Instance.m_strHost = "http://s1.game.example/";
            // Two failing requests in the same run; the Single below requires them to produce one
            // http_io box, not one per failure.
            HttpClient.Instance.Request("none.php?do=A", null, null);
            HttpClient.Instance.Request("none.php?do=B", null, null);
            game.Run();
            Assert.Equal(Game.S("http_io"), game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text);
            // Closing the box leaves no Alpha_MsgBox behind, so the checks below start from an
            // empty screen.
            game.Act("OnClickClose");
            Assert.Empty(game.Boxes<Alpha_MsgBox>());

            // The Put name has no do part because this URL has none. Ret 10006 opens no box, while
            // ret 10003 opens one whose text is "arcade_" followed by the code.
            game.Put("arcade.php", "{\"ret\":10006}");
            // RequestUrl takes a full URL instead of a path under m_strHost, and its callback gets
            // a Response2 instead of a Response.
            HttpClient.Instance.RequestUrl("http://lucky.wp.leisure-zone.example/arcade.php", null, delegate(Response2 r) { });
            game.Run();
            Assert.Empty(game.Boxes<Alpha_MsgBox>());

            game.Put("arcade.php", "{\"ret\":10003}");
            HttpClient.Instance.RequestUrl("http://lucky.wp.leisure-zone.example/arcade.php", null, delegate(Response2 r) { });
            game.Run();
            Assert.Equal("arcade_10003", game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text);
        }
    }

    [Fact]
    public void AnErrorBoxOpenAtLogoutLeavesTheNextErrorItsBox()
    {
        using (Game game = new Game().Start())
        {
            game.Act("OnClickUDIDLogin");
            // No data file exists for this request, so while logged in it opens one error box.
            HttpClient.Instance.Request("none.php?do=A", null, null);
            game.Run();
            Assert.Single(game.Boxes<Alpha_MsgBox>());

            // The test requires Logout to remove the box that is open and a later failure to open
            // a fresh one with the http_io text.
            GameClient.Instance.Logout();
            game.Run();
            Assert.Empty(game.Boxes<Alpha_MsgBox>());
            HttpClient.Instance.Request("none.php?do=B", null, null);
            game.Run();
            Assert.Equal(Game.S("http_io"), game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text);
        }
    }

    [Fact]
    public void AchievementsBecomeBonusesAndANewerVersionLoadsUpdate()
    {
        using (Game game = new Game().Start())
        {
            GameClient.Instance.m_strHost = "http://s1.game.example/";
            // An achievements array on a successful reply becomes a BonusShow whose label is
            // "Achievement: " followed by the Name field.
            game.Put("a.php/Won", "{\"status\":1,\"data\":{},\"achievements\":[{\"Name\":\"First Blood\",\"AchievementId\":\"3\"}]}");
            HttpClient.Instance.Request("a.php?do=Won", null, null);
            game.Run();
            Assert.Equal("Achievement: First Blood", game.Boxes<BonusShow>().Single().m_labelBonus.text);

            // Called before the reply that carries version.http 5, the setup after which the
            // client loads the update scene.
            GameClient.Instance.UppdatePatchVersion();
            game.Put("a.php/Ver", "{\"status\":1,\"data\":{},\"version\":{\"http\":5}}");
            HttpClient.Instance.Request("a.php?do=Ver", null, null);
            game.Run();
            Assert.Equal("update", Application.loadedLevelName);
        }
    }

    [Fact]
    public void PauseSetsTheNotificationsResumeCancelsThemQuitClosesChat()
    {
        using (Game game = new Game().Start())
        {
            // A pause before login sets notifications 1, 2 and 4. Substring(0, 17) keeps
            // "SetNotification(" (16 chars) plus the first digit of the id, so the other arguments
            // are ignored.
            game.Act("pause");
            Assert.Equal(new[] { "SetNotification(1", "SetNotification(2", "SetNotification(4" },
                AndroidJavaObject.Calls.Where(c => c.StartsWith("SetNotification")).Select(c => c.Substring(0, 17)).ToArray());
            // Once logged in and on the main interface, the next pause first cancels all
            // notifications, then sets four. The third is id 3 with the stamina_full text.
            game.Act("resume").Act("OnClickUDIDLogin").Open("MainInterface/MainInterface");
            AndroidJavaObject.Calls.Clear();

            game.Act("pause");
            Assert.Equal("CancelNotification()", AndroidJavaObject.Calls[0]);
            string[] set = AndroidJavaObject.Calls.Where(c => c.StartsWith("SetNotification")).ToArray();
            Assert.Equal(4, set.Length);
            Assert.StartsWith("SetNotification(3, 6000000, " + Game.S("stamina_full"), set[2]);
            Assert.StartsWith("SetNotification(4, 86400000, ", set[3]);
            // Pause also lowers the target frame rate to 1.
            Assert.Equal(1, Application.targetFrameRate);

            AndroidJavaObject.Calls.Clear();
            game.Act("resume");
            // Resume makes exactly one bridge call, the cancel, and sets nothing.
            Assert.Equal(new[] { "CancelNotification()" }, AndroidJavaObject.Calls.ToArray());

            // The log is registered just before quit so only quit's lines are caught. Quit closes
            // the chat handler and still sets four notifications.
            List<string> log = game.Log();
            game.Act("quit");
            Assert.Contains("MsgHandler.Close", log);
            Assert.Equal(4, AndroidJavaObject.Calls.Count(c => c.StartsWith("SetNotification")));
        }
    }

    [Fact]
    public void ErrorLogReachesTheLogServerThroughTheProxy()
    {
        using (Game game = new Game().Start())
        {
            // An error log goes out as a log.php request. The checks read fields from the recorded
            // request text: platform, game name, an empty nick since no user is logged in, and the
            // message prefixed with "HandleLog ".
            Debug.LogError("boom in test");
            game.Run();
            string log = game.Requests("log.php").Single();
            Assert.Contains("plat=wp8", log);
            Assert.Contains("gamename=HXHY_WP8_CHS", log);
            Assert.Contains("nick=&", log);
            Assert.Contains("error=HandleLog boom in test", log);
        }
    }

    [Fact]
    public void PlatformBridgeReachesThePluginAndHandsCallbacksOn()
    {
        // No Start here; the bridge is driven directly, so Calls holds only the calls made below,
        // in order.
        using (Game game = new Game())
        {
            Platform.Platform platform = Platform.Platform.GetInstance();
            platform.Init("spp", "app", "key", "secret", "GameClient", "initCallback");
            platform.Login("loginCallback");
            platform.Logout("logoutCallback");
            platform.Pay("{\"price\":6}", "payCallback");
            platform.Quit("quitCallback");
            platform.OpenWebview("http://pay.example/");
            // Each call is recorded as its Java method name with the arguments joined by ", ", in
            // call order. OpenWebview is recorded as openWebview.
            Assert.Equal(new[] { "Init(spp, app, key, secret, GameClient, initCallback)", "Login(loginCallback)", "Logout(logoutCallback)",
                "Pay({\"price\":6}, payCallback)", "Quit(quitCallback)", "openWebview(http://pay.example/)" }, AndroidJavaObject.Calls.ToArray());

            string got = null;
            List<string> logged = game.Log();
            PPServiceManagerController controller = PPServiceManagerController.GetInstance();
            controller.CallbackDelegate = s => got = s;
            // The message is handed to CallbackDelegate unchanged.
            controller.HanddelCallBackMessage("paid");
            Assert.Equal("paid", got);
            // A throwing delegate does not escape HanddelCallBackMessage; the exception's message
            // becomes the last logged line.
            controller.CallbackDelegate = s => throw new InvalidOperationException("bad message");
            controller.HanddelCallBackMessage("paid");
            Assert.Equal("bad message", logged.Last());
            controller.CallbackDelegate = s => got = s;
            // After a scene load, a device message addressed to the controller by object name must
            // still reach the delegate.
            Application.LoadLevelAsync("login");
            game.Run();
            // The argument is the rest of the line with its spaces kept, as the expected "after
            // the scene" shows.
            Program.Act("device PPServiceManagerController HanddelCallBackMessage after the scene");
            Assert.Equal("after the scene", got);

            // GetInstance returns the same object on repeat calls, and after a frame run that
            // object is named PlatformCallback.
            PlatformCallback first = PlatformCallback.GetInstance();
            Assert.Same(first, PlatformCallback.GetInstance());
            game.Run();
            Assert.Equal("PlatformCallback", first.name);
        }
    }
}
