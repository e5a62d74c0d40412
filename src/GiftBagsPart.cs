using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The gift bags at their page: 4 the recharge gift of the role's BigAwardID, 5 the event gift of its
/// SongLiID, taken with the gift code typed in Code. LingQuBtn asks the server for the page's gift.
/// </summary>
public class GiftBagsPart : UserControl
{
    private int page;
    private UILabel titleLabel;
    private UIInput codeInput;

    protected override void InitializeComponent()
    {
        InitPartSize(360, 240);
        titleLabel = AddChild<UILabel>("Title");
        codeInput = AddChild<UIInput>("Code");
        AddChild<GButton>("LingQuBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            if (4 == page)
            {
                GameInstance.Game.SpriteGetBigGift(0);
            }
            else if (5 == page)
            {
                GameInstance.Game.SpriteGetSongLiGift(codeInput.text);
            }
        };
    }

    public void InitPartData(int page)
    {
        this.page = page;
        titleLabel.text = Global.GetLanguagesByName(4 == page ? "PlayZone_GameCtrl_RechargeGift" : "PlayZone_GameCtrl_EventGifts");
        codeInput.gameObject.SetActive(5 == page);
    }
}
