using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The handbook: each link of Config/BaoDian.xml, a button raising its ID with its window as Title
/// once the role's level reaches it, else the level it opens at; the close button raises IDType -10.
/// </summary>
public class BaoDianPart : UserControl
{
    protected override void InitializeComponent()
    {
        foreach (XElement link in Global.LoadXml("Config/BaoDian").Elements("Link"))
        {
            DPSelectedItemEventArgs pick = new DPSelectedItemEventArgs { ID = (int)link.Attribute("ID"), Title = (string)link.Attribute("Title") };
            int level = (int)link.Attribute("Level");
            if (Global.Data.roleData.Level < level)
            {
                AddChild<UILabel>("Link" + pick.ID).text = string.Format("{0} (level {1})", pick.Title, level);
                continue;
            }
            GButton button = AddChild<GButton>("Link" + pick.ID);
            button.gameObject.AddComponent<UILabel>().text = pick.Title;
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                if (null != DPSelectedItem)
                {
                    DPSelectedItem(this, pick);
                }
            };
        }
        AddButton("CloseButton", 0, -10);
    }
}
