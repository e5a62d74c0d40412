using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// The NPCs of Config/NPCs.xml.
    /// </summary>
    public static class ConfigNPCs
    {
        /// <summary>
        /// The ID of the NPC of that name; -1 when there is none.
        /// </summary>
        public static int FindNPCIDByName(string name)
        {
            XElement xml = Global.LoadXml("Config/NPCs");
            if (xml != null)
            {
                foreach (XElement npc in xml.Elements("NPC"))
                {
                    if ((string)npc.Attribute("Name") == name)
                    {
                        return (int)npc.Attribute("ID");
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// The NPC of that ID; null when there is none.
        /// </summary>
        public static NPCInfoVO GetNPCVOByID(int id)
        {
            XElement xml = Global.LoadXml("Config/NPCs");
            if (xml != null)
            {
                foreach (XElement npc in xml.Elements("NPC"))
                {
                    if ((int)npc.Attribute("ID") == id)
                    {
                        return new NPCInfoVO { ID = id, Name = (string)npc.Attribute("Name"), LuaScriptFile = (string)npc.Attribute("LuaScriptFile") };
                    }
                }
            }
            return null;
        }
    }
}
