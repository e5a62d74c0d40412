using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The interaction menu: a button per action of Config/Interaction.xml, raising IDType 2 with the
/// action's title for the scene to do; the close button raises IDType 1.
/// </summary>
public class InteractionPart : UserControl
{
    protected override void InitializeComponent()
    {
        XElement xml = Global.LoadXml("Config/Interaction");
        if (null != xml)
        {
            foreach (XElement item in xml.Elements("Item"))
            {
                string title = (string)item.Attribute("Title");
                AddChild<GButton>(title).MouseLeftButtonUp = delegate(object s, MouseEvent e)
                {
                    if (null != DPSelectedItem)
                    {
                        DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = 2, Title = title });
                    }
                };
            }
        }
        AddButton("CloseButton", 0, 1);
    }
}
