using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The activities of one page (0 the new-server gifts, 1 the feedback activities): the title and
/// the items of that page in Config/HuoDong.xml.
/// </summary>
public class HuoDongPart : UserControl
{
    private UILabel titleLabel;

    protected override void InitializeComponent()
    {
        InitPartSize(420, 300);
        titleLabel = AddChild<UILabel>("Title");
    }

    public void InitPartData(int page)
    {
        List<string> items = new List<string>();
        XElement xml = Global.LoadXml("Config/HuoDong") ?? new XElement("HuoDongs");
        foreach (XElement huoDong in xml.Elements("HuoDong"))
        {
            if ((int)huoDong.Attribute("Page") == page)
            {
                titleLabel.text = (string)huoDong.Attribute("Title");
                foreach (XElement item in huoDong.Elements("Item"))
                {
                    items.Add((string)item.Attribute("Text"));
                }
            }
        }
        Global.ShowTextList(this, "Items", items);
    }
}
