using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The refining window: a button per refining of Config/Lianzhi.xml that asks the server for it
/// (magic crystal or blessing exchange); the close button raises IDType 0.
/// </summary>
public class LianzhiPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddButton("CloseButton", 0, 0);
    }

    /// <summary>
    /// Shows the refinings that give the reward type, all of them for -1.
    /// </summary>
    public void InitPartData(int rewardType)
    {
        foreach (XElement item in Global.LoadXml("Config/Lianzhi").Elements("Item"))
        {
            if (rewardType != -1 && (int)item.Attribute("RewardType") != rewardType)
            {
                continue;
            }
            int id = (int)item.Attribute("ID");
            GButton button = AddChild<GButton>("Item" + id);
            button.gameObject.AddComponent<UILabel>().text = (string)item.Attribute("Title");
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e) { GameInstance.Game.SpriteGetExchangeMoJingAndQiFuCmd(id); };
        }
    }
}
