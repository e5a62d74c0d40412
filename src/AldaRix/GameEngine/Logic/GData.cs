using System.Collections.Generic;
using AldaRix.GameEngine.Scene;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The game's state on this client.
    /// </summary>
    public partial class GData
    {
        /// <summary>
        /// True from the game server's go-ahead to play until the connection is lost; requests are
        /// sent only while it is true.
        /// </summary>
        public bool PlayGame;

        public RoleData roleData = new RoleData();

        /// <summary>
        /// The server list of the login.
        /// </summary>
        public XuanFuServerData ServerData;

        public SysSettingData SysSetting = new SysSettingData();

        /// <summary>
        /// A request to leave the map is on its way and the new map is not entered yet.
        /// </summary>
        public bool WaitingForMapChange;

        /// <summary>
        /// The played role's id, as the game server knows it.
        /// </summary>
        public int RoleID;

        public LocalAutoFightData AutoFightData = new LocalAutoFightData();

        /// <summary>
        /// The world scene while the game is played.
        /// </summary>
        public GScene GameScene;

        /// <summary>
        /// What the server told of the others on the map, by role id.
        /// </summary>
        public Dictionary<int, RoleData> OtherRoles = new Dictionary<int, RoleData>();
        public Dictionary<int, MonsterData> SystemMonsters = new Dictionary<int, MonsterData>();
        public Dictionary<int, BiaoCheData> BiaoChes = new Dictionary<int, BiaoCheData>();
        public Dictionary<int, JunQiData> JunQis = new Dictionary<int, JunQiData>();
        public Dictionary<int, FakeRoleData> FakeRoles = new Dictionary<int, FakeRoleData>();

        /// <summary>
        /// The route of the automatic walk, one leg a map, null when there is none; a cancel that comes
        /// twice (AutoRoadCancelNum) ends it. AutoRoadOffset is how near to the end point it stops.
        /// </summary>
        public List<RoadItem> AutoRoadItemsList;
        public int AutoRoadCancelNum;
        public int AutoRoadOffset;
        public ExtActionTypes AutoRoadExtActionType;

        /// <summary>
        /// The NPC that the leader walks to, to talk with it on arrival.
        /// </summary>
        public int TargetNpcID;

        /// <summary>
        /// The last one who hurt the leader, and his name once his sprite was seen.
        /// </summary>
        public int nAttackRoleID;
        public string strAttackName;

        /// <summary>
        /// How many seconds a dropped goods pack lies on the ground.
        /// </summary>
        public int GoodsDestroytimeTick = 60;

        /// <summary>
        /// A call for the system's help is on its way; the automatic walk waits for it.
        /// </summary>
        public bool WaitingForSystemHelp;

        /// <summary>
        /// When a life or a mana potion was last drunk by itself (ms).
        /// </summary>
        public long LastAddLifeTicks;
        public long LastAddMagicTicks;

        /// <summary>
        /// The colours (ARGB) of a role's guild, title and name lines, and the full width of a life bar.
        /// </summary>
        public uint FactionBrushColor = 0xFF99CCFF;
        public uint OtherNameBrushColor = 0xFFFFFFFF;
        public uint SnameBrushColor = 0xFFFFFFFF;
        public double LifeTotalWidth = 100;

        /// <summary>
        /// When each role last talked (ms), by role id.
        /// </summary>
        public Dictionary<int, long> TalkDict = new Dictionary<int, long>();

        public GRadarMap GameRadarMap;

        /// <summary>
        /// The team the role is in, null when it is in none.
        /// </summary>
        public TeamData CurrentTeamData;

        /// <summary>
        /// True while other roles' information may not be asked for (a map that hides it).
        /// </summary>
        public bool DisableRoleInfo;

        /// <summary>
        /// The cursor shown: below 100 the game's own ones.
        /// </summary>
        public int GameCursorImageID;

        /// <summary>
        /// The experience each level needs, by level, and its factor by rebirth count.
        /// </summary>
        public long[] LevelUpExperienceList = new long[0];
        public Dictionary<int, double> LevelUpExpProportionList = new Dictionary<int, double>();

        /// <summary>
        /// Each NPC's task state, by NPC ID, as the server last sent it.
        /// </summary>
        public Dictionary<int, NPCTaskState> NPCTaskStates = new Dictionary<int, NPCTaskState>();

        public string TW_PAY_ProductID;
        public string TW_PAY_ProductDest;
        public string TW_PAY_ProductAmounat;
        public string TW_pay_googleSku;
    }
}
