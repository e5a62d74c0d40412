/*
 * Loads the monster kinds of Config/Monsters.xml into a static dictionary on the first lookup,
 * then answers each lookup by ID from it.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

/// <summary>
/// The kinds of monster of Config/Monsters.xml.
/// </summary>
public static class ConfigMonsters
{
    private static Dictionary<int, MonsterVO> monsters;

    /// <summary>
    /// The kind of that id; null when there is none.
    /// </summary>
    public static MonsterVO GetMonsterXmlNodeByID(int id)
    {
        // The cache is built only once; if LoadXml returns null it stays empty, and every later
        // lookup returns null without loading again.
        if (monsters == null)
        {
            monsters = new Dictionary<int, MonsterVO>();
            XElement xml = Global.LoadXml("Config/Monsters");
            if (xml != null)
            {
                foreach (XElement item in xml.Elements("Monster"))
                {
                    MonsterVO vo = new MonsterVO();
                    vo.XueTiaoType = Global.String2IntArray((string)item.Attribute("XueTiaoType"), ',');
                    vo.SName = (string)item.Attribute("SName");
                    // A repeated ID keeps the last element's data.
                    monsters[(int)item.Attribute("ID")] = vo;
                }
            }
        }
        MonsterVO monster;
        return monsters.TryGetValue(id, out monster) ? monster : null;
    }
}
