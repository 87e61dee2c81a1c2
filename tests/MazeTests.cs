/*
 * Tests drive the maze screen through a scripted Game: each test starts the game, logs in, opens
 * the map and enters a maze, then checks the MazeShow layer's labels, sprites and positions
 * together with the maze.php requests that were sent. A reply set with Put for a path is what the
 * game receives for that call, so the Floor template lets a test choose the finish flag and item
 * list. Requests returns the recorded request strings matching a prefix, which is how the tests
 * count and inspect server calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTests
{
    /// <summary>
    /// Reply template in which FINISH and ITEMS are replaced with a JSON boolean and array before
    /// use, e.g. "true" and "[4,0,100,0,5]"; the two-layer total comes from TotalLayer, so floor
    /// labels read "x/2".
    /// </summary>
    private const string Floor = "{\"status\":1,\"data\":{\"TotalLayer\":2,\"BoxNum\":1,\"RemainBoxNum\":1,\"MonsterNum\":1,\"RemainMonsterNum\":1,\"Map\":{\"IsFinish\":FINISH,\"Items\":ITEMS}}}";

    /// <summary>
    /// The order matters: login comes before the main interface, which comes before the map UI;
    /// every step returns the same Game so callers keep chaining.
    /// </summary>
    private static Game Map(Game game)
    {
        return game.Start().Act("OnClickUDIDLogin").Open("MainInterface/MainInterface").Open("MapStage/MapUI");
    }

    /// <summary>
    /// Find returns null for an item node that has been removed, so this helper throws on a removed
    /// item; the test checks removal with Find directly instead.
    /// </summary>
    private static string Sprite(MazeShow show, string item)
    {
        return show.m_pobjMaze.transform.Find(item + "/m_pobjSprite").GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void MazeFloorShowsCountsAndItemsAndAFightRaisesTheCount()
    {
        // No reply is overridden here, so counts and items come from the Game's default maze data.
        using (Game game = Map(new Game()).Act("OnClickMaze 13"))
        {
            MazeShow show = game.Layer<MazeShow>();
            Assert.Single(game.Requests("maze.php?do=Info"), r => r.Contains("MapStageId=3&Layer=1"));
            Assert.Equal("1/3", show.m_pobjLabelFloor.text);
            Assert.Equal("0/2", show.m_pobjLabelTreasure.text);
            Assert.Equal("0/3", show.m_pobjLabelMob.text);
            Assert.True(show.m_pobjDoor.gameObject.activeSelf);
            Assert.Equal("Crossing3_3", show.m_pobjName.stringID);
            Assert.Equal("treasure_close", Sprite(show, "Item02"));
            Assert.Equal("chess_piece_monster", Sprite(show, "Item04"));
            Assert.Equal("upstairs", Sprite(show, "Item14"));
            Assert.Equal("VIP4", Sprite(show, "Player"));
            // Depths rise from monster sprite to swords to player, so the player is drawn above
            // the monster it stands next to.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { "Item04/m_pobjSprite", "Item04/m_pobjSwords", "Player/m_pobjSprite" }
                .Select(p => show.m_pobjMaze.transform.Find(p).GetComponent<UISprite>().depth));

            // Clicking a box starts a battle for item index 2; afterwards the treasure count goes
            // from 0/2 to 1/2 and the node is gone.
            game.Act("OnClick Item02");
            Assert.Contains("ItemIndex=2&manual=1", game.Requests("maze.php?do=Battle").Single());
            Assert.Equal("1/2", show.m_pobjLabelTreasure.text);
            Assert.Null(show.m_pobjMaze.transform.Find("Item02"));
            game.Act("OnClick Item04");
            Assert.Equal("1/3", show.m_pobjLabelMob.text);
        }
    }

    [Fact]
    public void StairsChangeFloorsWithinBoundsAndAFailedReplyGoesBack()
    {
        // The overridden Info reply answers every Info request, including the layer 2 one, so the
        // floor total stays 2.
        using (Game game = Map(new Game().Put("maze.php/Info", Floor.Replace("FINISH", "true").Replace("ITEMS", "[4,0,100,0,5]"))).Act("OnClickMaze 13"))
        {
            MazeShow show = game.Layer<MazeShow>();
            Assert.Equal("braizer", Sprite(show, "Item02"));
            Assert.Equal(Vector3.zero, show.m_pobjMaze.transform.Find("Player").localPosition);

            // The layer change is seen only after clicking Item04 following DownStairs; on the
            // last layer the door is hidden.
            show.DownStairs();
            game.Act("OnClick Item04");
            Assert.Contains("Layer=2", game.Requests("maze.php?do=Info").Last());
            Assert.Equal("2/2", show.m_pobjLabelFloor.text);
            Assert.False(show.m_pobjDoor.gameObject.activeSelf);

            // Three Info requests in all: the first layer, layer 2, then back to layer 1, where
            // the player now starts at (480,0,0) instead of the origin.
            show.UpStairs();
            game.Act("OnClick Item00");
            Assert.Equal(3, game.Requests("maze.php?do=Info").Length);
            Assert.Equal("1/2", show.m_pobjLabelFloor.text);
            Assert.Equal(new Vector3(480, 0, 0), show.m_pobjMaze.transform.Find("Player").localPosition);

            // A status 0 reply makes the next floor load fail; once Run finishes the pending work,
            // the maze is closed and MapUI is on top again.
            game.Put("maze.php/Info", "{\"status\":0,\"message\":\"Maze closed\"}");
            show.UpStairs();
            game.Run();
            Assert.Equal("MapUI", UISystem.Instance.Top.name);
        }
    }

    [Fact]
    public void MysticMazeAsksItsOwnInfo()
    {
        // Without a stage argument the click opens the mystic maze, which uses its own info
        // request and title string.
        using (Game game = Map(new Game()).Act("OnClickMaze"))
        {
            Assert.Contains("Layer=1", game.Requests("maze.php?do=MysticMazeInfo").Single());
            Assert.Equal(Game.S("Crossing_mysticmaze_1"), game.Layer<MazeShow>().m_pobjName.text);
        }
    }
}
