using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The login gift of the server's first DengluDaliDays days: how many days the role has logged in
/// (roleData.LoginNum) and a button Day1, Day2 … per day that asks the server for that day's gift.
/// </summary>
public class DengluDaliPart : UserControl
{
    private UILabel loginLabel;

    protected override void InitializeComponent()
    {
        InitPartSize(360, 240);
        loginLabel = AddChild<UILabel>("LoginNum");
        for (int day = 1; day <= Global.GetSystemParamIntByName("DengluDaliDays"); day++)
        {
            int whichOne = day;
            AddChild<GButton>("Day" + day).MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                GameInstance.Game.SpriteGetLimitTimeLoginGift(whichOne);
            };
        }
    }

    public void InitPartData()
    {
        loginLabel.text = StringUtil.substitute("Logged in on {0} days", Global.Data.roleData.LoginNum);
    }
}
