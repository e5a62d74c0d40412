using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The lookups of the seven-day, closed-beta, combat-power and wings panels.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// The name of the wing of Config/WingList; empty for none.
        /// </summary>
        public static string GetWingName(int wingID)
        {
            XElement wing = GetXElement(LoadXml("Config/WingList"), "Wing", "ID", wingID.ToString(), false);
            return null == wing ? string.Empty : GetXElementAttributeStr(wing, "Name");
        }

        /// <summary>
        /// The sum of the washed values of the goods the leader wears.
        /// </summary>
        public static int GetSumOfAllEquipXilianValue()
        {
            return GetUsingGoodsDataList().Values.Sum(gd => gd.XiLianValue);
        }

        /// <summary>
        /// The skills of Config/Magics of that occupation.
        /// </summary>
        public static List<XElement> GetSkillListByOccupation(int occupation)
        {
            return LoadXml("Config/Magics").Elements("Magic").Where(x => (int?)x.Attribute("ToOcuupation") == occupation).ToList();
        }
    }
}
