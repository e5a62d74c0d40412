using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The escort: the escort the role is on (Global.Data.roleData.MyYaBiaoData); TouBao (insure it)
/// raises ID 0.
/// </summary>
public class YabiaoPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddChild<UILabel>("YaBiaoID");
        AddButton("TouBao", 0);
    }

    public void InitPartData()
    {
        var yaBiao = Global.Data.roleData.MyYaBiaoData;
        transform.Find("YaBiaoID").GetComponent<UILabel>().text = null == yaBiao ? "" : yaBiao.YaBiaoID.ToString();
    }
}
