using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// Crystal recycling: the bag's goods that can be given back for points
/// (Global.Data.roleData.GoodsDataList); Close raises ID -1.
/// </summary>
public class JiFenHuiShouPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddButton("Close", -1);
    }

    public void InitPartData()
    {
        Global.ShowTextList(this, "Goods", Global.GetGoodsTexts(Global.Data.roleData.GoodsDataList));
    }
}
