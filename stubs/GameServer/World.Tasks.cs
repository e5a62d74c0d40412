// Stand-in for the game server's task side: the auto-fight drink thresholds and pickup flag kept
// for the role, its battle daily tasks (progress and picking the next), the daily task's star
// refresh and completion with its double award. Changes live as long as the server runs.
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The daily tasks a role may do in a day, as the client's MaxDailyTaskNum.</summary>
        const int MaxDailyTasks = 10;

        RoleData WithTasks(Role r, RoleData d)
        {
            d.AutoLifeV = r.autoLifeV;
            d.AutoMagicV = r.autoMagicV;
            d.AutoGetThingFlag = r.getThingFlag;
            d.TaskDataList = r.tasks.Select(t => new TaskData { DbID = t.dbID, DoingTaskID = t.taskID, StarLevel = t.starLevel,
                TaskAwards = new TaskAwardsData { Experienceaward = t.exp, Moneyaward = t.money, XingHunaward = t.xingHun } }).ToList();
            d.MyDailyTaskDataList = new List<DailyTaskData> { new DailyTaskData { TaskClass = 1, RecNum = r.dailyDone } };
            return d;
        }

        string BattleTasksText(Role r)
        {
            return string.Join(":", r.battleTasks.Select(t => t.taskID + ":" + t.status));
        }

        /// <summary>The task requests; false for a command that is not one of them.</summary>
        bool HandleTasks(GameTcpServer.Connection conn, TCPGameServerCmds cmd, string[] f)
        {
            Role r = conn.Role;
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_MODAUTODRINK:
                    // roleID:life:magic
                    r.autoLifeV = int.Parse(f[1]);
                    r.autoMagicV = int.Parse(f[2]);
                    conn.Reply(cmd, string.Join(":", r.roleID, r.autoLifeV, r.autoMagicV));
                    return true;
                case TCPGameServerCmds.CMD_SPR_UPDATE_GETTHING_FLAG:
                    // roleID:flag
                    r.getThingFlag = int.Parse(f[1]);
                    conn.Reply(cmd, r.roleID + ":" + r.getThingFlag);
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_BATTLE_TASKS:
                    conn.Reply(cmd, BattleTasksText(r));
                    return true;
                case TCPGameServerCmds.CMD_SPR_PICK_NEXT_DAILY_TASK:
                {
                    // taskID: a task at its target gives way to the one after it (none: -1, all done)
                    BattleTaskEntry t = r.battleTasks.FirstOrDefault(b => b.taskID == int.Parse(f[0]));
                    if (t != null && t.status >= t.target)
                    {
                        t.taskID = t.next > 0 ? t.next : t.taskID;
                        t.status = t.next > 0 ? 0 : -1;
                        t.next = 0;
                    }
                    conn.Reply(cmd, BattleTasksText(r));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_RICHANGTASKSHUAXING:
                {
                    // rid:task:db, raised to the diamond star (5)
                    TaskEntry t = r.tasks.FirstOrDefault(x => x.taskID == int.Parse(f[1]));
                    if (t == null) return true;
                    t.starLevel = 5;
                    conn.Reply(cmd, string.Join(":", r.roleID, t.taskID, t.dbID, t.starLevel));
                    return true;
                }
                case TCPGameServerCmds.CMD_SPR_COMPLETE_TASK:
                {
                    // roleID:npcID:taskID:dbID:flag (2 doubles the award); the reply gives the day's count
                    TaskEntry t = r.tasks.FirstOrDefault(x => x.taskID == int.Parse(f[2]));
                    if (t == null || r.dailyDone >= MaxDailyTasks) return true;
                    r.tasks.Remove(t);
                    r.dailyDone++;
                    System.Console.WriteLine("role " + r.roleID + " completed task " + t.taskID + " star " + t.starLevel + " exp " + t.exp * (f[4] == "2" ? 2 : 1));
                    conn.Reply(cmd, string.Join(":", r.roleID, f[1], t.taskID, r.dailyDone));
                    return true;
                }
            }
            return false;
        }
    }
}
