using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The trial tower: a button per floor of Config/ShiLianTa.xml that enters the floor's dungeon and
/// raises ID 1 to close; the close button raises ID 1 too.
/// </summary>
public class ShiLianTaPart : UserControl
{
    private void Start()
    {
        ShowBodyBackground();
    }

    public void InitPartData()
    {
        foreach (XElement floor in Global.LoadXml("Config/ShiLianTa").Elements("Floor"))
        {
            int fuBenID = (int)floor.Attribute("FuBenID");
            GButton button = AddChild<GButton>("Floor" + (int)floor.Attribute("ID"));
            button.gameObject.AddComponent<UILabel>().text = "Floor " + (int)floor.Attribute("ID");
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                GameInstance.Game.SpriteEnterFuBen(fuBenID);
                Notify(1);
            };
        }
        AddButton("CloseButton", 1);
    }
}
