/*
 * Routes the server's replies for the seven-day goals, the closed-beta login and level rewards,
 * and the combat-power guide's star holes to the zone part that shows each, after parsing the
 * fields into that part's data. Each known command returns true even when its part is not open and
 * nothing is passed on. Only the two activity replies can return false for a known command: when
 * the activity number is neither 52 nor 53, they are left to another handler.
 */
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The replies of the seven-day goals, the closed-beta rewards (activities 52 login, 53 level: the part's types 2 and 1)
    /// and the combat-power guide's star holes.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// False for a command that is not one of them.
        /// </summary>
        private bool ProcessSevenDayCmd(PlayZone zone, TCPGameServerCmds cmd, string[] fields, SocketConnectEventArgs e)
        {
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_INFO:
                    // goalID,state,progress for each goal
                    if (null != zone.sevenDayPart)
                    {
                        // Each field is one goal written as "goalID,state,progress". For example,
                        // "3,1,5" becomes GoalID 3, state 1 and completionProgress 5, and the
                        // whole list reaches the part in field order.
                        zone.sevenDayPart.getSevenDayDate(fields.Select(x => x.Split(',')).Select(g => new SevenDaysTargetOneData { GoalID = int.Parse(g[0]), state = int.Parse(g[1]), completionProgress = int.Parse(g[2]) }).ToList());
                    }
                    return true;
                case TCPGameServerCmds.CMD_SPR_GET_QIRIMUBIAO_AWARD:
                    // retCode:goalID (0 claimed)
                    if (null != zone.sevenDayPart && int.Parse(fields[0]) == 0)
                    {
                        // Only return code 0 marks the goal as claimed. Any other code passes
                        // nothing on but still reports the command as handled.
                        zone.sevenDayPart.lingquWancheng(int.Parse(fields[1]));
                    }
                    return true;
                // Activity 52 is the part's type 2 and activity 53 its type 1. Any other activity
                // number returns false before the part is touched.
                case TCPGameServerCmds.CMD_SPR_GET_KAIFUHUODONGINFO:
                    // activity:state:condition:award:startTime:endTime
                    if (fields[0] != "52" && fields[0] != "53")
                    {
                        return false;
                    }
                    if (null != zone.fengceHaoLiPart)
                    {
                        // The remaining fields stay strings. For example, "52:1:..." yields type 2
                        // and state "1".
                        zone.fengceHaoLiPart.setDate(new fengcehuodongServerDate { type = fields[0] == "52" ? 2 : 1, state = fields[1], condition = fields[2], Award = fields[3], stareTime = fields[4], endTime = fields[5] });
                    }
                    return true;
                case TCPGameServerCmds.CMD_SPR_GETACTIVITYAWARD:
                    // activity:state (1 claimed, 0 not met)
                    if (fields[0] != "52" && fields[0] != "53")
                    {
                        return false;
                    }
                    if (null != zone.fengceHaoLiPart)
                    {
                        // The state goes on as text, unparsed, together with the mapped part type.
                        zone.fengceHaoLiPart.lingqu(fields[0] == "52" ? 2 : 1, fields[1]);
                    }
                    return true;
                case TCPGameServerCmds.CMD_SPR_QUERY_STARCONSTELLATION_INFO:
                    // starID,level for each star
                    if (null != zone.tiShengZhanLiPart)
                    {
                        Dictionary<int, int> stars = new Dictionary<int, int>();
                        // Empty fields are skipped. A starID that repeats keeps its last level
                        // because the indexer overwrites: "1,3", "2,0", "1,4" gives {1: 4, 2: 0}.
                        foreach (string[] star in fields.Where(x => x.Length > 0).Select(x => x.Split(',')))
                        {
                            stars[int.Parse(star[0])] = int.Parse(star[1]);
                        }
                        zone.tiShengZhanLiPart.RecvServerCommd(stars);
                    }
                    return true;
            }
            return false;
        }
    }
}
