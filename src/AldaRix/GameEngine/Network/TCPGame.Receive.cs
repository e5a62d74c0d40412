/*
 * Takes what the connection reports, moves it onto the main thread through
 * MainGame.QueueOnMainThread, and acts on it by event type: a connect result starts the role-list
 * request, a disconnect ends the game, and a reply goes to ProcessCmd. ProcessCmd handles the
 * entry chain (role list, role data, play go-ahead), the line list, team requests and team data
 * itself. It passes any other command to the HUD, task, festival, seven-day, story and
 * limited-time handlers in turn, and finally to ProcessSceneCmd. Text replies arrive split into
 * fields, and protobuf replies are read from Data by Decode.
 */
using System.IO;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameEngine.Scene;
using ProtoBuf;
using Server.Data;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// The receiving half: what the connection reports comes off its thread, is queued to the main
    /// thread and is handed, by command, to the code that takes that reply.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// Called on the connection's thread. The sender is compared inside the queued delegate, so
        /// the check uses tcpClient as it is when the delegate runs on the main thread.
        /// </summary>
        private void SocketConnect(object sender, SocketConnectEventArgs e)
        {
            MainGame.QueueOnMainThread(delegate
            {
                if (sender == tcpClient)
                {
                    ProcessSocketEvent(e);
                }
            });
        }

        /// <summary>
        /// Runs on the main thread.
        /// </summary>
        public void ProcessSocketEvent(SocketConnectEventArgs e)
        {
            // Types 1 (send failed) and 2 (sent) have no case here and are ignored.
            switch (e.NetSocketType)
            {
                case 0:
                    // "Success" is also the default value of Error, so a connect result whose
                    // Error was never changed counts as a success.
                    if (e.Error == "Success")
                    {
                        SpriteGetRoleList();
                    }
                    else
                    {
                        Debug.LogError("game server: connect failed, " + e.Error);
                    }
                    break;
                case 3:
                    // When the other side closes the connection, the scene ends the game.
                    GScene.ServerStopGame();
                    break;
                case 4:
                    ProcessCmd((TCPGameServerCmds)e.CmdID, e);
                    break;
            }
        }

        /// <summary>
        /// Reads the whole reply body as one protobuf message of type T. It is used only for
        /// commands whose body is a message rather than ':'-separated text.
        /// </summary>
        private static T Decode<T>(SocketConnectEventArgs e)
        {
            using (MemoryStream stream = new MemoryStream(e.Data))
            {
                return Serializer.Deserialize<T>(stream);
            }
        }

        private void ProcessCmd(TCPGameServerCmds cmd, SocketConnectEventArgs e)
        {
            string[] fields = e.fields;
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_HEART:
                    // The reply carries the server's time in milliseconds.
                    if (TCPPing.RecordRecvCmd(e.CmdID) && fields.Length > 0 && long.TryParse(fields[0], out long serverTime))
                    {
                        // The server time is set only when RecordRecvCmd returns true and the
                        // first field parses as a long. The last ping is passed along with it.
                        TimeManager.SetServerTime(serverTime, TCPPing.LastPing);
                    }
                    break;
                case TCPGameServerCmds.CMD_ROLE_LIST:
                    // Each field is one role, "roleID$roleName"; the first one is played.
                    int roleID;
                    // Only the part of the first field before '$' is read. For example
                    // "1234$Hero:1300$Mage" plays role 1234. An empty list, a non-numeric ID or an
                    // ID of 0 logs the error, and the entry stops here.
                    if (fields.Length > 0 && int.TryParse(fields[0].Split('$')[0], out roleID) && roleID > 0)
                    {
                        CurrentSession.RoleID = roleID;
                        InitPlayGame();
                    }
                    else
                    {
                        Debug.LogError("game server: no role for this account (" + string.Join(":", fields) + ")");
                    }
                    break;
                case TCPGameServerCmds.CMD_INIT_GAME:
                    // Assigning through Session.roleData writes Global.Data.roleData. This must
                    // happen before CMD_PLAY_GAME is sent, because that request's reply loads the
                    // map from roleData.MapCode.
                    CurrentSession.roleData = Decode<RoleData>(e);
                    Send(StringUtil.substitute("{0}", CurrentSession.RoleID), TCPGameServerCmds.CMD_PLAY_GAME);
                    break;
                case TCPGameServerCmds.CMD_PLAY_GAME:
                    // "roleID:randToken"
                    CurrentSession.RoleRandToken = int.Parse(fields[1]);
                    // Set before the scene is built, so the gated Sprite requests can be sent from
                    // here on.
                    Global.Data.PlayGame = true;
                    // The scene runs under the HUD: the HUD is made before the map brings the leader in.
                    Global.Data.GameScene = new GScene();
                    PlayZone.Create(Global.Data.GameScene);
                    Global.Data.GameScene.LoadMap(Global.Data.roleData.MapCode);
                    break;
                case TCPGameServerCmds.CMD_SPR_GETLINEINFO:
                    // "currentLineID:lineID:lineID…"
                    Global.Data.CurrentLineID = int.Parse(fields[0]);
                    // Every field is parsed, including the first, and then GetRange(1, Length - 1)
                    // drops the current line. For example "2:1:2:3" gives CurrentLineID 2 and
                    // ServerLineIDs [1, 2, 3]. A non-numeric field anywhere makes the parse throw.
                    Global.Data.ServerLineIDs = new System.Collections.Generic.List<int>(System.Array.ConvertAll(fields, int.Parse)).GetRange(1, fields.Length - 1);
                    break;
                case TCPGameServerCmds.CMD_SPR_TEAM:
                    // Another role asks: "teamCmd:otherRoleID:otherRoleName", 3 to join my team, 4 to have me join theirs.
                    Global.Data.TeamRequests.Add(new TeamRequestData { TeamCmd = int.Parse(fields[0]), OtherRoleID = int.Parse(fields[1]), OtherRoleName = fields[2] });
                    PlayZone.GlobalPlayZone.OnTeamRequest();
                    break;
                case TCPGameServerCmds.CMD_SPR_TEAMDATA:
                    TeamData teamData = Decode<TeamData>(e);
                    // A TeamID of 0 or below is stored as no team (null).
                    Global.Data.CurrentTeamData = teamData.TeamID > 0 ? teamData : null;
                    PlayZone.GlobalPlayZone.OnTeamChanged();
                    break;
                default:
                    // The order matters: the first handler that returns true ends the dispatch.
                    // Without a PlayZone, all six are skipped and only the scene can take the
                    // command. If there is no scene either, the reply is dropped.
                    if (null != PlayZone.GlobalPlayZone && ProcessHudCmd(PlayZone.GlobalPlayZone, cmd, fields, e))
                        break;
                    if (null != PlayZone.GlobalPlayZone && ProcessTasksCmd(PlayZone.GlobalPlayZone, cmd, fields, e))
                        break;
                    if (null != PlayZone.GlobalPlayZone && ProcessJieRiCmd(PlayZone.GlobalPlayZone, cmd, fields, e))
                        break;
                    if (null != PlayZone.GlobalPlayZone && ProcessSevenDayCmd(PlayZone.GlobalPlayZone, cmd, fields, e))
                        break;
                    if (null != PlayZone.GlobalPlayZone && ProcessStoryCmd(PlayZone.GlobalPlayZone, cmd, fields, e))
                        break;
                    if (null != PlayZone.GlobalPlayZone && ProcessXianShiCmd(PlayZone.GlobalPlayZone, cmd, fields, e))
                        break;
                    if (null != Global.Data.GameScene)
                        ProcessSceneCmd(Global.Data.GameScene, cmd, fields, e);
                    break;
            }
        }

        /// <summary>
        /// What happens on the map: text replies are ':'-separated fields in the handler's order.
        /// </summary>
        private void ProcessSceneCmd(GScene scene, TCPGameServerCmds cmd, string[] fields, SocketConnectEventArgs e)
        {
            // n stays null for the five commands whose body is a protobuf message, which are read
            // with Decode instead.
            int[] n = null;
            if (cmd != TCPGameServerCmds.CMD_SPR_CHGCODE && cmd != TCPGameServerCmds.CMD_SPR_NEWNPC && cmd != TCPGameServerCmds.CMD_OTHER_ROLE && cmd != TCPGameServerCmds.CMD_SYSTEM_MONSTER && cmd != TCPGameServerCmds.CMD_SPR_NEWFAKEROLE)
                n = System.Array.ConvertAll(fields, f => int.TryParse(f, out int v) ? v : 0);
            switch (cmd)
            {
                case TCPGameServerCmds.CMD_SPR_INJURE:
                    scene.ServerInjured(n[0], n[1], n[2], n[3], double.Parse(fields[4]), n[5], n[6], n[7]);
                    // OnServerInjured gets the first two values in swapped order: n[1] first, then
                    // n[0].
                    PlayZone.GlobalPlayZone.OnServerInjured(n[1], n[0]);
                    break;
                case TCPGameServerCmds.CMD_SPR_MAGICCODE:
                    scene.ServerMagicCode(n[0], n[1], n[2]);
                    break;
                case TCPGameServerCmds.CMD_SPR_HITED:
                    scene.ServerHited(n[0], n[1], n[2], n[3], n[4]);
                    break;
                case TCPGameServerCmds.CMD_SPR_REALIVE:
                    scene.ServerRealive(n[0], n[1], n[2], n[3]);
                    break;
                case TCPGameServerCmds.CMD_SPR_RELIFE:
                    scene.ServerRealife(n[0], n[1], n[2], n[3], double.Parse(fields[4]), double.Parse(fields[5]), n[6]);
                    break;
                case TCPGameServerCmds.CMD_SPR_LEAVE:
                    scene.ServerRoleLeave(n[0], n[1]);
                    break;
                case TCPGameServerCmds.CMD_SPR_CHGCODE:
                    scene.ServerChangeCode(Decode<ChangeEquipData>(e));
                    break;
                case TCPGameServerCmds.CMD_SPR_EXPCHANGE:
                    // Fields 1 and 3 are read as long. A value above the int range fails
                    // int.TryParse, so n holds 0 at those positions.
                    scene.ServerExpChange(n[0], long.Parse(fields[1]), n[2], long.Parse(fields[3]));
                    PlayZone.GlobalPlayZone.OnLeaderExpChanged();
                    break;
                case TCPGameServerCmds.CMD_SPR_NEWGOODSPACK:
                    // Of the fifteen fields, fields 1 and 10 are passed as text and field 8 as a
                    // long. The rest come from n.
                    scene.ServerNewGoodsPack(n[0], fields[1], n[2], n[3], n[4], n[5], n[6], n[7], long.Parse(fields[8]), n[9], fields[10], n[11], n[12], n[13], n[14]);
                    break;
                case TCPGameServerCmds.CMD_SPR_DELGOODSPACK:
                    scene.ServerDelGoodsPack(n[0], n[1], n[2]);
                    break;
                case TCPGameServerCmds.CMD_SPR_PICKUPGOODSPACK:
                    scene.ServerPickUpGoodsPack(n[0], n[1]);
                    break;
                case TCPGameServerCmds.CMD_SPR_NEWNPC:
                    scene.ServerNewNPC(Decode<NPCRole>(e));
                    break;
                case TCPGameServerCmds.CMD_SPR_DELNPC:
                    scene.ServerDelNPC(n[0], n[1]);
                    break;
                case TCPGameServerCmds.CMD_SPR_UPDATENPCSTATE:
                    scene.ServerUpdateNPCTaskState(n[0], n[1]);
                    break;
                case TCPGameServerCmds.CMD_OTHER_ROLE:
                    RoleData roleData = Decode<RoleData>(e);
                    // Stored by RoleID, so a later message for the same role replaces the earlier
                    // entry before the scene loads it.
                    Global.Data.OtherRoles[roleData.RoleID] = roleData;
                    scene.ToLoadOtherRole(roleData, roleData.PosX, roleData.PosY, roleData.RoleDirection, false);
                    break;
                case TCPGameServerCmds.CMD_SPR_NEWFAKEROLE:
                    FakeRoleData fakeRoleData = Decode<FakeRoleData>(e);
                    // Kept by FakeRoleID, replacing any earlier entry with that ID.
                    Global.Data.FakeRoles[fakeRoleData.FakeRoleID] = fakeRoleData;
                    scene.LoadFakeRole(fakeRoleData, true);
                    break;
                case TCPGameServerCmds.CMD_SYSTEM_MONSTER:
                    MonsterData monsterData = Decode<MonsterData>(e);
                    // Kept by RoleID in SystemMonsters, replacing any earlier entry, before the
                    // monster is loaded at its sent position and direction.
                    Global.Data.SystemMonsters[monsterData.RoleID] = monsterData;
                    scene.ToLoadMonster(monsterData, monsterData.PosX, monsterData.PosY, monsterData.RoleDirection, false);
                    break;
            }
        }
    }
}
