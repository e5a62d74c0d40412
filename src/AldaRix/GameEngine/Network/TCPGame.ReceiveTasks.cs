using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The replies of the task windows: text replies are ':'-separated fields.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// False for a command that is not one of them.
        /// </summary>
        private bool ProcessTasksCmd(PlayZone zone, TCPGameServerCmds cmd, string[] fields, SocketConnectEventArgs e)
        {
            Func<int, int> n = i => int.Parse(fields[i]);
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_MODAUTODRINK:
                    // roleID:life:magic, the thresholds the scene drinks at
                    Global.Data.roleData.AutoLifeV = n(1);
                    Global.Data.roleData.AutoMagicV = n(2);
                    return true;
                case TCPGameServerCmds.CMD_SPR_UPDATE_GETTHING_FLAG:
                    // roleID:flag
                    Global.Data.roleData.AutoGetThingFlag = n(1);
                    Global.SetAutoGetThingsValus(Global.Data.AutoFightData, n(1));
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_BATTLE_TASKS:
                case TCPGameServerCmds.CMD_SPR_PICK_NEXT_DAILY_TASK:
                    // taskID:status pairs
                    zone.OnBattleTasks(fields);
                    return true;
                case TCPGameServerCmds.CMD_SPR_RICHANGTASKSHUAXING:
                    // roleID:taskID:dbID:starLevel
                    TaskData task = Global.GetTaskDataByID(n(1));
                    if (null != task)
                        task.StarLevel = n(3);
                    return true;
                case TCPGameServerCmds.CMD_SPR_COMPLETE_TASK:
                    // roleID:npcID:taskID:recNum, the daily count after it
                    zone.OnTaskCompleted(n(1), n(2), n(3));
                    return true;
            }
            return false;
        }
    }
}
