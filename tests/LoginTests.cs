/*
 * Follows the client from start-up through login. Covered are reading config.cfg through the
 * plugin, fetching the server list and the login screen. Then come the UDID, social, account and
 * master-channel logins through the passport to the game server and the update scene, plus the
 * online config, failure messages and logout. The config JSON given to the Game constructor
 * selects Channel, Language and the passport or master URL, and Put overrides replies per test. A
 * completed login ends with PassportLogin on the game server from the reply and
 * Application.loadedLevelName equal to "update".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// A config with channel 91 and a Master URL in place of Passport; other tests change the
    /// channel by string replacement.
    /// </summary>
    private const string Master91 = "{\"Channel\":\"91\",\"Master\":\"http://127.0.0.1:8077/\",\"UmengKey\":\"K\",\"UmengChannel\":\"standin\"}";
    /// <summary>
    /// Reply template for mpassport.php Login. NEW becomes true, which shows the server list with
    /// "Master 2", or false, which logs straight in to GS_IP with LoginKey mk.
    /// </summary>
    private const string Master = "{\"status\":1,\"data\":{\"new\":NEW,\"current\":{\"GS_ID\":\"2\",\"GS_NAME\":\"Master 2\",\"GS_IP\":\"http://s2.game.example/\"},\"Uid\":\"20001\",\"Uin\":\"91-20001\",\"LoginKey\":\"mk\"}}";

    [Fact]
    public void StartUpReadsConfigThroughThePluginAndAsksForTheServerList()
    {
        using (Game game = new Game().Start())
        {
            // The config is read through the plugin's ReadFile with a callback, not from disk.
            // isSpp and the passport URL come from it, and the server list is posted to that
            // passport with the game name.
            Assert.Contains("ReadFile(config.cfg, GameClient, readFileCallback)", AndroidJavaObject.Calls);
            Assert.True(GameClient.Instance.isSpp);
            Assert.Equal("http://127.0.0.1:8077/", GameClient.Instance.m_strPassPortLoginURL);
            Assert.Equal("chs", Singleton<LanguageSystem>.Instance.CurrentLanguage);
            Assert.NotNull(FunctionCtlSystem.m_objLanguageTable);
            Assert.Contains(game.Server.Requests, r => r.StartsWith("POST http://127.0.0.1:8077/spp.php?do=GetServerList") && r.Contains("gamename=HXHY_WP8_CHS"));
            // Server id 1 is selected from the server-list reply.
            Assert.Equal("1", Renbemex.SPP.SelectServerId);
        }
    }

    [Fact]
    public void LoginScreenShowsVersionEmailAndTheChineseLogo()
    {
        using (Game game = new Game().Start())
        {
            LoginRegisterUI login = game.Layer<LoginRegisterUI>();
            // The version line and the support line are joined by "\n". Without a Language key the
            // simplified Chinese logo shows and the traditional one stays hidden.
            Assert.Equal("ver: 1.2.0\nsupport@gamehub.example", login.m_pobjVersion.text);
            Assert.True(login.m_texLogoChs.gameObject.activeSelf);
            Assert.False(login.m_texLogoCht.gameObject.activeSelf);
        }
    }

    [Fact]
    public void UdidLoginGoesThroughPassportAndGameServerToUpdate()
    {
        using (Game game = new Game().Start())
        {
            // One click runs the whole chain within one Run: LoginByUdid on the passport,
            // PassportLogin on s1 with the key from that reply, one user-info request, then the
            // update scene.
            game.Act("OnClickUDIDLogin");

            Assert.Single(game.Requests("spp.php?do=LoginByUdid"));
            Assert.Contains(game.Requests("login.php?do=PassportLogin"), r => r.StartsWith("POST http://s1.game.example/") && r.Contains("LoginKey=k-10001"));
            Assert.Single(game.Requests("user.php?do=GetUserinfo"));
            Assert.Equal("update", Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Builds an spp config with the given Language, which decides which social login button is
    /// shown.
    /// </summary>
    private static string Language(string language)
    {
        return "{\"Channel\":\"spp\",\"Language\":\"" + language + "\",\"Passport\":\"http://127.0.0.1:8077/\",\"UmengKey\":\"K\",\"UmengChannel\":\"standin\"}";
    }

    [Fact]
    public void FacebookLoginWaitsForThePluginThenGoesThroughThePassportToUpdate()
    {
        using (Game game = new Game(Language("en")).Start())
        {
            Assert.True(game.Layer<LoginRegisterUI>().m_objFacebook.activeSelf);
            // Program.Act runs no frames, so the plugin Login call is already recorded while the
            // loading screen comes up only after the next frame.
            Program.Act("OnClickFacebookLogin");
            Assert.Equal("Login(facebookLoginCallback)", AndroidJavaObject.Calls.Last());
            Assert.False(UISystem.Instance.InLoading);

            game.Frames(1);
            Assert.True(UISystem.Instance.InLoading);
            game.Run();
            Assert.Single(game.Requests("spp.php?do=LoginByFacebook"));
            Assert.Contains(game.Requests("login.php?do=PassportLogin"), r => r.Contains("LoginKey=k-10002"));
            Assert.Equal("update", Application.loadedLevelName);
        }
    }

    [Fact]
    public void VkLoginGoesThroughThePassportToUpdate()
    {
        using (Game game = new Game(Language("ru")).Start())
        {
            Assert.True(game.Layer<LoginRegisterUI>().m_objVK.activeSelf);
            game.Act("OnClickVKLogin");
            Assert.Single(game.Requests("spp.php?do=LoginByVK"));
            Assert.Contains(game.Requests("login.php?do=PassportLogin"), r => r.Contains("LoginKey=k-10003"));
            Assert.Equal("update", Application.loadedLevelName);
        }
    }

    [Fact]
    public void NewUdidLogsInAgainAfterThreeSeconds()
    {
        using (Game game = new Game().Put("spp.php/LoginByUdid", "{\"res\":0,\"data\":null}").Start())
        {
            // With res 0 and null data the client sends LoginByUdid again after a delay. After
            // Run(1f) and 60 frames there is still one request, 45 frames later there are two, and
            // no game-server login is sent.
            Program.Act("OnClickUDIDLogin");
            game.Run(1f).Frames(60);
            Assert.Single(game.Requests("spp.php?do=LoginByUdid"));
            game.Frames(45);
            Assert.Equal(2, game.Requests("spp.php?do=LoginByUdid").Length);
            Assert.Empty(game.Requests("login.php"));
        }
    }

    [Fact]
    public void UdidLoginFailuresShowTheirMessage()
    {
        // A reply with res 3 shows its errMsg in a box and takes the loading screen down.
        using (Game game = new Game().Put("spp.php/LoginByUdid", "{\"res\":3,\"errMsg\":\"Account locked\"}").Start())
        {
            game.Act("OnClickUDIDLogin");
            Assert.Equal("Account locked", game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text);
            Assert.False(UISystem.Instance.InLoading);
        }
        using (Game game = new Game().Start())
        {
            // Deleting the reply file after Start turns LoginByUdid into a transport failure, so
            // the generic http_io text is shown.
            System.IO.File.Delete(System.IO.Path.Combine(game.Server.DataDir, "spp.php", "LoginByUdid.json"));
            game.Act("OnClickUDIDLogin");
            Assert.Equal(Game.S("http_io"), game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text);
        }
        using (Game game = new Game().Start())
        {
            // With no reachability the client shows networkSettingsUnavailable and sends no
            // LoginByUdid at all.
            Application.internetReachability = NetworkReachability.NotReachable;
            game.Act("OnClickUDIDLogin");
            Assert.Equal(Game.S("networkSettingsUnavailable"), game.Boxes<Alpha_MsgBox>().Single().m_labelInfo.text);
            Assert.Empty(game.Requests("LoginByUdid"));
        }
    }

    [Fact]
    public void AccountLoginOpensTheAccountLayer()
    {
        using (Game game = new Game().Start())
        {
            game.Act("OnClickAccountLogin");
            Assert.Equal("AccountLogin", UISystem.Instance.Top.name);
        }
    }

    [Fact]
    public void MasterChannelSignsInWithTheSdkAndTheMasterServer()
    {
        using (Game game = new Game(Master91).Put("mpassport.php/Login", Master.Replace("NEW", "true")).Start())
        {
            // The channel SDK has finished its init during Start.
            Assert.True(P91SDK.m_bInitCompleted);
            game.Act("OnClickAccountLogin");
            // Account login on this channel posts once to mpassport.php under the Master URL.
            Assert.Single(game.Requests("POST http://127.0.0.1:8077/mpassport.php?do=Login"));
            Assert.Equal("Master 2", game.Layer<AccountLogin_ServerList>().m_labelServer.text);
        }
        using (Game game = new Game(Master91).Put("mpassport.php/Login", Master.Replace("NEW", "false")).Start())
        {
            game.Act("OnClickAccountLogin");
            Assert.Contains(game.Requests("login.php?do=PassportLogin"), r => r.StartsWith("POST http://s2.game.example/") && r.Contains("LoginKey=mk"));
            Assert.Equal("update", Application.loadedLevelName);
        }
    }

    [Fact]
    public void UdidClickOutsideSppLogsInOnlyThroughTheChannelSdk()
    {
        // On the "passport" channel a UDID click neither logs in nor shows the loading screen.
        using (Game game = new Game(Master91.Replace("\"91\"", "\"passport\"")).Start())
        {
            game.Act("OnClickUDIDLogin");
            Assert.False(UISystem.Instance.InLoading);
        }
        // Here UDID login goes through mpassport Login. A second round after going back to the
        // login scene sends both requests again, so two of each are counted.
        using (Game game = new Game(Master91.Replace("\"91\"", "\"iOS_TXWY\"")).Put("mpassport.php/Login", Master.Replace("NEW", "false")).Start())
        {
            game.Act("OnClickUDIDLogin");
            Assert.Equal("update", Application.loadedLevelName);
            GameClient.Instance.LoadScene("login");
            game.Run().Act("OnClickUDIDLogin");
            Assert.Equal(2, game.Requests("mpassport.php?do=Login").Length);
            Assert.Equal(2, game.Requests("login.php?do=PassportLogin").Length);
        }
    }

    [Fact]
    public void OnlineConfigFollowsTheChannelOrDefault()
    {
        // Entries keyed by channel use the client's UmengChannel "standin" where present and
        // "default" otherwise. HttpTimeout sets both timeouts in seconds, and the UpdateApp appver
        // 1.10.0, against the shown client version 1.2.0, comes with the updateTxt2 box asserted
        // last.
        string config = "{\"status\":1,\"data\":{\"UpdateApp\":{\"standin\":{\"appver\":\"1.10.0\",\"url\":\"http://app.example/a.apk\",\"update\":1}},"
            + "\"PaySwitch\":{\"alipay\":0,\"mspay\":1,\"mspay_warning\":1},\"HttpTimeout\":{\"http\":7,\"battle\":20},"
            + "\"Lv6Chat\":{\"standin\":{\"style\":1},\"default\":{\"style\":0}},\"GiftCode\":{\"default\":{\"style\":0}},"
            + "\"GuideBattle\":{\"default\":{\"style\":2}},\"Activities\":{\"standin\":{\"style\":0},\"default\":{\"style\":1}}}}";
        using (Game game = new Game().Put("onlieconfig.php/GetConfig", config).Start())
        {
            // GetConfig goes by GET to its own https host, not to the passport.
            Assert.Single(game.Requests("GET https://channel.gameconfig.example/sdk/onlieconfig.php?do=GetConfig"));
            OnlineConfig online = Singleton<OnlineConfig>.Instance;
            Assert.False(online.OpenAliPay);
            Assert.True(online.OpenMSPay);
            Assert.True(online.ShowMSWarning);
            Assert.Equal(7f, HttpClient.Instance.Timeout);
            Assert.Equal(20f, HttpClient.Instance.BattleTimeout);
            Assert.False(online.LimitLv6Chat);
            Assert.True(online.LimitGiftCode);
            Assert.Equal(2, online.GuideBattle);
            Assert.False(online.LimitActivities);
            Assert.Equal(Game.S("updateTxt2"), game.Boxes<Agree_Cancel_MsgBox>().Single().m_labelInfo.text);
        }
        using (Game game = new Game().Start())
        {
            // With the reply file gone, one Refresh must send four GetConfig requests, written as
            // 1 + 3.
            System.IO.File.Delete(System.IO.Path.Combine(game.Server.DataDir, "onlieconfig.php", "GetConfig.json"));
            int before = game.Requests("onlieconfig.php?do=GetConfig").Length;
            Singleton<OnlineConfig>.Instance.Refresh();
            game.Run();
            Assert.Equal(1 + 3, game.Requests("onlieconfig.php?do=GetConfig").Length - before);
        }
    }

    [Fact]
    public void LogoutClearsTheAccountAndReturnsToTheLoginScreen()
    {
        using (Game game = new Game().Start())
        {
            game.Act("OnClickUDIDLogin");
            // Logout removes the game key, the SPP_User preference and the user info, then returns
            // to the login scene with LoginRegisterUI on top.
            Assert.True(UserPassportData.hasLoginGameKey());

            GameClient.Instance.Logout();
            game.Run();

            Assert.False(UserPassportData.hasLoginGameKey());
            Assert.False(PlayerPrefs.HasKey("SPP_User"));
            Assert.Null(UserData.Instance.Info);
            Assert.Equal("login", Application.loadedLevelName);
            Assert.Equal("LoginRegisterUI", UISystem.Instance.Top.name);
        }
    }
}
