/*
 * Drives the auto-maze screen end to end: each test stages canned server replies with Put, logs
 * in, opens the main interface and map, and starts auto-maze on stage 13. It then checks the
 * result rows, the requests sent, the boxes shown and the user's energy. Put can be called again
 * mid-test to change a later reply, which is how the retry tests switch from a failure to a
 * success.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AutoMazeTests
{
    /// <summary>
    /// Two floors whose items are 5, 2, 0 and 3 at indexes 0 to 3; the first test expects index 2
    /// (value 0) to be skipped and the others fought in the order 1, 3, 0.
    /// </summary>
    private const string Floor = "{\"status\":1,\"data\":{\"TotalLayer\":2,\"Map\":{\"IsFinish\":false,\"Items\":[5,2,0,3]}}}";
    /// <summary>
    /// LEVEL and CLEAR are replaced per test: CLEAR 1 makes the Clear block count as a cleared
    /// floor, and 13 is the level the second test uses for its level-up case.
    /// </summary>
    private const string Won = "{\"status\":1,\"data\":{\"Win\":1,\"ExtData\":{\"Award\":{\"Coins\":120,\"Exp\":30,\"CardId\":5},"
        + "\"User\":{\"Exp\":1530,\"PrevExp\":1000,\"NextExp\":2000,\"Level\":LEVEL},\"Clear\":{\"IsClear\":CLEAR,\"Coins\":200,\"CardId\":7}}}}";

    private static Game Auto(Game game)
    {
        return game.Put("maze.php/Info", Floor).Start().Act("OnClickUDIDLogin").Open("MainInterface/MainInterface")
            .Open("MapStage/MapUI").Act("OnClickAutoMaze 13");
    }

    private static AutoMazeResult[] Rows(Game game)
    {
        return game.Layer<AutoMazeInterface>().m_pobjBattleList.GetComponentsInChildren<AutoMazeResult>();
    }

    [Fact]
    public void StartFightsEveryEnemyFloorByFloorBossLastUntilTheLastFloor()
    {
        using (Game game = Auto(new Game().Put("maze.php/Battle", Won.Replace("LEVEL", "12").Replace("CLEAR", "0"))))
        {
            game.Act("OnStartBattle");

            AutoMazeResult[] rows = Rows(game);
            Assert.Equal(new[] { "Treasure", "Monster", "Floor boss", "Treasure", "Monster", "Floor boss" }, rows.Select(r => r.m_pobjEnemy.text).ToArray());
            // Only the first floor's three fights are matched, so each floor is expected to fight
            // Treasure, then Monster, then the boss last.
            Assert.Equal(new[] { "ItemIndex=1", "ItemIndex=3", "ItemIndex=0" }, game.Requests("maze.php?do=Battle").Take(3).Select(r => System.Text.RegularExpressions.Regex.Match(r, "ItemIndex=\\d+").Value).ToArray());
            Assert.All(rows, r => Assert.Equal("120", r.m_pobjCoins.text));
            Assert.All(rows, r => Assert.Equal("30", r.m_pobjExp.text));
            Assert.All(rows, r => Assert.Equal("Card:Fire Drake ", r.m_pobjAward.text));
            // Two Info requests, one per floor of TotalLayer 2.
            Assert.Equal(2, game.Requests("maze.php?do=Info").Length);
            // The expected energy is 40 − 2·6 = 28, two for each of the six rows.
            Assert.Equal(40 - 2 * 6, UserData.Instance.Info.Energy);
            AutoMazeInterface auto = game.Layer<AutoMazeInterface>();
            Assert.False(auto.m_pobjPause.gameObject.activeSelf);
            Assert.False(auto.m_pobjContinue.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AClearedFloorShowsItsBonusesThenTheSuccessBoxAndALevelUpAsksUserInfo()
    {
        using (Game game = Auto(new Game().Put("maze.php/Battle", Won.Replace("LEVEL", "13").Replace("CLEAR", "1"))))
        {
            int userInfo = game.Requests("user.php?do=GetUserinfo").Length;
            Program.Act("OnStartBattle");
            while (game.Boxes<BonusShow>().Length == 0) PlayerLoop.RunFrame();
            // Exp shows +0 because the Clear block has no Exp, and card 7 comes from that block,
            // not from the Award.
            Assert.Equal("Coins +200, Exp +0\nCard: Moon Archer", game.Boxes<BonusShow>()[0].m_labelBonus.text);
            game.Boxes<BonusShow>()[0].SendMessage("OnClickClose");
            game.Frames(2);
            Assert.Contains(game.Boxes<Agree_Cancel_MsgBox>(), b => b.m_labelInfo.text == Game.S("mazeChallengeSuccess"));
            game.Run();
            Assert.True(game.Requests("user.php?do=GetUserinfo").Length > userInfo);
        }
    }

    [Fact]
    public void LossAndClearedMazePauseAndContinueRetriesTheSameRow()
    {
        using (Game game = Auto(new Game().Put("maze.php/Battle", "{\"status\":1,\"data\":{\"Win\":0}}")))
        {
            // A status-0 Info reply gives an error box that is closed before the normal floor is
            // restored and the battle is started again.
            game.Put("maze.php/Info", "{\"status\":0,\"message\":\"Busy\",\"type\":\"1\"}").Act("OnStartBattle").Act("OnClickClose");
            game.Put("maze.php/Info", Floor).Act("OnStartBattle");
            // Both Info requests ask for Layer=1, so the retry stays on the floor where the loss
            // happened.
            Assert.Equal(new[] { "Layer=1", "Layer=1" }, game.Requests("maze.php?do=Info").Select(r => System.Text.RegularExpressions.Regex.Match(r, "Layer=\\d+").Value).ToArray());
            AutoMazeInterface auto = game.Layer<AutoMazeInterface>();
            Assert.Single(Rows(game));
            Assert.True(Rows(game)[0].m_pobjTexLoose.gameObject.activeSelf);
            Assert.True(auto.m_pobjContinue.gameObject.activeSelf);

            // A cleared-maze refusal adds no row: the same row shows the warning, and Continue
            // stays visible.
            game.Put("maze.php/Battle", "{\"status\":0,\"message\":\"The maze is cleared\",\"type\":\"4\"}");
            game.Act("OnStartBattle");
            Assert.Single(Rows(game));
            Assert.Equal(2, game.Requests("maze.php?do=Battle").Length);
            Assert.Equal(Game.S("clearMazeWarning"), Rows(game)[0].m_pobjCounting.text);
            Assert.True(auto.m_pobjContinue.gameObject.activeSelf);

            game.Act("OnPauseBattle");
            Assert.Equal(2, game.Requests("maze.php?do=Battle").Length);
        }
    }
}
