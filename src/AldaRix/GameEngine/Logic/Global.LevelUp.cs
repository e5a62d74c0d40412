using System.Collections.Generic;
using System.Xml.Linq;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The experience table of the levels (Config/LevelUp.xml).
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// Fills Data.LevelUpExperienceList (the experience each level needs, by level) and
        /// Data.LevelUpExpProportionList (its factor by rebirth count), unless they are filled.
        /// </summary>
        public static void LoadLevelUpConfig()
        {
            XElement xml = Data.LevelUpExperienceList.Length > 0 ? null : LoadXml("Config/LevelUp");
            if (null == xml)
            {
                return;
            }
            List<long> experience = new List<long>();
            foreach (XElement level in xml.Elements("Level"))
            {
                experience.Add((long)level.Attribute("Experience"));
            }
            Data.LevelUpExperienceList = experience.ToArray();
            foreach (XElement changeLife in xml.Elements("ChangeLife"))
            {
                Data.LevelUpExpProportionList[(int)changeLife.Attribute("Count")] = (double)changeLife.Attribute("Proportion");
            }
        }
    }
}
