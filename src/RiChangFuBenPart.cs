using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// Dungeon transfer at the NPC NpcID: the dungeons of Config/FuBen.xml, one button each that asks to
/// enter it.
/// </summary>
public class RiChangFuBenPart : UserControl
{
    public int NpcID;
    private bool gotNewData;

    public void ResetGetNewData()
    {
        gotNewData = false;
    }

    /// <summary>
    /// Shows the dungeons and, once after each reset, asks the server for the role's dungeon history.
    /// </summary>
    public void GetNewData()
    {
        if (!gotNewData)
        {
            gotNewData = true;
            GameInstance.Game.SpriteGetFuBenHistListData();
        }
        Transform list = Global.ClearList(this, "FuBens");
        XElement xml = Global.LoadXml("Config/FuBen");
        if (null == xml)
        {
            return;
        }
        foreach (XElement fuBen in xml.Elements("FuBen"))
        {
            int fuBenID = (int)fuBen.Attribute("ID");
            GameObject item = new GameObject("FuBen" + fuBenID);
            item.transform.parent = list;
            item.AddComponent<UILabel>().text = (string)fuBen.Attribute("MapCode");
            item.AddComponent<GButton>().MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                GameInstance.Game.SpriteEnterFuBen(fuBenID);
            };
        }
    }
}
