/*
 * Turns config XML into role texts: a localized rebirth-grade label, the battle task table, and
 * the occupation name for a rebirth grade. The task table is read from its file once, on first
 * access, and then kept, while the occupation file is loaded again on every lookup.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Tools;

namespace DataProxy.Base
{
    /// <summary>
    /// Role texts: the rebirth grade and the occupation name (Config/OccupationRestraint.xml).
    /// </summary>
    public class RoleDataProxy
    {
        /// <summary>
        /// The dragon chips opened, and the countdown to the dragon egg's reward.
        /// </summary>
        public int openedDragonChipCount;
        public AldaRix.GameEngine.Network.Tools.TimeProcess dragonEggTimeProcess;
        private Dictionary<int, BattleTaskData> battleTasks;

        /// <summary>
        /// The battle daily tasks by ID (Config/BattleTask.xml).
        /// </summary>
        public Dictionary<int, BattleTaskData> dict_BattleTask
        {
            get
            {
                // Later reads return the same cached dictionary without touching the file again;
                // if two Task elements share an ID, the later one overwrites the earlier.
                if (null == battleTasks)
                {
                    battleTasks = new Dictionary<int, BattleTaskData>();
                    foreach (XElement item in Global.LoadXml("Config/BattleTask").Elements("Task"))
                    {
                        battleTasks[(int)item.Attribute("ID")] = new BattleTaskData { Title = (string)item.Attribute("Title"), Description = (string)item.Attribute("Description"), TargetType = (int)item.Attribute("TargetType"), TargetID = (string)item.Attribute("TargetID"), TargetNum = (int)item.Attribute("TargetNum") };
                    }
                }
                return battleTasks;
            }
        }

        public string GetLevelAndChange(int changeLifeLev)
        {
            return StringUtil.substitute(Global.GetLang("{0}转"), changeLifeLev);
        }

        /// <summary>
        /// The entry of the occupation and sub-occupation for the highest rebirth grade reached.
        /// </summary>
        public OccupationRestraintItem GetOccupationRestraintItemBy(int occupation, int subOccupation, int changeLifeLev)
        {
            // The -1 grade lets any matching item with grade 0 or more win; when nothing matches,
            // the caller gets an empty name and -1.
            OccupationRestraintItem best = new OccupationRestraintItem { OccupationName = string.Empty, ChangeLifeLev = -1 };
            XElement xml = Global.LoadXml("Config/OccupationRestraint");
            if (xml != null)
            {
                foreach (XElement item in xml.Elements("Item"))
                {
                    int change = (int)item.Attribute("ChangeLife");
                    // Example: items for this occupation with ChangeLife 0, 2 and 5, asked with
                    // changeLifeLev 3: 0 is taken, 2 replaces it, 5 is above 3 and skipped, so
                    // grade 2 is returned. Because the test is strictly greater, the first of two
                    // items with the same grade is kept.
                    if ((int)item.Attribute("Occupation") == occupation && (int)item.Attribute("SubOccupation") == subOccupation && change <= changeLifeLev && change > best.ChangeLifeLev)
                    {
                        best = new OccupationRestraintItem { OccupationName = (string)item.Attribute("Name"), ChangeLifeLev = change };
                    }
                }
            }
            return best;
        }
    }
}
