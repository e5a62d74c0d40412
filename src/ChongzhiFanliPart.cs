using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The recharge rebate of the server's first six days: its period, and the buttons to the silver
/// (IDType 0) and to the feedback activities (IDType 1).
/// </summary>
public class ChongzhiFanliPart : UserControl
{
    private UILabel timeLabel;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Desc").text = Global.GetLang("Recharge in these days and get part of it back");
        timeLabel = AddChild<UILabel>("Time");
        AddButton("YinLiangBtn", 0, 0);
        AddButton("HuiKuiBtn", 0, 1);
    }

    public void InitPartData()
    {
        timeLabel.text = StringUtil.substitute("{0} - {1}", Global.GetHuodongTimeStr(0, 0, 0, 0), Global.GetHuodongTimeStr(5, 23, 59, 59));
    }
}
