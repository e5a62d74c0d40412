/*
 * Runs the scene on the role's current map. Entering a map clears the old objects, loads the map
 * data, sizes the ground collider and builds the leader. Each frame, Tick advances the walk
 * storyboards, builds the roles and monsters queued by ToLoadOtherRole and ToLoadMonster, returns
 * finished attack, cast and hurt poses to standing, tracks the safe region, and keeps the camera
 * on the leader unless a story is playing. Walking goes through LinearMove, which finds a path,
 * starts a storyboard and tells the server; when the leader's walk ends, OnWalkEnd runs the action
 * that walk was for. Auto fight, casting, pack decorations, marks and light curtains all share the
 * leader, CurrentMapData and the object list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.Drawing;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Story;
using Server.Data;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameEngine.Scene
{
    /// <summary>
    /// The scene's state, its start on a map, its frame tick, the leader and the other sprites'
    /// loading, walking, auto fight and the attack request.
    /// </summary>
    public partial class GScene
    {
        /// <summary>True while the map is entered and its events may be handled.</summary>
        public bool EnableChangMap;

        /// <summary>
        /// Skill IDs in these fields use -1 for none.
        /// </summary>
        public int ExternalQueueSkillID = -1;
        public int ExternalWaitingSkillID = -1;
        public int AutoSelectSkillID = -1;
        public int SkillAttackWaitingID;
        /// <summary>
        /// GCD_Attack clears this back to -1 once the same skill is cast.
        /// </summary>
        private int TempWaitingSkillID = -1;
        /// <summary>
        /// StartAutoFight overwrites this only with an ID above 0, so the last chosen skill
        /// otherwise stays.
        /// </summary>
        private int AutoFightSkillID = -1;
        private long LastAutoUseSkillManagerTicks, LastAutoUseSkillFSTicks, LastAutoUseSkillDSTicks;
        private int[] AutoDrinkAddLifeVGoodsIDs, AutoDrinkAddLifeVGoodsLevels, AutoDrinkAddMagicVGoodsIDs, AutoDrinkAddMagicVGoodsLevels, GuaJiGoAwayGoodsIDs;
        public bool NoHintNoDrugGoBack;

        private Dictionary<int, GSprite> LoadingSpriteCacheDict = new Dictionary<int, GSprite>();
        /// <summary>
        /// Roles and monsters wait here, keyed by role ID, until the next Tick builds them.
        /// Queueing the same ID again before then replaces the earlier data.
        /// </summary>
        private Dictionary<int, RoleData> WaitingLoadOtherRoles = new Dictionary<int, RoleData>();
        private Dictionary<int, MonsterData> WaitingLoadMonsters = new Dictionary<int, MonsterData>();
        /// <summary>
        /// Keyed by the pack's autoID, so RemoveDecoForGoodsPack can find and remove each pack's
        /// decoration.
        /// </summary>
        private Dictionary<int, GDecoration> GoodsPackDecos = new Dictionary<int, GDecoration>();
        /// <summary>
        /// For each light curtain ID, holds the obstruction values its cells had before it went up;
        /// SetGuangMuState writes them back when the curtain comes down.
        /// </summary>
        private Dictionary<int, Dictionary<Point, byte>> GuangMuCells = new Dictionary<int, Dictionary<Point, byte>>();

        private Point LeaderCenterPoint = new Point(-1, -1);
        public int AttackingMeMonsterID;
        private bool LeftButtonDown;
        private long LeftButtonDownTick;
        private int LeftButtonDownMoveCount;
        private long BeforeSkillTime;
        private int _LastDir = -1;
        private int _PressJoystickCount;
        private Vector2 LastJoyPosition;
        private Point CurDestinationPos, ShiftAttackWaitingPos;
        private GGoodsPack ToOpenGoodsPack;
        private Point _SectionCenter;

        public event SpriteNotifyEventHandler LeftButtonClickOnSprite, SpriteDeadNotify, KillSpriteNotify;
        public event EventHandler<StateNotifyEventArgs> AutoFindRoadDecoNotify;
        public event EventHandler<AutoFightingNoDrugEventArgs> AutoFightingNoDrugNotfiy;
        public event EventHandler GoodsPackNotify;
        public event EventHandler m_DisableInputEvent;

        #region start and tick

        public GScene()
        {
            // AddDecoForGoodsPack raises GoodsPackNotify without a null check, so this
            // subscription keeps the event non-null. It also sends the leader after packs during
            // auto fight.
            GoodsPackNotify += AutoGetGoodsPack;
        }

        /// <summary>
        /// Enters the map the role stands on: its data, its ground and the leader. What else stands
        /// on it comes from the server.
        /// </summary>
        public void LoadMap(int mapCode)
        {
            // Walks a copy so that removing each object does not alter the collection being
            // enumerated.
            foreach (IObject obj in new List<IObject>(ObjectsManager.GetObjectsList()))
                Global.RemoveObject(obj, true);
            MapCode = mapCode;
            CurrentMapData = GMapData.Load(mapCode);
            Global.CurrentMapData = CurrentMapData;
            Global.Data.RoleID = Global.Data.roleData.RoleID;
            // An existing Ground object is reused, else one is made. Its collider is added only
            // when it has none.
            GameObject ground = GameObject.Find("Ground") ?? new GameObject("Ground");
            ground.layer = LayerMask.NameToLayer("Non-Barrier");
            ground.tag = "Non-Barrier";
            BoxCollider box = ground.GetComponent<BoxCollider>() ?? ground.AddComponent<BoxCollider>();
            // Map sizes are in pixels and the world uses units of 100 pixels. A 6000 by 4000 map
            // gives a 60 by 0.1 by 40 box centred at (30, -0.05, 20), covering the map from the
            // origin with its top face at height 0.
            box.size = new Vector3(CurrentMapData.MapWidth / 100f, 0.1f, CurrentMapData.MapHeight / 100f);
            box.center = new Vector3(box.size.x / 2, -0.05f, box.size.z / 2);
            if (null != Camera.main)
                Camera.main.fieldOfView = 60f;
            RoleData roleData = Global.Data.roleData;
            // The leader is built from the saved position and direction, and only then does
            // EnableChangMap turn true.
            LoadLeader(roleData.PosX, roleData.PosY, roleData.RoleDirection, false, false);
            EnableChangMap = true;
        }

        /// <summary>
        /// The scene's work of a frame.
        /// </summary>
        public void Tick(float deltaTime)
        {
            // Storyboards advance first, so walks move before this frame's other work reads
            // positions.
            StoryBoard.Run(deltaTime);
            // Loops over a copy of the queue, removing each entry before building it, so
            // everything queued so far is built this frame.
            foreach (RoleData roleData in new List<RoleData>(WaitingLoadOtherRoles.Values))
            {
                WaitingLoadOtherRoles.Remove(roleData.RoleID);
                LoadRole(roleData, roleData.PosX, roleData.PosY, roleData.RoleDirection, true, false, false);
            }
            foreach (MonsterData monsterData in new List<MonsterData>(WaitingLoadMonsters.Values))
            {
                WaitingLoadMonsters.Remove(monsterData.RoleID);
                LoadMonster(monsterData);
            }
            long ticks = Global.GetCorrectLocalTime();
            foreach (IObject obj in ObjectsManager.GetObjectsList())
            {
                GSprite sprite = obj as GSprite;
                // Poses are measured on the corrected clock in ms. An attack, cast or hurt pose
                // that began 800 ms or more before stands again: LastActionTicks 10000 resets at
                // tick 10800.
                if (sprite != null && (sprite.Action == GActions.Attack || sprite.Action == GActions.Magic || sprite.Action == GActions.Injured) && ticks - sprite.LastActionTicks >= 800)
                    sprite.Action = GActions.Stand;
            }
            // The flag flips and the zone is told only when the region changes, so the notice
            // fires once per entry or exit.
            if (null != Leader && InSafeRegion() != IsInSafeRegion)
            {
                IsInSafeRegion = !IsInSafeRegion;
                PlayZone.GlobalPlayZone.SafeRegionNotfiy(IsInSafeRegion);
            }
            OnFrameEvents();
            PathFindTick(this, EventArgs.Empty);
            AutoUseSkillManager();
            ProcessPetTrackingLeader();
            // During a story its steps place the camera.
            if (Leader != null && Camera.main != null && !AldaRix.GameFramework.Story.StoryController.IsPlayStorying)
            {
                // Pixels map to world units at 1 to 100. The camera sits 10 up and 10 back in -z
                // and looks at the leader: a leader at (1500, 800) px stands at (15, 0, 8),
                // putting the camera at (15, 10, -2).
                Vector3 at = new Vector3(Leader.cx / 100f, 0, Leader.cy / 100f);
                Camera.main.transform.position = at + new Vector3(0, 10, -10);
                Camera.main.transform.rotation = Quaternion.LookRotation(at - Camera.main.transform.position, Vector3.up);
            }
        }

        public GSprite GetLeader()
        {
            return Leader;
        }

        /// <summary>
        /// The map's offset on the screen that keeps the leader in the middle, within the map's edges.
        /// </summary>
        public Point GetMapPoint()
        {
            // Reads Leader and CurrentMapData directly, so call it only after LoadMap has built
            // both. Each axis comes from GetMapPointValue with the leader's pixel, the screen size
            // and the map size.
            return new Point(GetMapPointValue(Leader.cx, Screen.width, CurrentMapData.MapWidth), GetMapPointValue(Leader.cy, Screen.height, CurrentMapData.MapHeight));
        }

        /// <summary>
        /// The leader does the interaction (a greeting, a bow …): it shows over the leader.
        /// </summary>
        public void DoInteractionAction(string action)
        {
            ShowRoleTalkText(Leader.RoleID, action);
        }

        #endregion start and tick

        #region loading

        private void AddSpriteDeadHandler(GSprite sprite)
        {
            // The handler captures the sprite. On death it notifies listeners, releases the
            // leader's lock when this was its target, then stops the sprite's walk and sets the
            // death pose.
            sprite.SpriteDead += (s, e) =>
            {
                if (null != SpriteDeadNotify)
                    SpriteDeadNotify(this, new SpriteNotifyEventArgs { RoleID = sprite.RoleID, SpriteType = sprite.SpriteType, ShowDlg = false, ExtensionID = sprite.ExtensionID });
                // LockObject holds the target's name, so the match is made on Name.
                if (null != Leader && sprite.Name == Leader.LockObject)
                {
                    SetLockDeco(sprite, false);
                    Leader.LockObject = null;
                }
                AddSpriteDeadDeco(sprite);
            };
        }

        private GSprite LoadRoleSprite(RoleData roleData, string name, GSpriteTypes spriteType, int x, int y, int direction)
        {
            GSprite sprite = new GSprite();
            sprite.SpriteType = spriteType;
            sprite.BattleWhichSide = roleData.BattleWhichSide;
            AddSpriteDeadHandler(sprite);
            // With a guild rank above 0, the guild line is the guild name, a separator and the
            // rank's name; otherwise it is the guild name alone.
            LoadSprite(sprite, roleData.RoleID, roleData.RoleSex, name,
                roleData.BHZhiWu > 0 ? StringUtil.substitute("{0}{1}{2}", roleData.BHName, Global.GetLang("•"), Global.GetBHZhiWu(roleData.BHZhiWu)) : roleData.BHName,
                roleData.OtherName, roleData.RoleName, roleData.Occupation, -1, Global.Data.FactionBrushColor, Global.Data.OtherNameBrushColor,
                Global.Data.SnameBrushColor, roleData.LifeV, roleData.PKMode, roleData.PKValue, -1.0, roleData.BodyCode, roleData.WeaponCode,
                new Point(x, y), direction, Global.Data.LifeTotalWidth, 1.0, roleData.Faction, true);
            sprite.VLifeMax = roleData.MaxLifeV;
            sprite.VPK = roleData.PKValue;
            // Leader is assigned here, inside the build, and this is how LoadLeader gets its
            // result.
            if (spriteType == GSpriteTypes.Leader)
                Leader = sprite;
            RefreshSpriteLife(sprite);
            UpdateNameColor(sprite, roleData);
            UpdatePKValue(roleData, sprite);
            UpdateBangHuiInfo(sprite, roleData);
            // A role loaded with no life starts in the death pose.
            if (roleData.LifeV <= 0)
                sprite.Action = GActions.Death;
            sprite.Start();
            // The model loads after the sprite starts and is put under it by AttachModel when its
            // loader completes.
            LoadRoleModel(sprite, roleData);
            sprite.ShowObject();
            return sprite;
        }

        /// <summary>
        /// Makes the leader from the role's data at (x, y), in place of the one there was.
        /// </summary>
        public GSprite LoadLeader(int x, int y, int direction, bool addDeco, bool changeBody)
        {
            // The old leader's walk and object go first, so only one sprite is the leader
            // afterwards.
            if (null != Leader)
            {
                Global.RemoveStoryboard(Leader.Name);
                Global.RemoveObject(Leader, true);
            }
            LoadRoleSprite(Global.Data.roleData, "Leader", GSpriteTypes.Leader, x, y, direction);
            // The role's saved position follows the new leader.
            Global.Data.roleData.PosX = x;
            Global.Data.roleData.PosY = y;
            return Leader;
        }

        public GSprite LoadRole(RoleData roleData, int x, int y, int direction, bool addDeco, bool changeBody, bool hide)
        {
            GSprite sprite = LoadRoleSprite(roleData, StringUtil.substitute("Role_{0}", roleData.RoleID), GSpriteTypes.Other, x, y, direction);
            // A role hidden by the call or by the hide-other-roles setting is still built, only
            // hidden.
            if (hide || Global.Data.SysSetting.HideOtherRoles)
                sprite.HideObject();
            return sprite;
        }

        private GSprite LoadMonster(MonsterData monsterData)
        {
            GSprite sprite = new GSprite();
            sprite.SpriteType = GSpriteTypes.Monster;
            sprite.MonsterType = (MonsterTypes)monsterData.MonsterType;
            AddSpriteDeadHandler(sprite);
            // Monsters are named "Role_" plus their ID, as other roles are in LoadRole.
            LoadSprite(sprite, monsterData.RoleID, 0, StringUtil.substitute("Role_{0}", monsterData.RoleID), "", "", monsterData.RoleName, 0, monsterData.ExtensionID,
                Global.Data.FactionBrushColor, Global.Data.OtherNameBrushColor, Global.Data.SnameBrushColor, monsterData.LifeV, 0, 0, -1.0, 0, 0,
                new Point(monsterData.PosX, monsterData.PosY), monsterData.RoleDirection, Global.Data.LifeTotalWidth, 1.0, 0, true);
            sprite.VLifeMax = monsterData.MaxLifeV;
            RefreshSpriteLife(sprite);
            AddZhongDuStatusToMonster(sprite, monsterData);
            if (monsterData.LifeV <= 0)
                sprite.Action = GActions.Death;
            sprite.Start();
            sprite.ShowObject();
            return sprite;
        }

        /// <summary>
        /// Queues an other role to be put on the map at (x, y) at the next frame.
        /// </summary>
        public void ToLoadOtherRole(RoleData roleData, int x, int y, int direction, bool hide)
        {
            // Position and direction are written into the data, because Tick's LoadRole call reads
            // them from there.
            roleData.PosX = x;
            roleData.PosY = y;
            roleData.RoleDirection = direction;
            WaitingLoadOtherRoles[roleData.RoleID] = roleData;
        }

        public void ToLoadMonster(MonsterData monsterData, int x, int y, int direction, bool hide)
        {
            monsterData.PosX = x;
            monsterData.PosY = y;
            monsterData.RoleDirection = direction;
            // The latest call for a monster ID before the next Tick replaces any earlier one.
            WaitingLoadMonsters[monsterData.RoleID] = monsterData;
        }

        private bool FindWaitingLoadOtherRole(int roleID)
        {
            return WaitingLoadOtherRoles.ContainsKey(roleID);
        }

        private bool FindWaitingLoadMonster(int roleID)
        {
            return WaitingLoadMonsters.ContainsKey(roleID);
        }

        private bool RemoveWaitingLoadOtherRole(int roleID)
        {
            // True only while the ID was still queued, that is, before Tick built it.
            return WaitingLoadOtherRoles.Remove(roleID);
        }

        private bool RemoveWaitingLoadMonster(int roleID)
        {
            return WaitingLoadMonsters.Remove(roleID);
        }

        /// <summary>
        /// Puts an NPC on the map from its config element (ID, SName).
        /// </summary>
        private void AddNewNPC(XElement xml, int x, int y, int mapCode, int direction)
        {
            // The explicit casts read the ID and SName attributes; casting a missing ID attribute
            // throws.
            int npcID = (int)xml.Attribute("ID");
            GSprite sprite = new GSprite();
            sprite.SpriteType = GSpriteTypes.NPC;
            // An NPC's role ID is 0x60000000 plus its NPC ID, and its name comes from GetNPCName.
            // The gathering case in ProcessExtAction adds the same offset.
            LoadSprite(sprite, 0x60000000 + npcID, 0, Global.GetNPCName(npcID), "", "", (string)xml.Attribute("SName"), 0, npcID,
                Global.Data.FactionBrushColor, Global.Data.OtherNameBrushColor, Global.Data.SnameBrushColor, 1, 0, 0, -1.0, 0, 0,
                new Point(x, y), direction, Global.Data.LifeTotalWidth, 1.0, 0, true);
            // With life 1 of 1, an NPC passes the life checks; SeekSpriteToLock, for one, skips
            // only sprites at 0 or less.
            sprite.VLifeMax = 1;
            sprite.Start();
            sprite.ShowObject();
        }

        private void DelNpc(int npcID, int mapCode)
        {
            // The NPC is looked up by the same GetNPCName name it was loaded under.
            GSprite sprite = FindSprite(Global.GetNPCName(npcID));
            if (null != sprite)
                Global.RemoveObject(sprite, true);
        }

        #endregion loading

        #region walking

        /// <summary>
        /// Walks the sprite to the point round the obstruction and tells the server; false when it
        /// cannot go there.
        /// </summary>
        public bool LinearMove(GSprite sprite, Point to, int action, int extAction, bool isaddwaittime = true)
        {
            // Nothing walks when the sprite is missing or dead, or before a map is loaded.
            if (null == sprite || sprite.VLife <= 0 || null == CurrentMapData)
                return false;
            // The leader stays put when OnLeaderPreMove returns true, while stalling, or while
            // frozen.
            if (sprite == Leader && (OnLeaderPreMove() || IsInStalling() || Global.IsDongJieSprite(Leader)))
                return false;
            if (Global.OnObstruction(to, CurrentMapData))
            {
                // A goal on an obstruction is replaced by the centre of the cell
                // GetAGridPointIn4Direction picks near its own cell. With 64 px cells, cell (10,
                // 4) gives (672, 288).
                Point grid = Global.GetAGridPointIn4Direction(new Point(to.X / CurrentMapData.GridSizeX, to.Y / CurrentMapData.GridSizeY), CurrentMapData.fixedObstruction, CurrentMapData);
                to = new Point(grid.X * CurrentMapData.GridSizeX + CurrentMapData.GridSizeX / 2, grid.Y * CurrentMapData.GridSizeY + CurrentMapData.GridSizeY / 2);
            }
            List<Point> path = Global.FindPath(CurrentMapData, sprite.Coordinate, to);
            // With no path, or when already on the goal, this returns false and leaves the sprite
            // and the server untouched.
            if (null == path || sprite.Coordinate == to)
                return false;
            sprite.ExtAction = (ExtActionTypes)extAction;
            sprite.PathString = Global.PathToString(path);
            // The storyboard walks the path locally and calls OnWalkEnd at its end. The server
            // gets the same path as a string, together with its step count.
            StoryBoard.Start(sprite, path, OnWalkEnd);
            GameInstance.Game.SpriteMoveTo2(sprite.RoleID, sprite.Coordinate, to, action, extAction, path.Count, sprite.PathString);
            return true;
        }

        /// <summary>
        /// Runs the leader to within offset of the point; false when it is there already or cannot go.
        /// </summary>
        public bool LinearMoveByRunTo(Point to, int offset, int extAction, bool isaddwaittime = true)
        {
            if (null == Leader)
                return false;
            // With an offset above 0, a leader already inside that circle does not move; otherwise
            // the goal becomes GetExtensionPoint of the point, the leader's place and the offset.
            // An offset of 0 goes to the point itself.
            if (offset > 0)
            {
                if (Global.InCircle(Leader.Coordinate, to, offset))
                    return false;
                to = Global.GetExtensionPoint(to, Leader.Coordinate, offset);
            }
            return LinearMove(Leader, to, (int)GActions.Run, extAction, isaddwaittime);
        }

        /// <summary>
        /// A joystick step: the leader runs two cells in the 36-step direction.
        /// </summary>
        private void MoveByDirectionBy36Dir(int dir36, int dir8, bool isaddwaittime, int action)
        {
            // The 36 steps are 10 degrees each, with sine on x and cosine on y. Step 9 is 90
            // degrees, so with 64 px cells the goal lies 128 px along +x at the same y.
            double rad = dir36 * 10 * Math.PI / 180;
            Point to = new Point(Leader.cx + (int)(Math.Sin(rad) * 2 * CurrentMapData.GridSizeX), Leader.cy + (int)(Math.Cos(rad) * 2 * CurrentMapData.GridSizeY));
            LinearMove(Leader, to, action, (int)ExtActionTypes.EXTACTION_NONE, isaddwaittime);
        }

        /// <summary>
        /// At the end of the leader's own walk, the action it was walking for; a route's legs leave
        /// that to the route.
        /// </summary>
        private void OnWalkEnd(StoryBoard board)
        {
            // Only the leader's walks are handled. The role's saved position is updated before any
            // action runs.
            if (board.Sprite != Leader)
                return;
            Global.Data.roleData.PosX = Leader.cx;
            Global.Data.roleData.PosY = Leader.cy;
            // While a route list is set, or when no action was asked for, the walk ends here.
            if (null != Global.Data.AutoRoadItemsList || Leader.ExtAction == ExtActionTypes.EXTACTION_NONE)
                return;
            // The action is cleared before it runs, so it cannot fire again at a later walk's end
            // unless it is set anew.
            ExtActionTypes extAction = Leader.ExtAction;
            Leader.ExtAction = ExtActionTypes.EXTACTION_NONE;
            ProcessExtAction(extAction);
        }

        /// <summary>
        /// What the leader does on arriving: talk to the NPC, pick up the pack, gather, or fight on.
        /// </summary>
        private void ProcessExtAction(ExtActionTypes extAction)
        {
            switch (extAction)
            {
                case ExtActionTypes.EXTACTION_NPCTALK:
                    ExternalCallNpcDialog(Global.Data.TargetNpcID, 310);
                    break;
                case ExtActionTypes.EXTACTION_GOODSPACK:
                    GameInstance.Game.SpriteNotifyGetGoodsPack();
                    break;
                case ExtActionTypes.EXTACTION_CAIJI:
                    // The gather target is looked up by "Role_" and the target NPC ID plus
                    // 0x60000000. If found, a click on it is raised and the leader turns to face
                    // it.
                    GSprite sprite = FindSprite(StringUtil.substitute("Role_{0}", Global.Data.TargetNpcID + 0x60000000));
                    if (null != sprite && null != LeftButtonClickOnSprite)
                    {
                        LeftButtonClickOnSprite(this, new SpriteNotifyEventArgs { RoleID = sprite.RoleID, SpriteType = sprite.SpriteType, ShowDlg = false, ExtensionID = sprite.ExtensionID });
                        ChangeDirection(Leader, sprite.Coordinate, -1);
                    }
                    break;
                case ExtActionTypes.EXTACTION_AUTOFIGHT:
                    // Auto fight resumes only while its setting is on.
                    if (Global.Data.AutoFightData.IsStartAutoFight)
                        StartAutoFight(-1);
                    break;
            }
        }

        private void UpdateAutoFindWayOnPartMap()
        {
            if (null != Leader)
                Leader.IsAutoFindRoad = null != Global.Data.AutoRoadItemsList;
        }

        public bool InSafeRegion()
        {
            return InSafeRegion(Leader);
        }

        public bool InSafeRegion(GSprite sprite)
        {
            // False when there is no sprite or no map loaded.
            return null != sprite && null != CurrentMapData && CurrentMapData.InSafeRegion(sprite.Coordinate);
        }

        #endregion walking

        #region fighting

        public void StartAutoFight(int skillID)
        {
            // A skill ID of 0 or less keeps the auto-fight skill chosen before.
            if (skillID > 0)
                AutoFightSkillID = skillID;
            Global.Data.AutoFightData.Fighting = true;
            PlayZone.GlobalPlayZone.AutoFightDecoNotify(this, new StateNotifyEventArgs { state = 0 });
            CancelAutoFindRoad();
            // A target is sought only when the current lock name finds no sprite. The radius is in
            // cells times the cell width, so radius 5 with 64 px cells is 320 px.
            if (null != Leader && null == FindSprite(Leader.LockObject))
            {
                GSprite target = SeekSpriteToLock(false, Global.Data.AutoFightData.FightRadius * CurrentMapData.GridSizeX);
                if (null != target)
                {
                    Leader.LockObject = target.Name;
                    SetLockDeco(target, true);
                }
            }
        }

        /// <summary>
        /// Stops auto fight; with unlock the target is let go as well.
        /// </summary>
        public void CancelAutoFight(int state, bool unlock)
        {
            Global.Data.AutoFightData.Fighting = false;
            // Listeners get state 1 on stopping, whereas StartAutoFight sends 0.
            PlayZone.GlobalPlayZone.AutoFightDecoNotify(this, new StateNotifyEventArgs { state = 1 });
            if (unlock && null != Leader && null != Leader.LockObject)
            {
                SetLockDeco(FindSprite(Leader.LockObject), false);
                Leader.LockObject = null;
            }
        }

        public void SetDefaultSkillID(int skillID)
        {
            Global.Data.roleData.DefaultSkillID = skillID;
            // The default skill is stored locally first, then sent to the server.
            GameInstance.Game.SpriteModDefSkillID(skillID);
        }

        private bool CanUseAutoFightSkillID()
        {
            return Global.IsAutoFighting();
        }

        private int GetAutoFightSkillID()
        {
            return AutoFightSkillID;
        }

        private int GetTempWaitingSkillID()
        {
            return TempWaitingSkillID;
        }

        private void SetTempWaitingSkillID(int skillID)
        {
            TempWaitingSkillID = skillID;
        }

        private bool SkillNeedMagicVOk(int skillID)
        {
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            // A skill with no config entry counts as affordable.
            return null == magic || Global.Data.roleData.MagicV >= magic.NeedMagicV;
        }

        /// <summary>
        /// Casts at the named sprite, or walks in range of it first.
        /// </summary>
        private void DoMagicAttack(int skillID, Point pos, string lockName)
        {
            GSprite target = FindSprite(lockName);
            // Nothing happens when the target is missing or dead, or while the leader is already
            // casting or attacking.
            if (null == target || target.VLife <= 0 || Leader.Action == GActions.Magic || Leader.Action == GActions.Attack)
                return;
            int distance = GetSkillAttackDistance(skillID);
            // Out of range, the leader runs to three quarters of the skill's distance, unless it
            // is already walking: distance 400 stops 300 px short. The cast waits for a later
            // call.
            if (!Global.InCircle(Leader.Coordinate, target.Coordinate, distance))
            {
                if (!Global.FindMoveStroyboard(Leader.Name))
                    LinearMoveByRunTo(target.Coordinate, distance * 3 / 4, (int)ExtActionTypes.EXTACTION_NONE);
                return;
            }
            // In range, any walk stops and the leader faces the target. With CheckTarget,
            // GCD_Attack casts only when the locked sprite stands at the target point.
            Global.RemoveStoryboard(Leader.Name);
            Leader.Rotation = Global.GetRotationByTwoPoint(Leader.Coordinate, target.Coordinate);
            Leader.EnemyTarget = target.Coordinate;
            GCD_Attack((int)CalcDirection(Leader, target.Coordinate), Leader.YAngle, Leader.Coordinate, target.Coordinate, GetSkillAttackGridNum(skillID), skillID, CheckTarget: true, doTween: false);
        }

        /// <summary>
        /// The leader casts the skill toward target: the action is played and the server is asked,
        /// with the sprite standing there when CheckTarget or one is there.
        /// </summary>
        private void GCD_Attack(int direction, float yAngle, Point from, Point target, int gridNum, int skillID, bool CheckTarget, bool doTween)
        {
            // The locked sprite counts as the enemy only while alive and within one cell width of
            // the target point. With 64 px cells, a locked sprite 70 px from the point is dropped.
            GSprite enemy = FindSprite(Leader.LockObject);
            if (null != enemy && (enemy.VLife <= 0 || !Global.InCircle(enemy.Coordinate, target, CurrentMapData.GridSizeX)))
                enemy = null;
            if (CheckTarget && null == enemy)
                return;
            Leader.Direction = direction;
            Leader.CurrentMagic = skillID;
            Leader.Action = GActions.Magic;
            // This time feeds Tick's 800 ms return of the Magic pose to standing.
            Leader.LastActionTicks = Global.GetCorrectLocalTime();
            if (TempWaitingSkillID == skillID)
                TempWaitingSkillID = -1;
            // The enemy's role ID is sent along, or -1 when there is none.
            GameInstance.Game.SpriteMagicCode(skillID, direction, target, null == enemy ? -1 : enemy.RoleID);
        }

        private Point GetAttackPointByDir(Point from, int gridNum, int direction)
        {
            // Takes the last of the cells GetGridList gives from the start cell in the direction
            // and returns its centre. An empty list would make the index throw.
            List<Point> grids = ChuanQiUtils.GetGridList(new Point(from.X / CurrentMapData.GridSizeX, from.Y / CurrentMapData.GridSizeY), direction, gridNum, false, null);
            Point grid = grids[grids.Count - 1];
            return new Point(grid.X * CurrentMapData.GridSizeX + CurrentMapData.GridSizeX / 2, grid.Y * CurrentMapData.GridSizeY + CurrentMapData.GridSizeY / 2);
        }

        private double CalcDirection(GSprite sprite, Point to)
        {
            // The target's coordinates come first and the sprite's second.
            return Global.GetDirectionByTan(to.X, to.Y, sprite.Coordinate.X, sprite.Coordinate.Y);
        }

        /// <summary>
        /// Turns the sprite to the point, or to the given direction when it is 0 or more.
        /// </summary>
        private void ChangeDirection(GSprite sprite, Point to, int direction)
        {
            // A direction of 0 or more is used as given; -1 computes it from the point. The
            // rotation always follows the point.
            sprite.Direction = direction >= 0 ? direction : (int)CalcDirection(sprite, to);
            sprite.Rotation = Global.GetRotationByTwoPoint(sprite.Coordinate, to);
        }

        /// <summary>
        /// The nearest living sprite within radius of the leader: an NPC, or else a foe.
        /// </summary>
        private GSprite SeekSpriteToLock(bool isNPC, int radius)
        {
            GSprite found = null;
            double best = double.MaxValue;
            foreach (IObject obj in ObjectsManager.GetObjectsList())
            {
                GSprite sprite = obj as GSprite;
                // The flag picks the kind: true looks only at NPCs, and false only at non-NPCs
                // that are foes under the map's PK mode.
                if (null == sprite || sprite == Leader || sprite.VLife <= 0 || (sprite.SpriteType == GSpriteTypes.NPC) != isNPC)
                    continue;
                if (!isNPC && !Global.IsOpposition(Leader, sprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode))
                    continue;
                // Squared distances are compared, and the radius is squared as a double so it
                // cannot overflow int. Radius 320 admits up to 102400, so a sprite 300 px across
                // and 100 px up (100000) qualifies. On a tie, the first found is kept.
                double dx = sprite.cx - Leader.cx, dy = sprite.cy - Leader.cy, d = dx * dx + dy * dy;
                if (d <= (double)radius * radius && d < best)
                {
                    best = d;
                    found = sprite;
                }
            }
            return found;
        }

        /// <summary>
        /// The sprite itself while it is within radius of the leader, else null.
        /// </summary>
        private GSprite JugeSpriteInAngle(GSprite sprite, int radius)
        {
            return null != sprite && Global.InCircle(Leader.Coordinate, sprite.Coordinate, radius) ? sprite : null;
        }

        #endregion fighting

        #region marks on sprites

        /// <summary>
        /// Knocks the sprite back to the centre of the grid cell.
        /// </summary>
        private void HitFlySprite(GSprite sprite, Point grid)
        {
            Global.RemoveStoryboard(sprite.Name);
            // The sprite lands at the cell's centre: cell (3, 2) with 64 px cells is (224, 160).
            sprite.Coordinate = new Point(grid.X * CurrentMapData.GridSizeX + CurrentMapData.GridSizeX / 2, grid.Y * CurrentMapData.GridSizeY + CurrentMapData.GridSizeY / 2);
        }

        private void AddSpriteDeadDeco(GSprite sprite)
        {
            Global.RemoveStoryboard(sprite.Name);
            sprite.Action = GActions.Death;
        }

        private void StartMapShaking()
        {
            if (null == Camera.main)
                return;
            // The shake component is added to the camera once and re-enabled on each later call.
            // Nothing happens without a main camera.
            XftCameraShakeComp cameraShake = Camera.main.GetComponent<XftCameraShakeComp>();
            if (null == cameraShake)
                cameraShake = Camera.main.gameObject.AddComponent<XftCameraShakeComp>();
            cameraShake.enabled = true;
        }

        private void AddDecoForGoodsPack(GGoodsPack goodsPack, int autoID, int ownerRoleID, Point point, int lucky, int excellenceInfo, int appendPropLev, int forgeLevel)
        {
            // The decoration code depends only on whether excellenceInfo is above 0. The
            // decoration is stored under the pack's autoID.
            GDecoration deco = Global.GetDecoration(excellenceInfo > 0 ? 92 : 91, GDecorationTypes.Loop, point, true, StringUtil.substitute("GoodsPackDeco{0}", autoID), -1, -1, true, false);
            Add(deco);
            GoodsPackDecos[autoID] = deco;
            GoodsPackNotify(goodsPack, EventArgs.Empty);
        }

        /// <summary>
        /// A pack that lands while auto fight has no target is fetched when the pickup settings take it.
        /// </summary>
        private void AutoGetGoodsPack(object sender, EventArgs e)
        {
            GGoodsPack pack = (GGoodsPack)sender;
            // The leader is sent only while auto fighting with no locked sprite found and with the
            // pickup settings taking this goods ID. Offset 0 runs to the pack's exact point, with
            // the pickup as the arrival action.
            if (Global.IsAutoFighting() && null == FindSprite(Leader.LockObject) && CanAutoFightGetThings(pack.GoodsID))
                LinearMoveByRunTo(pack.Coordinate, 0, (int)ExtActionTypes.EXTACTION_GOODSPACK);
        }

        private void RemoveDecoForGoodsPack(int autoID)
        {
            GDecoration deco;
            // An unknown autoID does nothing.
            if (GoodsPackDecos.TryGetValue(autoID, out deco))
            {
                GoodsPackDecos.Remove(autoID);
                Global.RemoveObject(deco, true);
            }
        }

        private void UpdateNPCTaskState(GSprite sprite, NPCTaskStates state)
        {
            sprite.TaskState = state;
        }

        /// <summary>
        /// Hangs the decoration of the code on the sprite under the name, or takes it off.
        /// </summary>
        private void SetSpriteDeco(GSprite sprite, string name, int code, bool on)
        {
            // The decoration is found by name under the sprite's root, so repeating the same state
            // neither adds a second one nor fails.
            GDecoration deco = sprite.Root.FindName(name) as GDecoration;
            if (null != deco && !on)
                Global.RemoveObject(deco, true);
            if (null == deco && on)
                sprite.Root.Children.Add(Global.GetDecoration(code, GDecorationTypes.Loop, new Point(sprite.CenterX, sprite.CenterY), false, name, -1, -1, true, true));
        }

        /// <summary>
        /// An NPC with a task to give or take shows the task's mark.
        /// </summary>
        private void UpdateNaviDeco(GSprite sprite)
        {
            // Task state 0 removes the mark. A state s above 0 shows decoration 40010 + s, so
            // state 2 shows 40012.
            SetSpriteDeco(sprite, "NaviDeco", 40010 + (int)sprite.TaskState, (int)sprite.TaskState > 0);
        }

        private void AddHuangDiDec(GSprite sprite)
        {
            // The mark shows only on the sprite whose role ID equals the role data's
            // HuangDiRoleID.
            SetSpriteDeco(sprite, "HuangDiDeco", 40002, sprite.RoleID == Global.Data.roleData.HuangDiRoleID);
        }

        private void AddHuangHouDec(GSprite sprite, RoleData roleData)
        {
            SetSpriteDeco(sprite, "HuangHouDeco", 40003, roleData.HuangHou > 0);
        }

        /// <summary>
        /// A paralysed role is held fast for its time.
        /// </summary>
        private void AddMaBiStatus(GSprite sprite, RoleData roleData)
        {
            if (roleData.MaBiStart > 0)
                AddDingShenDec(sprite, roleData.MaBiStart, roleData.MaBiSeconds);
        }

        /// <summary>
        /// A role that has killed (PK value above 0) has a red name.
        /// </summary>
        private void UpdateNameColor(GSprite sprite, RoleData roleData)
        {
            // A PK value above 0 uses opaque red 0xFFFF0000; any other value uses the shared name
            // colour.
            sprite.SNameBrush = new SolidColorBrush(roleData.PKValue > 0 ? 0xFFFF0000 : Global.Data.SnameBrushColor);
        }

        private void UpdatePKValue(RoleData roleData, GSprite sprite)
        {
            sprite.VPK = roleData.PKValue;
        }

        private void UpdateMarketName(GSprite sprite, RoleData roleData)
        {
            sprite.StallName = roleData.StallName;
        }

        /// <summary>
        /// State 1 puts up the story's light curtain: its model shows and no one passes the cells of
        /// its area; state 0 takes it down and frees them as they were.
        /// </summary>
        public void SetGuangMuState(GGuangMuData data, int state)
        {
            string name = StringUtil.substitute("GuangMu{0}", data.ID);
            GameObject curtain = GameObject.Find(name);
            Dictionary<Point, byte> cells;
            // Cells this curtain blocked earlier are restored first. Setting state 1 twice
            // therefore saves the original values, not the 1s written last time.
            if (GuangMuCells.TryGetValue(data.ID, out cells))
            {
                foreach (KeyValuePair<Point, byte> cell in cells)
                    CurrentMapData.fixedObstruction[cell.Key.X, cell.Key.Y] = cell.Value;
                GuangMuCells.Remove(data.ID);
            }
            // State 0 stops after the restore and destroys the model; any other state puts the
            // curtain up.
            if (state == 0)
            {
                if (null != curtain)
                    UnityEngine.Object.Destroy(curtain);
                return;
            }
            cells = new Dictionary<Point, byte>();
            // The curtain's points give a bounding box in cells: (130, 70) and (300, 200) with 64
            // px cells give x 2 to 4 and y 1 to 3. With no points the box stays empty and no cell
            // is blocked.
            int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
            foreach (Point p in data.ZuDangs)
            {
                minX = Math.Min(minX, p.X / CurrentMapData.GridSizeX);
                maxX = Math.Max(maxX, p.X / CurrentMapData.GridSizeX);
                minY = Math.Min(minY, p.Y / CurrentMapData.GridSizeY);
                maxY = Math.Max(maxY, p.Y / CurrentMapData.GridSizeY);
            }
            // The box is clipped to the obstruction grid. Each cell's old value is saved, then set
            // to 1.
            for (int x = Math.Max(0, minX); x <= maxX && x < CurrentMapData.fixedObstruction.GetLength(0); x++)
            {
                for (int y = Math.Max(0, minY); y <= maxY && y < CurrentMapData.fixedObstruction.GetLength(1); y++)
                {
                    cells[new Point(x, y)] = CurrentMapData.fixedObstruction[x, y];
                    CurrentMapData.fixedObstruction[x, y] = 1;
                }
            }
            GuangMuCells[data.ID] = cells;
            // The model is loaded from Resources only when no object of that name exists.
            if (null == curtain)
            {
                curtain = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(data.Path));
                curtain.name = name;
            }
            // The model is placed at the box's centre in world units: cells x 2 to 4 with 64 px
            // cells give (2 + 4 + 1) * 64 / 200 = 2.24, which is 224 px.
            curtain.transform.position = new Vector3((minX + maxX + 1) * CurrentMapData.GridSizeX / 200f, 0, (minY + maxY + 1) * CurrentMapData.GridSizeY / 200f);
        }

        #endregion marks on sprites
    }
}
