/*
 * Loads Config/Tasks once, on the first lookup, into a dictionary keyed by ID, and later lookups
 * read only that dictionary. Each Task element becomes a TaskVO. A missing Title becomes an empty
 * string, a missing DestNPC becomes -1, and other missing numbers become 0.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// The tasks of Config/Tasks.xml.
    /// </summary>
    public static class ConfigTasks
    {
        private static Dictionary<int, TaskVO> tasks;

        /// <summary>
        /// The task of that ID; null when there is none.
        /// </summary>
        public static TaskVO GetTaskXmlNodeByID(int id)
        {
            // The table is created even when loading fails, so a missing file yields null for
            // every ID with no retry.
            if (tasks == null)
            {
                tasks = new Dictionary<int, TaskVO>();
                XElement xml = Global.LoadXml("Config/Tasks");
                if (xml != null)
                {
                    foreach (XElement task in xml.Elements("Task"))
                    {
                        TaskVO vo = new TaskVO();
                        // The ID attribute is required; converting an absent one to int throws.
                        vo.ID = (int)task.Attribute("ID");
                        vo.Title = (string)task.Attribute("Title") ?? string.Empty;
                        vo.TaskClass = (int?)task.Attribute("TaskClass") ?? 0;
                        vo.DestNPC = (int?)task.Attribute("DestNPC") ?? -1;
                        vo.LimitLevel = (int?)task.Attribute("LimitLevel") ?? 0;
                        vo.TargetNum1 = (int?)task.Attribute("TargetNum1") ?? 0;
                        vo.TargetNum2 = (int?)task.Attribute("TargetNum2") ?? 0;
                        // A repeated ID overwrites the earlier task.
                        tasks[vo.ID] = vo;
                    }
                }
            }
            TaskVO found;
            return tasks.TryGetValue(id, out found) ? found : null;
        }
    }
}
