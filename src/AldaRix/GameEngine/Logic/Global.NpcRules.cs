using System.Xml.Linq;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Rules of the NPC router and the HUD's entry work: tasks, ring tasks, the safe zone, sales to
    /// NPCs, the next levels of the martial arts and the meridians, and sounds.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// Whether the leader stands in a safe zone.
        /// </summary>
        public static bool IsSafeRegion;

        /// <summary>
        /// An invited tester's client: the auto-travel marker shows no picture.
        /// </summary>
        public static bool g_bIsYaoQingCeShi;

        private static AudioSource soundAudio;

        /// <summary>
        /// The role's task of that ID; null when it is not doing it.
        /// </summary>
        public static TaskData GetTaskDataByID(int taskID)
        {
            if (null != Data.roleData.TaskDataList)
            {
                foreach (TaskData task in Data.roleData.TaskDataList)
                {
                    if (task.DoingTaskID == taskID)
                    {
                        return task;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A ring task of the class can be done when the reputation level reaches the one it needs
        /// (system parameter PaoHuanNeedShengWang + class).
        /// </summary>
        public static bool CanDoPaoHuanTask(int taskClass, out int needReput, out int havedReput)
        {
            needReput = (int)GetSystemParamIntByName("PaoHuanNeedShengWang" + taskClass);
            havedReput = GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWangLevel);
            return havedReput >= needReput;
        }

        /// <summary>
        /// The HUD the current map needs: the guild city war maps (system parameter
        /// ZhanMengCityWarMapCodes) have their own.
        /// </summary>
        public static SceneUIClasses GetMapSceneUIClass()
        {
            foreach (int mapCode in String2IntArray(GetSystemParamByName("ZhanMengCityWarMapCodes"), ','))
            {
                if (mapCode == Data.roleData.MapCode)
                {
                    return SceneUIClasses.ZhanMengCityWar;
                }
            }
            return SceneUIClasses.Normal;
        }

        /// <summary>
        /// What the NPC pays for the goods: its SalePrice in Config/Goods.xml times the count.
        /// </summary>
        public static int GetGoodsSaleToNpcPrice(GoodsData goodsData)
        {
            XElement xml = LoadXml("Config/Goods");
            if (xml != null)
            {
                foreach (XElement item in xml.Elements("Item"))
                {
                    if ((int)item.Attribute("ID") == goodsData.GoodsID)
                    {
                        return ((int?)item.Attribute("SalePrice") ?? 0) * goodsData.GCount;
                    }
                }
            }
            return 0;
        }

        public static bool CanActiveNextWuXueLevel()
        {
            return CanActiveNextLevel(RoleCommonUseIntParamsIndexs.WuXueLevel, "WuXueNeedLevels");
        }

        public static bool CanActiveNextJingMaiLevel()
        {
            return CanActiveNextLevel(RoleCommonUseIntParamsIndexs.JingMaiLevel, "JingMaiNeedLevels");
        }

        /// <summary>
        /// The next level opens when the role's level reaches the one the system parameter lists
        /// for it ("10,20,30": level 1 needs 10, level 2 needs 20 …).
        /// </summary>
        private static bool CanActiveNextLevel(RoleCommonUseIntParamsIndexs index, string needLevelsParam)
        {
            int[] needLevels = String2IntArray(GetSystemParamByName(needLevelsParam), ',');
            int level = GetRoleCommonUseParamsValue(index);
            return level < needLevels.Length && Data.roleData.Level >= needLevels[level];
        }

        /// <summary>
        /// Plays a sound of Resources (path with its extension), once or in a loop.
        /// </summary>
        public static void PlaySoundAudio(string path, bool loop)
        {
            if (null == soundAudio)
            {
                soundAudio = new GameObject("SoundAudio").AddComponent<AudioSource>();
            }
            soundAudio.clip = Resources.Load<AudioClip>(System.IO.Path.ChangeExtension(path, null));
            soundAudio.loop = loop;
            soundAudio.Play();
        }
    }
}
