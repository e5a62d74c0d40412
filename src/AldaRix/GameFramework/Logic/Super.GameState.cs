using System.Collections.Generic;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// The game's state as the HUD reaches it, the leader's quick keys and the system's chat lines.
    /// </summary>
    public static partial class Super
    {
        public static GData GData
        {
            get { return Global.Data; }
        }

        /// <summary>
        /// The lines the system says in the chat by itself, null until AutoSystemChatMgr loads them.
        /// </summary>
        public static string[] AutoSystemChatItemsArray;

        /// <summary>
        /// Makes the leader's main quick keys: one for each of its skills, in their order.
        /// </summary>
        public static void InitMainQuickKeys()
        {
            List<QuickKeyItem> items = new List<QuickKeyItem>();
            if (null != Global.Data.roleData.SkillDataList)
            {
                foreach (SkillData skill in Global.Data.roleData.SkillDataList)
                {
                    MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(skill.SkillID);
                    items.Add(new QuickKeyItem { ID = skill.SkillID, Index = items.Count, MagicType = null == magic ? 0 : magic.MagicType });
                }
            }
            Global.Data.MainQuickKeyItems = items;
        }
    }
}
