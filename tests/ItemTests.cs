/*
 * Checks three HUD widgets on bare GameObjects with no game running: the value bar, the award icon
 * and the PVP attribute row. Each is driven through its setter and read back from its sprites and
 * labels.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
    [Fact]
    public void BarScalesItsFrontToTheShareOfInitBarMaxAndWritesCurOverMax()
    {
        var bar = new GameObject("bar").AddComponent<BAR>();
        bar.InitBarMax = 200;
        // The front scales to current over max, times InitBarMax: 30 / 120 is 0.25, and 0.25 × 200
        // gives 50.
        bar.SetValue(30, 120);
        Assert.Equal(50f, bar.m_FRONT.transform.localScale.x);
        Assert.Equal("30/120", bar.m_txt.text);
    }

    [Fact]
    public void BarWithoutItsSpritesKeepsTheValuesAndDrawsNothing()
    {
        var bar = new GameObject("bar").AddComponent<BAR>();
        // With the background sprite gone, the value is still stored but the label stays empty.
        bar.m_BG = null;
        bar.SetValue(5, 10);
        Assert.Equal(5, bar.current);
        Assert.Equal("", bar.m_txt.text);
    }

    [Theory]
    [InlineData(AwardSmallIcon.IconType.Zaohua, "xinghun")]
    [InlineData(AwardSmallIcon.IconType.Exp, "exp")]
    [InlineData(AwardSmallIcon.IconType.Jinbi, "bindmoney")]
    public void AwardIconPicksTheSpriteByTypeAndWritesTheValue(AwardSmallIcon.IconType type, string sprite)
    {
        var icon = new GameObject("icon").AddComponent<AwardSmallIcon>();
        icon.SetData(new AwardSmallIconData(type, 1500));
        Assert.Equal(sprite, icon.m_Sprite.spriteName);
        Assert.Equal("1500", icon.m_Label.text);
    }

    [Fact]
    public void AwardIconIgnoresOtherData()
    {
        var icon = new GameObject("icon").AddComponent<AwardSmallIcon>();
        icon.SetData(new AwardSmallIconData(AwardSmallIcon.IconType.Exp, 7));
        // A payload that is not award data leaves the icon holding no data, while the sprite of
        // the last award stays.
        icon.SetData("not an award");
        Assert.Null(icon.GetData());
        Assert.Equal("exp", icon.m_Sprite.spriteName);
    }

    [Theory]
    [InlineData("0.25", "0.5", "50%", "up", true)]
    [InlineData("0.5", "0.25", "25%", "down", true)]
    [InlineData("0.5", "0.5", "50%", null, false)]
    [InlineData("0.5", "", "", null, false)]
    public void PvpItemShowsPercentAndTheArrow(string oldValue, string newValue, string newText, string arrow, bool arrowShown)
    {
        var item = new GameObject("item").AddComponent<PVPAddAttItem>();
        // The array is title, old value, new value. A rise shows the up arrow and a fall the down
        // one. An equal new value hides the arrow, and an empty one hides it and leaves the label
        // blank.
        item.SetValue(new[] { "Attack", oldValue, newValue });
        Assert.Equal("Attack", item.m_LbTitle.text);
        Assert.Equal(newText, item.m_LbNew.text);
        Assert.Equal(arrowShown, item.m_SpArrow.gameObject.activeSelf);
        if (arrowShown) Assert.Equal(arrow, item.m_SpArrow.spriteName);
    }
}
