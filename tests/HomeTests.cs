/*
 * Checks two home screens against the data files the Game copies in: the achievements list, and a
 * card slot in its empty, active and inactive states. Each check builds its own Game, logs in by
 * UDID and opens the layer by path. A second Game in the first test shows that a failed fetch
 * leaves nothing open.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void AchievementsListRewardsNamesAndTheUsersProgress()
    {
        using (Game game = new Game().Start().Act("OnClickUDIDLogin").Open("Achieve/AchieveIterface"))
        {
            AchieveIterface layer = game.Layer<AchieveIterface>();
            AchieveRecord[] rows = layer.m_objListGrids.GetComponentsInChildren<AchieveRecord>();
            // Row names, titles, reward icons, amounts and textures are compared by row position,
            // so these arrays must all keep this order.
            Assert.Equal(new[] { "000000000003", "00000001", "00000002" }, rows.Select(r => r.name).ToArray());
            Assert.Equal(new[] { "S-Maze Master", "D-Collector", "First Win" }, rows.Select(r => r.m_objRecordName.text).ToArray());
            Assert.Equal(new[] { "icon_dimond_2", "icon_coin_2", "icon_dimond_2" }, rows.Select(r => r.m_objAward_icon.spriteName).ToArray());
            Assert.Equal(new[] { "x100", "x500", "x20" }, rows.Select(r => r.m_objAward.text).ToArray());
            Assert.Equal(new[] { "3", "1", "2" }, rows.Select(r => r.m_objTex.mainTexture.name).ToArray());
            // Only the first two rows show progress. An unreached row gets the gray_short
            // background and the third row hides its amount label.
            Assert.Equal(new[] { "Reached", "Not yet" }, rows.Take(2).Select(r => r.m_objStatus.text).ToArray());
            Assert.Equal(new[] { "50/50", "4/10" }, rows.Take(2).Select(r => r.m_objAmount.text).ToArray());
            Assert.Equal("gray_short", rows[1].m_objBackground.spriteName);
            Assert.False(rows[2].m_objAmount.gameObject.activeSelf);
            // The counter reads 1 of 3, matching the single row marked Reached.
            Assert.Equal("1/3", layer.m_labelCnt.text);

            game.Act("OnClickHelp");
            Assert.Equal(Game.S("help_17"), layer.GetComponentInChildren<HelpInfoUI>().m_labelText.text);
        }
        // A status 0 reply to GetAchievement leaves no layer on top, so the screen does not open
        // on a server error.
        using (Game game = new Game().Put("achievement.php/GetAchievement", "{\"status\":0,\"message\":\"busy\"}").Start().Act("OnClickUDIDLogin").Open("Achieve/AchieveIterface"))
        {
            Assert.Null(UISystem.Instance.Top);
        }
    }

    [Fact]
    public void CardElementShowsEmptyActiveAndOwnedSlotsAndOpensDetails()
    {
        using (Game game = new Game().Start())
        {
            CardInfo card = Singleton<CardDataBase>.Instance.GetCardForID("5");
            CardElement slot = (Object.Instantiate(Resources.Load("GUI/CardBook/CardElement")) as GameObject).GetComponent<CardElement>();
            slot.Init(card);
            // The slot holds four star children even when empty; Init keeps the stars and the
            // accomplished mark hidden and shows the empty frame.
            Assert.Equal(4, slot.m_StarNumManager.transform.childCount);
            Assert.False(slot.m_StarNumManager.gameObject.activeSelf);
            Assert.False(slot.m_sprAccomplish.gameObject.activeSelf);
            Assert.Equal("fuwen_kuang_empty", slot.m_uiHeaderSprite.spriteName);

            // Active with true shows the texture named by the card id, the stars and the mark.
            // With false the frame becomes the gray empty sprite.
            slot.Active(card, true);
            Assert.Equal("5", slot.m_uitexCardTex.mainTexture.name);
            Assert.True(slot.m_StarNumManager.gameObject.activeSelf);
            Assert.True(slot.m_sprAccomplish.gameObject.activeSelf);

            slot.Active(card, false);
            Assert.Equal("fuwen_kuang_empty_gray", slot.m_uiHeaderSprite.spriteName);

            // Clicking the card opens one TiptopCardDetails box titled with card 5's name.
            slot.SendMessage("OnClickCard");
            Assert.Equal("Fire Drake", game.Boxes<TiptopCardDetails>().Single().m_labelName.text);
        }
    }
}
