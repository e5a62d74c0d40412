/*
 * Keeps the leader's pet near the leader and refreshes the decorations drawn over character
 * sprites: team flags, guild text and colour, and title images chosen from role data or from
 * per-role parameters. For pet following, the target point comes from GetAStepPoint. It takes a
 * point along the line between two positions and falls back to a four-direction search when that
 * point is blocked. It then clamps the point to the map and moves it to the centre of its grid
 * cell. Each UpdateX method takes a sprite and its RoleData and returns early on a null sprite.
 * The UpdateLeaderX wrappers pass in Leader and the player's global role data. The sprite helpers
 * register objects through ObjectsManager and move pre-loaded sprites from LoadingSpriteCacheDict
 * into the scene.
 */
using System;
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Interface;
using Server.Tools;
using Server.Data;

namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        #region 处理宠物到宠物的跟随
        /// <summary>
        /// Picks one of three distance bands around the leader. Within 210 the pet is left in
        /// place, beyond 600 it is placed next to the leader at once, and in between it walks. Both
        /// moving branches aim at the point GetAStepPoint gives 200 units from the leader on the
        /// pet's side, so the pet settles beside the leader rather than on top of it. It returns at
        /// once when there is no leader or the leader has no pet.
        /// </summary>
        private void ProcessPetTrackingLeader()
        {
            if (Leader == null || Leader.Pet == null)
            {
                return;
            }

            Point apt;
            GSprite pet = Leader.Pet;
            if (Global.InCircle(Leader.Coordinate, pet.Coordinate, 210))
            {
                // Inside the 210 band, the pet is only checked when it is standing and its last
                // action was at least 5000 ms ago by the corrected local clock.
                if (pet.Action == GActions.Stand && Global.GetCorrectLocalTime() - pet.LastActionTicks >= 5000)
                {
                }
            }
            else if (!Global.InCircle(Leader.Coordinate, pet.Coordinate, 600))
            {
                // Beyond 600 the pet is too far to walk, so SpriteChangePos places it on the
                // player's current map. It is given the direction computed from the leader and pet
                // coordinates.
                apt = GetAStepPoint(Leader.Coordinate, pet.Coordinate, 200);

                int dir;
                dir = (int)Global.GetDirectionByTan(Leader.Coordinate.X, Leader.Coordinate.Y, pet.Coordinate.X, pet.Coordinate.Y);

                GameInstance.Game.SpriteChangePos(pet.RoleID, Global.Data.roleData.MapCode, apt.X, apt.Y, dir);
            }
            else
            {
                // Between 210 and 600 the pet walks. Because the target is snapped to a cell
                // centre, a pet already standing on that centre gets no move request.
                apt = GetAStepPoint(Leader.Coordinate, pet.Coordinate, 200);
                if (apt.X != pet.Coordinate.X || apt.Y != pet.Coordinate.Y)
                {
                    // The pet's current PathString is passed along with its start point and the
                    // snapped target.
                    GameInstance.Game.SpriteMoveTo2(pet.RoleID, pet.Coordinate, apt, 2, 0, 4, pet.PathString);
                }
            }
        }

        /// <summary>
        /// 获得pt1到pt2的线段上距离pt1后stepLength点的位置
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        private Point GetAStepPoint(Point pt1, Point pt2, int stepLength)
        {
            Point apt;
            // With two distinct points, the candidate is taken stepLength along the pt1-to-pt2
            // line. If it falls on an obstruction, GetAPointIn4Direction searches for a point
            // stepLength around pt1 using the map's fixed obstruction grid and dimensions.
            if (pt1 != pt2)
            {
                apt = Global.GetExtensionPoint(pt1, pt2, stepLength);

                if (Global.OnObstruction(apt, CurrentMapData))
                {
                    apt = Global.GetAPointIn4Direction(pt1, stepLength, CurrentMapData.fixedObstruction, CurrentMapData.MapWidth,
                        CurrentMapData.MapHeight, CurrentMapData.GridSizeX, CurrentMapData.GridSizeY);
                }
            }
            else
            {
                // Equal points give no direction, so a diagonal offset of minus stepLength on both
                // axes is tried instead. For example, pt1 (500, 400) with a step of 200 gives
                // (300, 200), with the same obstruction fallback.
                apt = new Point(pt1.X - stepLength, pt1.Y - stepLength);
                if (Global.OnObstruction(apt, CurrentMapData))
                {
                    apt = Global.GetAPointIn4Direction(pt1, stepLength, CurrentMapData.fixedObstruction, CurrentMapData.MapWidth,
                       CurrentMapData.MapHeight, CurrentMapData.GridSizeX, CurrentMapData.GridSizeY);
                }
            }


            // Clamps into [0, MapWidth] and [0, MapHeight] so that a negative offset or an
            // extension past the edge stays on the map. For example, (-50, 200) becomes (0, 200).
            apt.X = apt.X >= 0 ? apt.X : 0;
            apt.X = apt.X <= CurrentMapData.MapWidth ? apt.X : CurrentMapData.MapWidth;

            apt.Y = apt.Y >= 0 ? apt.Y : 0;
            apt.Y = apt.Y <= CurrentMapData.MapHeight ? apt.Y : CurrentMapData.MapHeight;

            //对点进行歪着处理纠偏，用于客户端显示；这是因为服务器发过来的目标可能是不对齐的（整数）
            GMapData mapData = CurrentMapData;
            // Integer division finds the grid cell, then the point is moved to that cell's centre.
            // With 64x32 cells, (150, 70) lies in cell (2, 2) and becomes (2*64+32, 2*32+16) =
            // (160, 80).
            int gradX = apt.X / mapData.GridSizeX;
            int gradY = apt.Y / mapData.GridSizeY;
            apt = new Point(gradX * mapData.GridSizeX + (int)mapData.GridSizeX / 2, gradY * mapData.GridSizeY + (int)mapData.GridSizeY / 2);


            return apt;
        }

        #endregion 处理宠物到宠物的跟随

        #region 组队小旗帜相关

        /// <summary>
        /// 更新队伍小旗帜显示
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="flagsVisible"></param>
        /// <param name="isTeamLeader"></param>
        private void UpdateTeamFlags(GSprite sprite, bool flagsVisible, bool isTeamLeader)
        {
            if (null == sprite)
            {
                return;
            }

            //先设置可见
            sprite.FlagsVisible = flagsVisible;

            // FlagsType encodes the flag: 1 for the team leader, 2 for other members, and 0
            // whenever the flags are hidden. Hiding therefore always resets the type, whatever
            // isTeamLeader is.
            if (flagsVisible)
            {
                if (isTeamLeader)
                {
                    //亮红旗
                    sprite.FlagsType = 1;
                }
                else
                {
                    //灰绿旗
                    sprite.FlagsType = 2;
                }
            }
            else
            {
                sprite.FlagsType = 0;
            }
        }
        #endregion 组队小旗帜相关
        #region 各个飘字相关

        /// <summary>
        /// 更新玩家技能飘字
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateSkillWord(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }
        }

        /// <summary>
        /// 更新主角技能飘字
        /// </summary>
        public void UpdateLeaderSkillWord()
        {
            // Skips a missing leader or a dead one, meaning VLife is at or below zero.
            if (null == Leader || Leader.VLife <= 0)
            {
                return;
            }

            UpdateSkillWord(Leader, Global.Data.roleData);
        }

        /// <summary>
        /// 更新玩家脉冲飘字
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateJingMaiWord(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }
        }

        /// <summary>
        /// 更新主角脉冲飘字
        /// </summary>
        public void UpdateLeaderJingMaiWord()
        {
            // Same guard as the skill-word wrapper: no update for a missing or dead leader.
            if (null == Leader || Leader.VLife <= 0)
            {
                return;
            }

            UpdateJingMaiWord(Leader, Global.Data.roleData);
        }

        #endregion 各个飘字相关

        #region 战色名相关

        /// <summary>
        /// 更新战色名图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateBattleNameImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            // A BattleNameIndex of zero or less hides the image and clears its URL. A positive
            // index selects a png by number, e.g. index 3 gives BattleNames/3.png.
            if (roleData.BattleNameIndex <= 0)
            {
                sprite.BattleNameVisible = false;
                sprite.BattleNameImageURL = null;
                return;
            }

            string url = StringUtil.substitute("NetImages/GameRes/Images/BattleNames/{0}.png", roleData.BattleNameIndex);
            if (null != url)
            {
                sprite.BattleNameVisible = true;
                sprite.BattleNameImageURL = url;
            }
            else
            {
                sprite.BattleNameVisible = false;
                sprite.BattleNameImageURL = null;
            }
        }

        #endregion 战色名相关

        #region 英雄称号

        /// <summary>
        /// 更新英雄称号图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateHeroIndexImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }
        }

        #endregion 英雄称号

        #region 帮会职位

        /// <summary>
        /// 更新帮会信息
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateBangHuiInfo(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            // When BHZhiWu is positive, the faction text is the guild name and the position title
            // from GetBHZhiWu, joined by a middle dot. Otherwise it is the guild name alone.
            sprite.VFaction = roleData.BHZhiWu > 0 ? StringUtil.substitute("{0}·{1}", roleData.BHName, Global.GetBHZhiWu(roleData.BHZhiWu)) : roleData.BHName;

            //当前用户，从绿色变成淡蓝色
            if (sprite.SpriteType == GSpriteTypes.Me)
            {
                // The local player's own sprite always gets the light blue brush (ARGB FF, 99, CC,
                // FF), even though it shares its own faction.
                sprite.FactionBrush = new SolidColorBrush(ColorSL.FromArgb(0xFF, 0X99, 0XCC, 0XFF));
            }
            else
            {
                // Other sprites are green when their FactionID equals the player's Faction and
                // light blue otherwise, so guild mates stand out.
                if (Global.Data.roleData.Faction == sprite.FactionID)
                {
                    sprite.FactionBrush = new SolidColorBrush(ColorSL.FromArgb(0xFF, 0x00, 0xFF, 0x00));
                }
                else
                {
                    sprite.FactionBrush = new SolidColorBrush(ColorSL.FromArgb(0xFF, 0X99, 0XCC, 0XFF));
                }
            }
        }

        #endregion 帮会职位

        #region 排行榜
        /// <summary>
        /// 更新排行榜最高榜和杀人榜
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdatePaiHangImages(GSprite sprite, RoleData roleData)
        {
            // This display check runs before the null-sprite check, so when role head pictures
            // cannot be shown the method returns whatever the sprite is.
            if (!Global.CanShowRoleHeadPic(true))
            {
                return;
            }

            if (null == sprite)
            {
                return;
            }
        }
        #endregion 排行榜
        #region 皇城职位

        /// <summary>
        /// 更新皇城职位图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateHuangChengImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }
        }
        #endregion 皇城职位

        #region 领地职位

        /// <summary>
        /// 更新领地词缀
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateLingDiWord(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }
        }
        #endregion 领地职位

        #region 小强WIP标记

        /// <summary>
        /// 更新小强WIP标记
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateLittleVIP(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            // Visibility follows IsVIP > 0 alone. The image level maps IsVIP 3 to 1, 6 to 2 and
            // every other value to 0, so IsVIP 1 shows LittleVIP/0.png.
            if (roleData.IsVIP > 0)
            {
                sprite.LittleVIPVisible = true;
            }
            else
            {
                sprite.LittleVIPVisible = false;
            }
            int nVIPLevel = 0;
            if (roleData.IsVIP == 3)
            {
                nVIPLevel = 1;
            }
            else if (roleData.IsVIP == 6)
            {
                nVIPLevel = 2;
            }
            // The URL is assigned even when the marker is hidden, so a hidden sprite still holds a
            // level 0 path.
            string url = StringUtil.substitute("NetImages/GameRes/Images/LittleVIP/{0}.png", nVIPLevel);
            sprite.LittleVIPImageURL = url;
        }

        /// <summary>
        /// 更新主角小强WIP标记
        /// </summary>
        public void UpdateLeaderLittleVIP()
        {
            // Same guard as the other leader wrappers: nothing happens for a missing or dead
            // leader.
            if (null == Leader || Leader.VLife <= 0)
            {
                return;
            }
            UpdateLittleVIP(Leader, Global.Data.roleData);
        }

        #endregion 小强WIP标记

        #region 节日称号

        /// <summary>
        /// 更新节日称号图片     
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateJieriWord(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            // Resets to hidden first, so a role whose JieriChengHao drops to zero or below loses
            // its earlier image. A positive value selects JieRiWords/{value}.png.
            sprite.JieriWordVisible = false;
            sprite.JieriWordImageURL = null;

            int nJieri = roleData.JieriChengHao;
            if (nJieri <= 0)
            {
                return;
            }

            string url = StringUtil.substitute("NetImages/GameRes/Images/JieRiWords/{0}.png", nJieri);
            if (null != url)
            {
                sprite.JieriWordVisible = true;
                sprite.JieriWordImageURL = url;
            }
        }

        #endregion 节日称号

        #region 成就相关

        /// <summary>
        /// 更新主角成就图片
        /// </summary>
        public void UpdateLeaderChengJiuImage()
        {
            // Unlike the skill and pulse wrappers, this does not check the leader's VLife. A null
            // Leader is stopped by the callee's null check.
            UpdateChengJiuImage(Leader, Global.Data.roleData);
        }

        /// <summary>
        /// 更新成就图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateChengJiuImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            int nChengJiuLevel = 0;

            // The local player's level comes from GetChengJiuLevel(0). Other roles read the
            // ChengJiuLevel entry of their common parameters by RoleID, so roleData is not read
            // here.
            if (GSpriteTypes.Me == sprite.SpriteType)
            {
                nChengJiuLevel = Global.GetChengJiuLevel(0);
            }
            else
            {
                nChengJiuLevel = Global.GetRoleCommonUseParamsValueForOtherRole(sprite.RoleID, RoleCommonUseIntParamsIndexs.ChengJiuLevel);
            }

            // A level of zero or less clears the flag to an empty string. A positive level becomes
            // a resource key rather than an image path, e.g. level 4 gives chengjiu4.
            if (nChengJiuLevel <= 0)
            {
                sprite.ChengjiuFlag = string.Empty;
                return;
            }

            string sUrl = StringUtil.substitute("chengjiu{0}", nChengJiuLevel);

            //读取成就图片
            if (null != sUrl)
            {
                sprite.ChengjiuFlag = sUrl;
            }
        }
        #endregion 成就相关

        #region 传奇经脉相关
        /// <summary>
        /// 更新主角传奇经脉图片
        /// </summary>
        public void UpdateLeaderChuanQiJingMaiImage()
        {
            // Like the achievement wrapper, this has no VLife check and relies on the callee's
            // null check.
            UpdateChuanQiJingMaiImage(Leader, Global.Data.roleData);
        }

        /// <summary>
        /// 更新传奇经脉图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateChuanQiJingMaiImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            int nJingMaiLevel = 0;

            // Same split as the achievement image, using the JingMaiLevel parameter. The local
            // player reads its own parameters without a RoleID, and other roles are looked up by
            // RoleID.
            if (GSpriteTypes.Me == sprite.SpriteType)
            {
                nJingMaiLevel = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.JingMaiLevel);
            }
            else
            {
                nJingMaiLevel = Global.GetRoleCommonUseParamsValueForOtherRole(sprite.RoleID, RoleCommonUseIntParamsIndexs.JingMaiLevel);
            }

            // A level of zero or less hides the image and clears its URL. A positive level selects
            // JingMaiWords/{level}.png.
            if (nJingMaiLevel <= 0)
            {
                sprite.ChuanQiJingMaiVisible = false;
                sprite.ChuanQiJingMaiImageURL = null;

                return;
            }

            string url = StringUtil.substitute("NetImages/GameRes/Images/JingMaiWords/{0}.png", nJingMaiLevel);

            if (null != url)
            {
                sprite.ChuanQiJingMaiVisible = true;
                sprite.ChuanQiJingMaiImageURL = url;
            }
            else
            {
                sprite.ChuanQiJingMaiVisible = false;
                sprite.ChuanQiJingMaiImageURL = null;
            }

        }
        #endregion 传奇经脉相关

        #region 传奇武学相关

        /// <summary>
        /// 更新主角传奇武学图片
        /// </summary>
        public void UpdateLeaderChuanWuXueImage()
        {
            UpdateChuanWuXueImage(Leader, Global.Data.roleData);
        }

        /// <summary>
        /// 更新传奇武学图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateChuanWuXueImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            int nWuXueLevel = 0;

            // Reads WuXueLevel the same way: from the player's own parameters for the local
            // sprite, by RoleID otherwise. Zero or less hides the image, and a positive level
            // selects WuXueWords/{level}.png.
            if (GSpriteTypes.Me == sprite.SpriteType)
            {
                nWuXueLevel = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.WuXueLevel);
            }
            else
            {
                nWuXueLevel = Global.GetRoleCommonUseParamsValueForOtherRole(sprite.RoleID, RoleCommonUseIntParamsIndexs.WuXueLevel);
            }

            if (nWuXueLevel <= 0)
            {
                sprite.ChanQiWuXueVisible = false;
                sprite.ChanQiWuXueImageURL = null;

                return;
            }

            string url = StringUtil.substitute("NetImages/GameRes/Images/WuXueWords/{0}.png", nWuXueLevel);

            if (null != url)
            {
                sprite.ChanQiWuXueVisible = true;
                sprite.ChanQiWuXueImageURL = url;
            }
            else
            {
                sprite.ChanQiWuXueVisible = false;
                sprite.ChanQiWuXueImageURL = null;
            }
        }
        #endregion 传奇武学相关

        #region 王城领主图标

        /// <summary>
        /// 更新皇城领地图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateWangChengImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            // A role with no guild, meaning Faction zero or less, never gets the icon.
            if (roleData.Faction <= 0)
            {
                sprite.HuangChengNameVisible = false;
                sprite.HuangChengNameImageURL = null;
                return;
            }

            // Looks up the guild holding territory ID 6. The icon is shown only when that guild ID
            // is positive and equals the role's Faction; a missing record hides it.
            BangHuiLingDiItemData bangHuiLingDiItemData = Global.GetBHIDByLingDiID(6);
            if (null == bangHuiLingDiItemData || bangHuiLingDiItemData.BHID <= 0 || bangHuiLingDiItemData.BHID != roleData.Faction)
            {
                sprite.HuangChengNameVisible = false;
                sprite.HuangChengNameImageURL = null;
                return;
            }

            // Every qualifying role shows the same fixed image rather than one chosen by index.
            string url = StringUtil.substitute("NetImages/GameRes/Images/HuangChengNames/10.png");
            if (null != url)
            {
                sprite.HuangChengNameVisible = true;
                sprite.HuangChengNameImageURL = url;
            }
            else
            {
                sprite.HuangChengNameVisible = false;
                sprite.HuangChengNameImageURL = null;
            }
        }
        #endregion 王城领主图标

        #region 军衔称号
        /// <summary>
        /// 更新主角军衔称号图片
        /// </summary>
        public void UpdateLeaderJunxianImage()
        {
            UpdateJunxianImage(Leader, Global.Data.roleData);
        }

        /// <summary>
        /// 更新军衔称号图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="roleData"></param>
        public void UpdateJunxianImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            int nJunXianLevel = 0;

            // The level comes from the ShengWangLevel parameter, read from the player's own
            // parameters for the local sprite and by RoleID otherwise.
            if (GSpriteTypes.Me == sprite.SpriteType)
            {
                nJunXianLevel = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWangLevel);
            }
            else
            {
                nJunXianLevel = Global.GetRoleCommonUseParamsValueForOtherRole(sprite.RoleID, RoleCommonUseIntParamsIndexs.ShengWangLevel);
            }

            // Zero or less clears JunxianFlag to an empty string. A positive level sets a resource
            // key, e.g. level 3 gives junxian3.
            if (nJunXianLevel <= 0)
            {
                sprite.JunxianFlag = string.Empty;
                return;
            }

            string sUrl = StringUtil.substitute("junxian{0}", nJunXianLevel);

            //读取军衔图片
            if (null != sUrl)
            {
                sprite.JunxianFlag = sUrl;
            }
        }
        #endregion 军衔称号

        /// <summary>
        /// Looks up an object by name in ObjectsManager. FindSprite casts the result with as, so a
        /// missing object or one that is not a GSprite comes back as null.
        /// </summary>
        public IObject FindName(string name)
        {
            return ObjectsManager.FindSprite(name);
        }


        public GSprite FindSprite(string name)
        {
            return FindName(name) as GSprite;
        }

        /// <summary>
        /// Registers the sprite with ObjectsManager through Add; Remove is the static counterpart
        /// used to unregister.
        /// </summary>
        private void AddSprite(GSprite sprite)
        {
            Add(sprite);
        }

        private void Add(IObject obj)
        {
            ObjectsManager.Add(obj);
        }

        public static void Remove(IObject obj)
        {
            ObjectsManager.Remove(obj);
        }

        /// <summary>
        /// Copies the server-sent role fields onto a sprite. It turns the three UInt32 colours into
        /// brushes, casts magic and the coordinate's X and Y to int, and keeps the full coordinate
        /// as OrigCoordinate.
        /// </summary>
        void LoadSprite(GSprite sprite, int roleID, int roleSex,
            String name, String faction, String otherName, String sname, int occupation, int extensionID,
            UInt32 factionColor, UInt32 otherNameColor, UInt32 snameColor, double life, int pkMode, int pkValue,
            double currentMagic, int equipmentBody, int equipmentWeapon, Point coordinate, int direction, double lifeTotalWidth, double moveSpeed,
            int factionID, bool addToCanvas, String otherGoodsList = "", string wing = "", string flypet = "")
        {
            sprite.Name = name;
            sprite.RoleID = roleID;
            sprite.RoleSex = roleSex;
            sprite.FactionID = factionID;
            // A null or empty faction or other-name leaves the sprite's current text as it is.
            // sname is always assigned and also becomes ShowName.
            if (!String.IsNullOrEmpty(faction))
            {
                sprite.VFaction = faction;
            }
            if (!String.IsNullOrEmpty(otherName))
            {
                sprite.VOtherName = otherName;
            }
            sprite.VSName = sname;
            sprite.ShowName = sname;
            sprite.Occupation = occupation;
            sprite.ExtensionID = extensionID;
            sprite.FactionBrush = new SolidColorBrush(factionColor);
            sprite.OtherNameBrush = new SolidColorBrush(otherNameColor);
            sprite.SNameBrush = new SolidColorBrush(snameColor);
            sprite.VLife = life;
            sprite.PKMode = (GPKModes)pkMode;
            sprite.CurrentMagic = (int)currentMagic;
            sprite.EquipmentBody = equipmentBody;
            sprite.EquipmentWeapon = equipmentWeapon;
            sprite.cx = (int)coordinate.X;
            sprite.cy = (int)coordinate.Y;
            sprite.OrigCoordinate = coordinate;
            sprite.Direction = direction;
            sprite.LifeTotalWidth = lifeTotalWidth;
            sprite.otherGoodsList = otherGoodsList;
            sprite.SpriteMoveSpeed = moveSpeed;
            sprite.wing = wing;
            sprite.Flypet = flypet;
            
            // When addToCanvas is false the sprite is filled in but not registered. The Stand
            // action is still set after registration either way.
            if (addToCanvas)
            {
                Add(sprite);
            }

            sprite.Action = GActions.Stand;
        }

        /// <summary>
        /// Moves a pre-loaded sprite out of LoadingSpriteCacheDict into the scene at (x, y) and
        /// returns it. It returns null when roleID is not cached. Removing the entry first means
        /// one cached sprite is added only once.
        /// </summary>
        private GSprite AddCachingSpriteToCanvas(int roleID, int x, int y)
        {
            GSprite sprite = null;
            if (!LoadingSpriteCacheDict.ContainsKey(roleID))
            {
                return null;
            }

            sprite = LoadingSpriteCacheDict[roleID];
            LoadingSpriteCacheDict.Remove(roleID);
            sprite.Coordinate = new Point(x, y);

            AddSprite(sprite);
            // Every sprite is started. Sprites of type Other are hidden instead of shown when the
            // HideOtherRoles setting is on, and all other types are shown.
            if (sprite.SpriteType == GSpriteTypes.Other)
            {
                if (!Global.Data.SysSetting.HideOtherRoles)
                {
                    sprite.Start();
                    sprite.ShowObject();
                }
                else
                {
                    sprite.Start();
                    sprite.HideObject();
                }
            }
            else
            {
                sprite.Start();
                sprite.ShowObject();
            }

            return sprite;
        }

        /// <summary>
        /// Discards a cached sprite that was never placed: it is taken out of the cache and passed
        /// to Global.RemoveObject with false. It returns false when roleID was not cached.
        /// </summary>
        private bool RemoveCachingSprite(int roleID)
        {
            GSprite sprite = null;
            if (!LoadingSpriteCacheDict.ContainsKey(roleID))
            {
                return false;
            }

            sprite = LoadingSpriteCacheDict[roleID];
            LoadingSpriteCacheDict.Remove(roleID);

            Global.RemoveObject(sprite, false);
            return true;
        }

        #region 地图编码&类型

        /// <summary>
        /// 获取和设置当前地图编号
        /// </summary>
        private int MapCode { get; set; }

        /// <summary>
        /// 获取和设置当前地图图片编号
        /// </summary>
        private int MapPicCode { get; set; }

        public MapTypes currMapType { get; set; }

        #endregion 地图其它

        /// <summary>
        /// The setter writes the backing field only when the new point differs by Equals.
        /// </summary>
        public Point SectionCenter
        {
            get { return _SectionCenter; }
            set
            {
                if (!_SectionCenter.Equals(value))
                {
                    _SectionCenter = value;
                }
            }

        }
    }
}
