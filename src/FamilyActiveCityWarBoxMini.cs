using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The small box of the guild city war on its map: the guild holding the territory and the time left,
/// asked from the server when the box is made.
/// </summary>
public class FamilyActiveCityWarBoxMini : UserControl
{
    private UILabel holderLabel, timeLabel;

    protected override void InitializeComponent()
    {
        holderLabel = AddChild<UILabel>("Holder");
        timeLabel = AddChild<UILabel>("TimeLeft");
        GameInstance.Game.SpriteGetLingDiMapInfoData();
    }

    /// <summary>
    /// The guild holding the territory (empty: nobody) and the seconds until the war ends.
    /// </summary>
    public void NotifyLingDiMapInfo(string bhName, int secondsLeft)
    {
        holderLabel.text = string.IsNullOrEmpty(bhName) ? Global.GetLang("Nobody holds the territory") : bhName;
        timeLabel.text = StringUtil.substitute("{0}:{1}", secondsLeft / 60, (secondsLeft % 60).ToString("00"));
    }
}
