using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.Drawing;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Story;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The scene's objects and the rules on sprites: who is a foe, what a map allows, names, texts
    /// over the sprites and the using of goods.
    /// </summary>
    public static partial class Global
    {
        #region objects

        public static GSprite FindSprite(string name)
        {
            return ObjectsManager.FindSprite(name) as GSprite;
        }

        /// <summary>
        /// Takes the object off the scene, its walk and its grid cell; with destroy, its model goes too.
        /// </summary>
        public static void RemoveObject(IObject obj, bool destroy)
        {
            ObjectsManager.Remove(obj);
            StoryBoard.Stop(obj.Name);
            if (null != CurrentMapData)
                CurrentMapData._MapGrid.MoveObject(obj.cx, obj.cy, -1, -1, obj);
            if (destroy && null != obj.The3DGameObject)
                Object.Destroy(obj.The3DGameObject);
        }

        public static GDecoration GetDecoration(int code, GDecorationTypes type, Point point)
        {
            return GetDecoration(code, type, point, false, null, -1, -1, true, false);
        }

        /// <summary>
        /// A started decoration of the code at the point, named name (or Deco_code), lasting
        /// lifeSeconds when that is above 0; with hangOnSprite it is to hang on a sprite.
        /// </summary>
        public static GDecoration GetDecoration(int code, GDecorationTypes type, Point point, bool inMap, string name, int magicCode, int lifeSeconds, bool visible, bool hangOnSprite)
        {
            GDecoration deco = new GDecoration();
            deco.Name = string.IsNullOrEmpty(name) ? StringUtil.substitute("Deco_{0}", code) : name;
            deco.cx = point.X;
            deco.cy = point.Y;
            deco.HangPos = hangOnSprite ? 1 : 0;
            if (lifeSeconds > 0)
                deco.LifeTicks = GetCorrectLocalTime() + lifeSeconds * 1000L;
            deco.Start();
            if (!visible)
                deco.HideObject();
            return deco;
        }

        /// <summary>
        /// A goods pack on the map, named GoodsPack and its autoID.
        /// </summary>
        public static GGoodsPack GetGoodsPack(int autoID, int goodsPackID, int ownerRoleID, string ownerRoleName, Point point, int goodsID, int goodsNum, long productTicks, int teamID, string teamRoleIDs)
        {
            GGoodsPack pack = new GGoodsPack();
            pack.Name = StringUtil.substitute("GoodsPack{0}", autoID);
            pack.Coordinate = point;
            pack.GoodsID = goodsID;
            return pack;
        }

        /// <summary>
        /// A pack in the safe region is shown faded.
        /// </summary>
        public static void SetOpacity(GGoodsPack pack, GMapData map)
        {
            pack.TextVisible = pack.TextVisible && !map.InSafeRegion(pack.Coordinate);
        }

        #endregion objects

        #region rules on sprites

        /// <summary>
        /// True when the sprite may be attacked by me: monsters, guard carts and flags always, an
        /// other role only on a map that allows PK, never an NPC or one of my own side.
        /// </summary>
        public static bool IsOpposition(GSprite me, GSprite other, bool isPromptUnderAttackMessage, int pkMode)
        {
            if (null == me || null == other || me == other || other.SpriteType == GSpriteTypes.NPC)
                return false;
            if (other.SpriteType == GSpriteTypes.Monster || other.SpriteType == GSpriteTypes.BiaoChe || other.SpriteType == GSpriteTypes.JunQi)
                return true;
            if (pkMode <= 0 || (me.BattleWhichSide > 0 && me.BattleWhichSide == other.BattleWhichSide))
            {
                if (isPromptUnderAttackMessage)
                    HintMainText(GetLanguagesByName("Global_IsOpposition_bnpk"), 10, 3);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A sprite held fast (magic 2201's decoration is on it) can neither move nor cast.
        /// </summary>
        public static bool IsDongJieSprite(GSprite sprite)
        {
            return null != sprite && null != sprite.Root.FindName(StringUtil.substitute("DelayDecoration_{0}", GetMagicCode(2201, "DelayDecoration", sprite)));
        }

        /// <summary>
        /// The magic's decoration attribute ("DelayDecoration", "TargetDecoration"), -1 when it has none.
        /// </summary>
        public static int GetMagicCode(int magicCode, string attribute, GSprite sprite)
        {
            MagicsVO magic = ConfigMagic.GetMagicsXmlNodeByID(magicCode);
            if (null == magic)
                return -1;
            return attribute == "DelayDecoration" ? magic.DelayDecoration : attribute == "TargetDecoration" ? magic.TargetDecoration : -1;
        }

        public static bool CanMapUseMagic(GMapData map, int skillID)
        {
            return !map.ForbidMagics.Contains(skillID);
        }

        public static bool CanMapUseGoods(GMapData map, int goodsID)
        {
            return !map.ForbidGoods.Contains(goodsID);
        }

        /// <summary>
        /// Sends the use of the goods from the bag; false when the bag holds none.
        /// </summary>
        public static bool UsingGoodsByID(int goodsID)
        {
            foreach (GoodsData goods in Data.roleData.GoodsDataList ?? new List<GoodsData>())
            {
                if (goods.GoodsID == goodsID && goods.GCount > 0)
                {
                    GameInstance.Game.SpriteUseGoods(goods.Id, goodsID);
                    goodsCoolDownTicks[goodsID] = GetCorrectLocalTime();
                    return true;
                }
            }
            return false;
        }

        public static void GetMapMinLevelAndZhuanSheng(int mapCode, out int minLevel, out int minZhuanSheng)
        {
            XElement map = LoadXml("Map/" + mapCode);
            minLevel = null == map ? 0 : (int?)map.Attribute("MinLevel") ?? 0;
            minZhuanSheng = null == map ? 0 : (int?)map.Attribute("MinZhuanSheng") ?? 0;
        }

        public static bool CanAutoUseHorse()
        {
            return false;
        }

        public static void QuickUseHorse()
        {
        }

        #endregion rules on sprites

        #region names and marks

        /// <summary>
        /// The sprite name of an NPC.
        /// </summary>
        public static string GetNPCName(int npcID)
        {
            return StringUtil.substitute("Role_{0}", 0x60000000 + npcID);
        }

        public static NPCTaskState GetNPCTaskState(int npcID)
        {
            NPCTaskState state;
            Data.NPCTaskStates.TryGetValue(npcID, out state);
            return state;
        }

        public static string FormatShowName(RoleData roleData)
        {
            return roleData.RoleName;
        }

        public static string GetBHZhiWu(int zhiWu)
        {
            return GetLanguagesByName(StringUtil.substitute("Global_BHZhiWu_{0}", zhiWu));
        }

        public static string GetPKKingSpriteName(RoleData roleData)
        {
            return string.Empty;
        }

        public static int GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs index)
        {
            return GetRoleCommonUseParamsValue(Data.roleData, index);
        }

        public static int GetRoleCommonUseParamsValueForOtherRole(int roleID, RoleCommonUseIntParamsIndexs index)
        {
            RoleData roleData;
            return Data.OtherRoles.TryGetValue(roleID, out roleData) ? GetRoleCommonUseParamsValue(roleData, index) : 0;
        }

        private static int GetRoleCommonUseParamsValue(RoleData roleData, RoleCommonUseIntParamsIndexs index)
        {
            List<int> values = roleData.RoleCommonUseIntPamams;
            return null != values && (int)index < values.Count ? values[(int)index] : 0;
        }

        public static int GetChengJiuLevel(int roleID)
        {
            return GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ChengJiuLevel);
        }

        public static int GetLingDiIDByMapCode2(int mapCode)
        {
            return -1;
        }

        public static BangHuiLingDiItemData GetBHIDByLingDiID(int lingDiID)
        {
            return null;
        }

        public static bool IsBattleMap()
        {
            return false;
        }

        public static bool CanShowRoleHeadPic(bool otherRole)
        {
            return true;
        }

        public static RoleData ClientDataToRoleDataMini(RoleDataMini mini)
        {
            return new RoleData { RoleID = mini.RoleID, RoleName = mini.RoleName, PosX = mini.PosX, PosY = mini.PosY, RoleDirection = mini.RoleDirection, LifeV = mini.LifeV, MaxLifeV = mini.LifeV };
        }

        public static void AddSpriteJingMaiUpDeco(GSprite sprite, RoleData roleData)
        {
        }

        #endregion names and marks

        #region texts over the scene

        public static void HintMainText(string text, int fontSize, int seconds)
        {
            Super.HintMainText(text, fontSize, seconds);
        }

        private static void ShowFloatText(Transform parent, string name, string text, float seconds)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.AddComponent<UILabel>().text = text;
            Object.Destroy(go, seconds);
        }

        /// <summary>
        /// The injury over the injured sprite ("!" marks a burst).
        /// </summary>
        public static void BattleHandleEx(GSprite sprite, int burst, double injure, double life, int flyDirection)
        {
            if (null != sprite.The3DGameObject)
                ShowFloatText(sprite.The3DGameObject.transform, "BattleText", (burst > 0 ? "!" : "") + "-" + injure, 1f);
        }

        public static void BattleHandleEx(GSprite attacker, GSprite injured, int burst, double injure, double life, double flyDirection, bool self)
        {
            BattleHandleEx(injured, burst, injure, life, (int)flyDirection);
        }

        /// <summary>
        /// A text over the leader for ms milliseconds (experience or gold earned).
        /// </summary>
        public static void ShowTextForExpOrGold(ColorSL color, string text, float ms, float x, float y)
        {
            GSprite leader = null == Data.GameScene ? null : Data.GameScene.GetLeader();
            if (null != leader && null != leader.The3DGameObject)
                ShowFloatText(leader.The3DGameObject.transform, "ExpText", text, ms / 1000f);
        }

        /// <summary>
        /// A level up shows over the sprite.
        /// </summary>
        public static void EarnLevel(GSprite sprite, bool levelChanged)
        {
            if (levelChanged && null != sprite.The3DGameObject)
                ShowFloatText(sprite.The3DGameObject.transform, "LevelUp", GetLanguagesByName("Global_EarnLevel"), 2f);
        }

        #endregion texts over the scene
    }
}
