using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The rules of the flag war and the guild's battle flag (its name and level, from the server).
/// </summary>
public class ZhengDuoGuizePart : UserControl
{
    private UILabel flagLabel;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Rules").text = Global.GetLanguagesByName("ZhengDuoGuizePart_Rules");
        flagLabel = AddChild<UILabel>("Flag");
    }

    /// <summary>
    /// Asks for the guild's flag; NotifyBangQiInfo shows it.
    /// </summary>
    public void GetNewData(int bhid)
    {
        flagLabel.text = string.Empty;
        GameInstance.Game.SpriteGetBangQiInfo(bhid);
    }

    public void NotifyBangQiInfo(string qiName, int qiLevel)
    {
        flagLabel.text = StringUtil.substitute("{0}  Lv.{1}", qiName, qiLevel);
    }
}
