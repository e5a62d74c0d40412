using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The daily must-do list: each link of Config/BaoDian.xml with a DayNum, how often it was done
/// today (Global.Data.DailyDoneNums) and a button raising its ID with its window as Title; the close
/// button raises ID -1.
/// </summary>
public class MeiRiBiZuoPart : UserControl
{
    protected override void InitializeComponent()
    {
        foreach (XElement link in Global.LoadXml("Config/BaoDian").Elements("Link"))
        {
            if (null == link.Attribute("DayNum"))
            {
                continue;
            }
            DPSelectedItemEventArgs pick = new DPSelectedItemEventArgs { ID = (int)link.Attribute("ID"), Title = (string)link.Attribute("Title") };
            int done;
            Global.Data.DailyDoneNums.TryGetValue(pick.ID, out done);
            GButton button = AddChild<GButton>("Link" + pick.ID);
            button.gameObject.AddComponent<UILabel>().text = string.Format("{0} {1}/{2}", pick.Title, done, (int)link.Attribute("DayNum"));
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                if (null != DPSelectedItem)
                {
                    DPSelectedItem(this, pick);
                }
            };
        }
        AddButton("CloseButton", -1);
    }
}
