using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// Who holds the royal city: the guild and its leader, the king (from the server).
/// </summary>
public class FamilyHangChengPart : UserControl
{
    private UILabel ownerLabel, kingLabel;

    public void InitPartData()
    {
        ownerLabel = ownerLabel ?? AddChild<UILabel>("Owner");
        kingLabel = kingLabel ?? AddChild<UILabel>("King");
    }

    /// <summary>
    /// Asks who holds the city; NotifyHuangDiBHInfo shows it.
    /// </summary>
    public void GetNewData()
    {
        GameInstance.Game.SpriteGetHuangDiBHInfo();
    }

    /// <summary>
    /// The guild holding the city (bhid 0 or less: nobody) and its king.
    /// </summary>
    public void NotifyHuangDiBHInfo(int bhid, string bhName, string huangDiName)
    {
        ownerLabel.text = bhid > 0 ? bhName : Global.GetLang("No guild holds the royal city");
        kingLabel.text = bhid > 0 ? huangDiName : string.Empty;
    }
}
