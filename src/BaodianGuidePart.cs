using System.Linq;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The guide window: its title and a button per link of Config/BaoDian.xml. A link raises its ID
/// with its window as Title, or IDType 2 with the reason as CountdownInfo while the role's level is
/// below the link's; the close button raises IDType -10.
/// </summary>
public class BaodianGuidePart : UserControl
{
    public enum GuideType
    {
        NeedJinbi,
    }

    /// <summary>
    /// Shows the guide of the type, with the given links (IDs joined by ',') and title in place of
    /// its own when they are not empty.
    /// </summary>
    public void SetWindowType(GuideType type, string links, string title)
    {
        XElement xml = Global.LoadXml("Config/BaoDian");
        XElement guide = xml.Elements("Guide").First(g => (string)g.Attribute("Type") == type.ToString());
        AddChild<UILabel>("Title").text = string.IsNullOrEmpty(title) ? (string)guide.Attribute("Title") : title;
        foreach (int id in Global.String2IntArray(string.IsNullOrEmpty(links) ? (string)guide.Attribute("Links") : links, ','))
        {
            XElement link = xml.Elements("Link").First(l => (int)l.Attribute("ID") == id);
            string linkTitle = (string)link.Attribute("Title");
            int level = (int)link.Attribute("Level");
            GButton button = AddChild<GButton>("Link" + id);
            button.gameObject.AddComponent<UILabel>().text = linkTitle;
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                DPSelectedItemEventArgs pick = new DPSelectedItemEventArgs { ID = id, Title = linkTitle };
                if (Global.Data.roleData.Level < level)
                {
                    pick.IDType = 2;
                    pick.CountdownInfo = string.Format("{0} opens at level {1}.", linkTitle, level);
                }
                if (null != DPSelectedItem)
                {
                    DPSelectedItem(this, pick);
                }
            };
        }
        AddButton("CloseButton", 0, -10);
    }
}
