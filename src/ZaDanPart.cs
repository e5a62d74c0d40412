using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The treasure house of golden eggs: the role's egg points (Global.Data.ZaJinDanJiFen, asked of the
/// server by InitPartData) and CangKuBtn (ID 0) to the storage of the goods won.
/// </summary>
public class ZaDanPart : UserControl
{
    private UILabel jiFenLabel;

    protected override void InitializeComponent()
    {
        InitPartSize(360, 240);
        jiFenLabel = AddChild<UILabel>("JiFen");
        AddButton("CangKuBtn", 0);
    }

    public void InitPartData()
    {
        RefreshJiFen();
        GameInstance.Game.SpriteGetZaJinDanJiFen();
    }

    public void RefreshJiFen()
    {
        jiFenLabel.text = StringUtil.substitute("Points {0}", Global.Data.ZaJinDanJiFen);
    }
}
