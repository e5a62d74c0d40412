using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The errors the client met (Global.Data.AppErrMessages), one label each.
/// </summary>
public class AppErrMessagePart : UserControl
{
    public void InitPartData()
    {
        Global.ShowTextList(this, "Messages", Global.Data.AppErrMessages);
    }
}
