using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// Meditation: Start asks the server to begin meditating and closes (ID 0), ChongZhi raises ID 1
/// (recharge), Close raises ID 0.
/// </summary>
public class MingXiangPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddChild<GButton>("Start").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            GameInstance.Game.SpriteStartMeditateCmd(1);
            Notify(0);
        };
        AddButton("ChongZhi", 1);
        AddButton("Close", 0);
    }
}
