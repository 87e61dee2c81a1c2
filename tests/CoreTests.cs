/*
 * Runs the HTTP layer and the layer stack end to end. Each test builds a Game, which resets
 * statics, starts the client and sends its traffic through WWW_PROXY to a local server, then
 * drives frames until replies arrive. Ask turns the callback-based Request into a blocking call by
 * pumping frames until the callback has set its result. That lets successes, server errors,
 * missing replies and timeouts be read as plain Response values.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// Pumps one frame at a time until the callback has stored a Response. The loop has no frame
    /// limit, so each path tested here depends on Request calling back, even when the outcome is a
    /// net error.
    /// </summary>
    private static Response Ask(Game game, string path)
    {
        Response got = null;
        HttpClient.Instance.Request(path, null, delegate(Response ret) { got = ret; });
        while (got == null) PlayerLoop.RunFrame();
        return got;
    }

    [Fact]
    public void RepliesAreReadIntoResponse()
    {
        using (Game game = new Game().Start())
        {
            // Relative paths are resolved against this host. As the Put names show, the server
            // finds "a.php?do=Ok" as data file "a.php/Ok.json", built from the script name and the
            // do value.
            GameClient.Instance.m_strHost = "http://s1.game.example/";
            // A status 1 reply carries data and a time field, which sets IsServerTime. A status 0
            // reply carries message and type, which come out as ErrorMessage and ErrorType.
            game.Put("a.php/Ok", "{\"status\":1,\"data\":{\"n\":5},\"time\":1700000000}")
                .Put("a.php/Bad", "{\"status\":0,\"message\":\"No energy\",\"type\":\"4\"}");

            Response ok = Ask(game, "a.php?do=Ok");
            Assert.True(ok.Success);
            Assert.True(ok.Data["n"].Equals(5));
            Assert.True(ok.IsServerTime);

            Response bad = Ask(game, "a.php?do=Bad");
            Assert.False(bad.Success);
            Assert.False(bad.NetError);
            Assert.Equal("No energy", bad.ErrorMessage);
            Assert.Equal("4", bad.ErrorType);

            // No file was put for Missing, so this is a transport failure with NetError set. The
            // status 0 reply above is a server-reported error with NetError false.
            Response missing = Ask(game, "a.php?do=Missing");
            Assert.True(missing.NetError);
            Assert.False(missing.Success);
        }
    }

    [Fact]
    public void RequestPastItsTimeoutIsANetError()
    {
        using (Game game = new Game().Start())
        {
            // Port 0 lets the OS pick a free port. The listener accepts connections but never
            // answers, so the request can end only through the client's own timeout.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            // Replaces the proxy the Game constructor set, so this request goes to the silent
            // listener and not to the data server.
            System.Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
            // Timeout is in seconds. With 1, the net error has to arrive between 1 and 2 seconds
            // of engine time, which is the range checked below.
            HttpClient.Instance.Timeout = 1f;
            GameClient.Instance.m_strHost = "http://s1.game.example/";

            float start = Time.time;
            Response ret = Ask(game, "user.php?do=GetUserinfo");
            Assert.True(ret.NetError);
            Assert.InRange(Time.time - start, 1f, 2f);
            silent.Stop();
        }
    }

    [Fact]
    public void LayersStackBackwardRefreshesTheOneBelowAndBroadcastsReachEveryLayer()
    {
        // An empty activity reply keeps any activity layer from opening over MainInterface, so
        // Recharge is stacked straight on top of it.
        using (Game game = new Game().Put("activity.php/ActivityInfo", "{\"status\":1,\"data\":null}").Start())
        {
            game.Act("OnClickUDIDLogin").Open("MainInterface/MainInterface").Open("Recharge");
            Assert.Equal("Recharge", UISystem.Instance.Top.name);

            // Cash 999 must reach both Recharge on top and the header UserInfoNotice below it, so
            // one user-info refresh updates layers that are not on top.
            game.Put("user.php/GetUserinfo", "{\"status\":1,\"data\":{\"Uid\":\"1\",\"NickName\":\"Bo\",\"VipLevel\":\"0\",\"Level\":3,\"Cash\":999,\"Coins\":7}}");
            UserData.Instance.RequestUserInfo();
            game.Run();
            Assert.Equal("999", game.Layer<Recharge>().m_CashNum.text);
            Assert.Equal("999", game.Layer<UserInfoNotice>().m_pobjGemLabel.text);

            // Log registers its callback here and collects only lines logged after this point, so
            // it must come before Backward.
            List<string> log = game.Log();
            // Popping Recharge exposes MainInterface, which raises the guide's EnterMainUI event
            // again; that is the refresh of the layer below named in the test.
            UISystem.Instance.Backward(UISystem.Instance.Top);
            game.Run();
            Assert.Equal("MainInterface", UISystem.Instance.Top.name);
            Assert.Contains("GuideSystem.OnEvent EnterMainUI", log);
        }
    }
}
