using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The micro-client gift and whether it is taken (roleData.WeiDuanHaoLiTaskID); LingQuBtn asks the
/// server for it and raises ID 1, which hides the gift's icon.
/// </summary>
public class WeiDuanHaoLiPart : UserControl
{
    private UILabel stateLabel;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Desc").text = Global.GetLang("Play through the micro client and take its gift");
        stateLabel = AddChild<UILabel>("State");
        AddChild<GButton>("LingQuBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            GameInstance.Game.SpriteGetWLoginGift(0);
            Notify(1);
        };
    }

    public void InitPartData()
    {
        stateLabel.text = Global.GetLang(Global.Data.roleData.WeiDuanHaoLiTaskID > 0 ? "Taken" : "Not taken");
    }
}
