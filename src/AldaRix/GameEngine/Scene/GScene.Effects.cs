/*
 * Attaches timed decorations, colour tints and transparency to sprites from the status fields in
 * RoleData, MonsterData and buffer lists. It also spawns scripted skill effects, builds fake-role
 * sprites, and turns joystick, mouse and touch input into leader movement and click handling. Most
 * status helpers hand a decoration or colour id, a start value and a duration to AddDelayDeco or
 * AddDelayColor. LoadFakeRole creates a GSprite, wires its coordinate and death events, loads it,
 * then runs the Update* and Add* helpers. UpdateLeaderDirection keeps _LastDir and
 * _PressJoystickCount between frames, and UpdateSelectedObject sends each new press to
 * HandleAS3MouseDownEvent, which ends in HandleMouseDownPoint.
 */
using System;
using System.Collections.Generic;

using AldaRix.Drawing;
using AldaRix.GameEngine.Data;
using Server.Data;
using Server.Tools;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Decoration;

namespace AldaRix.GameEngine.Scene
{
    public partial class GScene
    {
        #region
        /// <summary>
        /// Adds decoration 31 only when the sprite's raw Occupation equals ROLE_OCCUPATION_FS and
        /// FSHuDunStart is positive. FSHuDunStart and FSHuDunSeconds go to AddDelayDeco unchanged.
        /// Unlike AddMingZhongDec, the occupation is not mapped through CalcOriginalOccupationID
        /// first.
        /// </summary>
        private void AddFSHuDunDec(GSprite sprite, RoleData roleData)
        {
            if (null == sprite || null == roleData)
            {
                return;
            }
            if (sprite.Occupation != (int)ROLE_OCCUPATION_TYPES.ROLE_OCCUPATION_FS)
            {
                return;
            }
            // A start of zero or less means the status is inactive, so FSHuDunStart = 0 adds
            // nothing.
            if (roleData.FSHuDunStart <= 0)
            {
                return;
            }
            AddDelayDeco(sprite, 31, roleData.FSHuDunStart, roleData.FSHuDunSeconds);
        }


        /// <summary>
        /// Applies the status as a colour tint through AddDelayColor rather than as a decoration.
        /// The monster version below uses the same id 43, so players and monsters get the same
        /// tint.
        /// </summary>
        private void AddZhongDuStatus(GSprite sprite, RoleData roleData)
        {
            if (null == sprite || null == roleData)
            {
                return;
            }
            if (roleData.ZhongDuStart <= 0)
            {
                return;
            }

            AddDelayColor(sprite, 43, roleData.ZhongDuStart, roleData.ZhongDuSeconds);
        }

        /// <summary>
        /// Same rule as AddZhongDuStatus, but it reads the start and duration from MonsterData.
        /// </summary>
        private void AddZhongDuStatusToMonster(GSprite sprite, MonsterData monsterData)
        {
            if (null == sprite || null == monsterData)
            {
                return;
            }
            if (monsterData.ZhongDuStart <= 0)
            {
                return;
            }

            AddDelayColor(sprite, 43, monsterData.ZhongDuStart, monsterData.ZhongDuSeconds);
        }

        /// <summary>
        /// Sets the sprite to 20% visibility whenever DSHideStart is positive. No duration is read
        /// here, so the sprite stays at 0.2 until RemoveDSHide sets it back to 1.
        /// </summary>
        private void AddDSHide(GSprite sprite, RoleData roleData)
        {
            if (null == sprite || null == roleData)
            {
                return;
            }
            if (roleData.DSHideStart <= 0)
            {
                return;
            }

            sprite.TransparentVisible = 0.2;
        }

        private void RemoveDSHide(GSprite sprite)
        {
            if (null == sprite)
            {
                return;
            }

            sprite.TransparentVisible = 1;
        }

        /// <summary>
        /// Clears the LingDi word and its image URL on every map whose LingDi id is not 2, whether
        /// or not it is a battle map. Only on battle maps are the formatted ShowName and a visible
        /// LingDi word set. On a non-battle map with LingDi id 2, nothing changes.
        /// </summary>
        public void UpdateBattleSideImage(GSprite sprite, RoleData roleData)
        {
            if (null == sprite)
            {
                return;
            }

            if( Global.GetLingDiIDByMapCode2(roleData.MapCode) != 2)
            {
                sprite.LingDiWordVisible = false;
                sprite.LingDiWordImageURL = null;
            }

            if( false == Global.IsBattleMap() )
            {
                return;
            }

            sprite.ShowName = Global.FormatShowName(roleData);
            sprite.LingDiWordVisible = true;
        }

        /// <summary>
        /// Acts only on the sprite whose ExtensionID equals the SheLiZhiYuanNPCID system parameter.
        /// </summary>
        private void HandleSheLiZhiYuanNPCDeco(GSprite sprite)
        {
            if (null == sprite)
            {
                return;
            }

            int SheLiZhiYuanNPCID = (int)Global.GetSystemParamIntByName("SheLiZhiYuanNPCID");
            if (sprite.ExtensionID != SheLiZhiYuanNPCID)
            {
                return;
            }

            // Any earlier decoration with this name is removed first, so repeated calls never
            // stack copies. Because the removal comes before the HuangDiRoleID check, a local
            // player with HuangDiRoleID > 0 ends up with no decoration at all.
            GDecoration deco = sprite.Root.FindName("SheLiZhiYuanDeco") as GDecoration;
            if (null != deco)
            {
                Global.RemoveObject(deco, true);
                deco = null;
            }

            if (Global.Data.roleData.HuangDiRoleID > 0)
            {
                return;
            }

            // Creates looping decoration 40001 at the sprite's centre and makes it a child of
            // sprite.Root, so the later FindName lookup can locate it by name.
            deco = Global.GetDecoration(40001, GDecorationTypes.Loop,
    new Point(sprite.CenterX, sprite.CenterY), false, null, -1, -1, true, false);
            if (null != deco)
            {
                deco.Name = "SheLiZhiYuanDeco";

                sprite.Root.Children.Add(deco);
                // Keeps the new decoration hidden while the sprite itself is not shown.
                if (false == sprite.CurrentObjectState)
                {
                    deco.HideObject();
                }
            }
        }
        #endregion

        #region 技能特效处理
        //飞行物
        public GameObject AddFlyEffect(GSprite fromSprite, GSprite toSprite, DecorationDestroyNotifyHandler decorationDestroyNotify)
        {
            // Spawns decoration 81 at the source sprite and flies it toward a point above the
            // target. That point uses the target's x and z, and its y is raised by the target's
            // mesh height. For example, a target at y = 1 with mesh height 2 gives an aim point at
            // y = 3. Returns null when the decoration cannot be created.
            GDecoration deco = Global.GetDecoration(81, GDecorationTypes.Loop,
                    fromSprite.Coordinate, true, null, -1, -1, true, false);
            if (deco == null) return null;
            deco.Name = "JuQing_baozha";
            
            Add(deco);
            deco.DecorationDestroyNotify = decorationDestroyNotify;
            Vector3 sizeV = U3DUtils.GetMeshSize(toSprite.The3DGameObject.transform);            
            Vector3 centV = new Vector3(toSprite.The3DGameObject.transform.position.x,
                toSprite.The3DGameObject.transform.position.y + sizeV.y,
                toSprite.The3DGameObject.transform.position.z);            
            deco.AddFly(centV, 5f);
            EffectManager effectMgr = deco.The3DGameObject.GetComponent<EffectManager>();
            // Sets the effect lifetime on the decoration's EffectManager to 20, separate from the
            // speed of 5 passed to AddFly.
            effectMgr.TimeTotal = 20f;
            return deco.The3DGameObject;
        }

        //在精灵上的爆炸效果
        public GameObject AddSpriteEffect(GSprite toSprite, DecorationDestroyNotifyHandler decorationDestroyNotify)
        {
            // Places decoration 82 at 0.3 units along the target's forward direction, raised by
            // its mesh height. The point is then pulled 10% of the way toward the main camera.
            // Example: a target at the origin facing +z, mesh height 2 and camera at (0, 10, -10):
            // first (0, 2, 0.3), after Lerp (0, 2.8, -0.73).
            Vector3 sizeV = U3DUtils.GetMeshSize(toSprite.The3DGameObject.transform);
            GDecoration deco = Global.GetDecoration(82, GDecorationTypes.Loop,
            	toSprite.Coordinate, true, null, -1, -1, true, false);
            if (deco == null) return null;
            deco.Name = "JuQing_baozha";
            
            Add(deco);
            Vector3 forV = toSprite.The3DGameObject.transform.TransformDirection(Vector3.forward) * 0.3f;
            forV = new Vector3(forV.x, forV.y + sizeV.y, forV.z);
            forV += toSprite.The3DGameObject.transform.position;
            if (null != Global.MainCamera)
            {
                forV = Vector3.Lerp(forV, Global.MainCamera.transform.position, 0.1f);
            }
            
			// Writing the transform directly replaces the placement from toSprite.Coordinate
			// passed to GetDecoration.
			deco.The3DGameObject.transform.position = forV;
            deco.DecorationDestroyNotify = decorationDestroyNotify;
            return deco.The3DGameObject;
        }

        public GameObject AddDiaoQiaoEffect(DecorationDestroyNotifyHandler decorationDestroyNotify)
        {
            return null;
        }

        //调侨特技效果播放中，当箭射穿第一石柱的爆炸效果
        public GameObject AddDiaoQiaoBaoZhaEffect(DecorationDestroyNotifyHandler decorationDestroyNotify)
        {
            // The grid point only seeds GetDecoration. The fixed localPosition set afterwards
            // decides where decoration 85 appears.
            Point grid = new Point(77, 63);
            GDecoration deco = Global.GetDecoration(85, GDecorationTypes.Loop, grid);
            if (deco == null) return null;
            deco.Name = "JuQing_DiaoQiaoBaoZha";
            Add(deco);
            deco.DecorationDestroyNotify = decorationDestroyNotify;
            deco.The3DGameObject.transform.localPosition = new Vector3(76.94f, 50.5f, 62.97f);
            return deco.The3DGameObject;
        }

        /// <summary>
        /// Same pattern as AddDiaoQiaoBaoZhaEffect, with decoration 84, grid (0, 0) and its own
        /// fixed position. It uses the same name, so a lookup by name cannot tell the two apart.
        /// </summary>
        public GameObject AddShiGuanEffect(DecorationDestroyNotifyHandler decorationDestroyNotify)
        {
            Point grid = new Point(0, 0);
            GDecoration deco = Global.GetDecoration(84, GDecorationTypes.Loop, grid);
            if (deco == null) return null;
            deco.Name = "JuQing_DiaoQiaoBaoZha";
            Add(deco);
            deco.DecorationDestroyNotify = decorationDestroyNotify;
            deco.The3DGameObject.transform.localPosition = new Vector3(97.61f, 50.5f, 62.86f);
            return deco.The3DGameObject;
        }
        #endregion

        #region 状态
        /// <summary>
        /// Needs a non-empty BufferDataList. Each buffer whose State is non-zero and whose BufferID
        /// matches a configured pair gets that pair's decoration, timed by the buffer's StartTime
        /// and BufferSecs.
        /// </summary>
        private void AddMingZhongDec(GSprite sprite, RoleData roleData)
        {
            if (null == sprite || null == roleData || null == roleData.BufferDataList || roleData.BufferDataList.Count == 0)
            {
                return;
            }

            // BuffMagicDict is parsed from the BuffMagic system parameter only once and then stays
            // cached in Global. Entries are split by '|' and values by ','.
            if (null == Global.BuffMagicDict)
            {
                Global.BuffMagicDict = Global.GetSystemParamIntDictByName("BuffMagic", '|', ',');
            }

            // The dictionary is keyed by original occupation, so every occupation id that
            // CalcOriginalOccupationID maps to the same value shares one list.
            int originalOccupation = Global.CalcOriginalOccupationID(sprite.Occupation);
            int[] iArray = null;
            if (Global.BuffMagicDict.TryGetValue(originalOccupation, out iArray))
            {
                for (int i = 0; i < roleData.BufferDataList.Count; i++)
                {
                    // Each array is read as (decoId, bufferId) pairs. For [501, 7, 502, 9], a live
                    // buffer with BufferID 9 adds decoration 502. The bound Length - 1 skips a
                    // trailing unpaired value: for length 5 only n = 0 and n = 2 run.
                    for (int n = 0; n < iArray.Length - 1; n += 2)
                    {
                        if (roleData.BufferDataList[i].State != 0 && iArray[n + 1] == roleData.BufferDataList[i].BufferID)
                        {
                            int decoId = iArray[n];

                            AddDelayDeco(sprite, decoId, roleData.BufferDataList[i].StartTime,
                                roleData.BufferDataList[i].BufferSecs);
                        }
                    }
                }
            }
        }
        #endregion

        #region 婚迷
        /// <summary>
        /// The only helper in this group that skips a duration of 0. The ones below pass any
        /// seconds value to AddDelayDeco.
        /// </summary>
        private void AddHunMiDec(GSprite sprite, long startTicks, int seconds)
        {
            if (null == sprite || 0 == seconds)
            {
                return;
            }
            AddDelayDeco(sprite, 105, startTicks, seconds);
        }

        /// <summary>
        /// Adds decoration 106 for the given start and duration; the only check is for a null
        /// sprite.
        /// </summary>
        private void AddSlowDec(GSprite sprite, long startTicks, int seconds)
        {
            if (null == sprite)
            {
                return;
            }
            AddDelayDeco(sprite, 106, startTicks, seconds);
        }
        #endregion

        #region 定身
        /// <summary>
        /// Adds decoration 2201, timed by the caller's start ticks and seconds.
        /// </summary>
        private void AddDingShenDec(GSprite sprite, long startTicks, int seconds)
        {
            if (null == sprite)
            {
                return;
            }
            AddDelayDeco(sprite, 2201, startTicks, seconds);
        }
        #endregion

        #region 命降
        /// <summary>
        /// Adds decoration 120, timed by the caller's start ticks and seconds.
        /// </summary>
        private void AddAttackDownDec(GSprite sprite, long startTicks, int seconds)
        {
            if (null == sprite)
            {
                return;
            }
            AddDelayDeco(sprite, 120, startTicks, seconds);
        }
        #endregion

        #region 防降
        /// <summary>
        /// Adds decoration 305, timed by the caller's start ticks and seconds.
        /// </summary>
        private void AddDefenseDownDec(GSprite sprite, long startTicks, int seconds)
        {
            if (null == sprite)
            {
                return;
            }
            AddDelayDeco(sprite, 305, startTicks, seconds);
        }
        #endregion

        #region
        /// <summary>
        /// Adds decoration 204, timed by the caller's start ticks and seconds.
        /// </summary>
        private void AddHitDownDec(GSprite sprite, long startTicks, int seconds)
        {
            if (null == sprite)
            {
                return;
            }
            AddDelayDeco(sprite, 204, startTicks, seconds);
        }
        #endregion

        public GSprite LoadFakeRole(Server.Data.FakeRoleData fakeRoleData, bool addToCanvas)
        {
            // Builds a full RoleData from the mini data, then reads the position and facing
            // straight from the mini record. The sprite name is "Role_" plus FakeRoleID, and
            // FakeRoleID is also the id passed to LoadSprite.
            Server.Data.RoleData roleData = Global.ClientDataToRoleDataMini(fakeRoleData.MyRoleDataMini);
            double curX = fakeRoleData.MyRoleDataMini.PosX;
            double curY = fakeRoleData.MyRoleDataMini.PosY;
            double curDirection = fakeRoleData.MyRoleDataMini.RoleDirection;

            string name = StringUtil.substitute("Role_{0}", fakeRoleData.FakeRoleID);

            GSprite otherRole = new GSprite();
            otherRole.BattleWhichSide = roleData.BattleWhichSide;
            otherRole.FakeRoleType = (FakeRoleType)fakeRoleData.FakeRoleType;
            otherRole.SpriteType = GSpriteTypes.FakeRole;
            // Each coordinate change goes to UpdateFakeRoleEvent, which keeps the map grid cell
            // and weapon placement in step with movement.
            otherRole.CoordinateChanged += new CoordinateEventHandler((sender) =>
            {
                UpdateFakeRoleEvent(sender);
            });
            // On death, listeners are told with ShowDlg false. The leader's lock is dropped if it
            // pointed at this sprite, any stored poison-like timer is zeroed, and the death
            // decoration is added.
            otherRole.SpriteDead += new EventHandler((s, e) =>
            {
                if (null != SpriteDeadNotify)
                {
                    SpriteNotifyEventArgs otherRoleDeadEventArgs = new SpriteNotifyEventArgs();
                    otherRoleDeadEventArgs.RoleID = (s as GSprite).RoleID;
                    otherRoleDeadEventArgs.SpriteType = (s as GSprite).SpriteType;
                    otherRoleDeadEventArgs.ShowDlg = false;
                    otherRoleDeadEventArgs.ExtensionID = (s as GSprite).ExtensionID;
                    SpriteDeadNotify(this, otherRoleDeadEventArgs);
                }

                // The leader's lock is held as a sprite name, so the match is by Name, not by
                // RoleID.
                if ((s as GSprite).Name == this.Leader.LockObject)
                {
                    SetLockDeco(s as GSprite, false);
                    this.Leader.LockObject = null;
                }

                // Zeroing ZhongDuStart means a later AddZhongDuStatus call with this RoleData adds
                // no tint, because that method skips any start of zero or less.
                if (Global.Data.OtherRoles.ContainsKey((s as GSprite).RoleID))
                {
                    RoleData rd = Global.Data.OtherRoles[(s as GSprite).RoleID];
                    rd.ZhongDuStart = 0;
                    rd.ZhongDuSeconds = 0;
                }

                AddSpriteDeadDeco(s as GSprite);

            });
            // When BHZhiWu is positive, the guild text is BHName, a separator and the position
            // name. Otherwise it is BHName alone.
            LoadSprite(otherRole, fakeRoleData.FakeRoleID, roleData.RoleSex, name,
                roleData.BHZhiWu > 0 ? StringUtil.substitute("{0}{1}{2}", roleData.BHName, Global.GetLang("•"), Global.GetBHZhiWu(roleData.BHZhiWu)) : roleData.BHName,
                roleData.OtherName, roleData.RoleName, roleData.Occupation,
                (int)fakeRoleData.ToExtensionID, Global.Data.FactionBrushColor, Global.Data.OtherNameBrushColor,
                Global.Data.SnameBrushColor, roleData.LifeV,
                ((int)roleData.PKMode), roleData.PKValue, -1.0, roleData.BodyCode, roleData.WeaponCode,
                new Point((int)curX, (int)curY),
                (int)curDirection, Global.Data.LifeTotalWidth, 1.0, roleData.Faction, addToCanvas, "", "", "");
            otherRole.PKKingSpriteName = Global.GetPKKingSpriteName(roleData);
            // Max life is set to the current LifeV, so the life bar starts full.
            otherRole.VLifeMax = roleData.LifeV;
            RefreshSpriteLife(otherRole);
            UpdateNameColor(otherRole, roleData);
            otherRole.VPK = roleData.PKValue;
            UpdatePKValue(roleData, otherRole);
            UpdateTeamFlags(otherRole, roleData.TeamID > 0, roleData.TeamLeaderRoleID == otherRole.RoleID);
            UpdateSkillWord(otherRole, roleData);
            UpdateLittleVIP(otherRole, roleData);
            UpdateJingMaiWord(otherRole, roleData);

            UpdateBattleNameImage(otherRole, roleData);
            UpdateHeroIndexImage(otherRole, roleData);
            UpdateChengJiuImage(otherRole, roleData);
            UpdateChuanQiJingMaiImage(otherRole, roleData);
            UpdateChuanWuXueImage(otherRole, roleData);
            UpdateHuangChengImage(otherRole, roleData);
            UpdateWangChengImage(otherRole, roleData);
            UpdateLingDiWord(otherRole, roleData);
            UpdateBattleSideImage(otherRole, roleData);
            UpdateJieriWord(otherRole, roleData);
            UpdateMarketName(otherRole, roleData);

            AddMingZhongDec(otherRole, roleData);
            // A role loaded at zero life starts in the death pose, because the action is set
            // before Start.
            if (roleData.LifeV <= 0)
            {
                otherRole.Action = GActions.Death;
            }
            // Both branches call Start. With HideOtherRoles on, the sprite still runs and is only
            // hidden afterwards.
            if (false == Global.Data.SysSetting.HideOtherRoles)
            {
                otherRole.Start();
            }
            else
            {
                otherRole.Start();
                otherRole.HideObject();
            }

            Global.AddSpriteJingMaiUpDeco(otherRole, roleData);

            //添加皇室和皇后特效
            AddHuangDiDec(otherRole);
            AddHuangHouDec(otherRole, roleData);

            // These run after Start, and each returns early when its own status field shows the
            // status is inactive.
            AddFSHuDunDec(otherRole, roleData);
            AddZhongDuStatus(otherRole, roleData);
            AddDSHide(otherRole, roleData);
            AddMaBiStatus(otherRole, roleData);
            // Weapon placement is chosen once at spawn; after that, UpdateFakeRoleEvent changes it
            // only when the safe-region state flips.
            otherRole.ChangeWeaponsPosition(this.InSafeRegion(otherRole));

            return otherRole;
        }

        private void UpdateFakeRoleEvent(GSprite sprite)
        {
            // While EnableChangMap is false, movement does not update the grid.
            if (false == this.EnableChangMap)
            {
                return;
            }

            // The cast comes before the integer division: cx = 130 with GridSizeX = 64 gives cell
            // 2.
            int curGridX = (int)sprite.cx / this.CurrentMapData.GridSizeX;
            int curGridY = (int)sprite.cy / this.CurrentMapData.GridSizeY;
            if (curGridX != sprite.OldGridX || curGridY != sprite.OldGridY)
            {
                // The sprite is moved between grid cells only when its cell changes. The old cell
                // is then overwritten so the next move starts from the right place.
                Global.CurrentMapData._MapGrid.MoveObjectEx(sprite.OldGridX, sprite.OldGridY, curGridX, curGridY, sprite);

                sprite.OldGridX = curGridX;
                sprite.OldGridY = curGridY;

                bool newInSafeRegion = this.InSafeRegion(sprite);
                // ChangeWeaponsPosition runs only when the safe-region state differs from the one
                // the sprite last recorded.
                if (newInSafeRegion != sprite.IsInSafeRegion)
                {
                    sprite.ChangeWeaponsPosition(newInSafeRegion);
                }
            }
        }

        /// <summary>
        /// Outside auto-fight, every item may be picked up.
        /// </summary>
        private bool CanAutoFightGetThings(int goodsID)
        {
            if (false == Global.IsAutoFighting())
            {
                return true;
            }
            // During auto-fight, pickup is refused when both flags are off or the goods config is
            // missing.
            if (false == Global.Data.AutoFightData.AutoGetEquips
                && false == Global.Data.AutoFightData.AutoGetThings)
            {
                return false;
            }
            GoodVO goodVO = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            if (null == goodVO)
            {
                return false;
            }

            // Categories 0 to 30 count as equipment and need AutoGetEquips; every other category,
            // negatives included, needs AutoGetThings. Category 12 with AutoGetEquips off returns
            // false; category 40 with AutoGetThings on returns true.
            int goodsCategory = goodVO.Categoriy;
            if (goodsCategory >= 0 && goodsCategory < 31)
            {
                if (false == Global.Data.AutoFightData.AutoGetEquips)
                {
                    return false;
                }
            }
            else
            {
                if (false == Global.Data.AutoFightData.AutoGetThings)
                {
                    return false;
                }
            }

            return true;
        }

        public void ShowGoodsPackName(bool value)
        {
            List<IObject> myRoleList = ObjectsManager.GetObjectsList();
            for (int n = 0; n < myRoleList.Count; n++)
            {
                if (myRoleList[n] is GGoodsPack)
                {
                    var myRole = myRoleList[n] as GGoodsPack;
                    // The value is ORed with the saved setting, so passing false cannot hide names
                    // while ShowGoodsPackName is on.
                    myRole.TextVisible = value || Global.Data.SysSetting.ShowGoodsPackName;
                }
            }
        }

        public bool HasGoodsPack()
        {
            // Returns true at the first GGoodsPack found in the object list.
            List<IObject> myRoleList = ObjectsManager.GetObjectsList();
            for (int n = 0; n < myRoleList.Count; n++)
            {
                if (myRoleList[n] is GGoodsPack)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Disables the shake component rather than removing it. Does nothing when there is no main
        /// camera or no such component.
        /// </summary>
        public void ClearScreenShake()
        {
            if (null == Camera.main)
                return;

            XftCameraShakeComp cameraShake = Camera.main.GetComponent<XftCameraShakeComp>();
            if (null == cameraShake)
                return;

            cameraShake.enabled = false;
        }

        /// <summary>
        /// 根据摇杆方向，更新玩家的方向和位置
        /// </summary>
        /// <returns>是否需要继续更新</returns>
        private bool UpdateLeaderDirection(bool forceMove = false)
        {
            // Returns false when there is no joystick or leader, or when Global.IsDongJieSprite
            // reports the leader. In those cases no movement state is touched.
            UIJoystick joyStick = Global.Joystick;
            if (null == joyStick || null == Leader)
            {
                return false;
            }
            if (Global.IsDongJieSprite(Leader))
            {
                return false;
            }

            Vector2 inputPosition = Vector2.zero;            
            // Both calls write to inputPosition, so the value stored later comes from
            // GetInputDirection. direction is the 36-way value, and direction2 is the value used
            // for WaitingDirection.
            int direction = Global.GetInput36Direction(joyStick, out inputPosition);
            int direction2 = Global.GetInputDirection(joyStick, out inputPosition);
            if (direction >= 0)
            {
                //正在闪现瞬移
                if (this.OnLeaderPreMove())
                {
                    return false;
                }

                //正在摆摊
                if (IsInStalling())
                {
                    return false;
                }

                //取消自动寻路
                this.CancelAutoFindRoad(true);

                //手动操作时，没有Storyboard时，立即移动
                if(false == forceMove)
                {
                    // While a Leader storyboard is running, a new move starts only when the
                    // direction differs from last frame's _LastDir. With the same direction, the
                    // running storyboard just continues.
                    if(null != Global.FindStoryboard("Leader"))
                    {
                        //Storyboard存在时，方向变化后，立即移动
                        if(direction != this._LastDir)
                        {
                            Global.RemoveStoryboard("Leader");
                            forceMove = true;    
                        }
                    }
                    else
                    {
                        forceMove = true;
                    }                    
                }

                // Returns before _LastDir is updated, so the next frame still compares against the
                // last direction that was not blocked.
                if (!Global.CanMoveByRay2(Leader, direction))
                {
                    GCDDebug.Log("移动的方向上有碰撞体，不能行走!");
                    return false;
                }

                //手动操作立即移动
                if (forceMove)
                {
                    GActions moveAction = GActions.Run;
                    // Counts frames that issued a move; the counter goes back to 0 whenever the
                    // stick is released.
                    _PressJoystickCount++;
                    if (_PressJoystickCount >= 5 && !IsInSafeRegion)
                    {
                        moveAction = GActions.Run;
                    }

                    // Any running camera shake is turned off before the leader moves.
                    ClearScreenShake();
                    this.MoveByDirectionBy36Dir(direction, direction2, false, (int)moveAction);
                }

                // The joystick position and direction2 are recorded even on frames where no new
                // move was issued.
                this.LastJoyPosition = inputPosition;
                Leader.LastJoyPosition = this.LastJoyPosition;
                Leader.WaitingDirection = direction2;
            }
            else
            {
                // Releasing the stick clears the counter and both stored joystick positions.
                _PressJoystickCount = 0;
                this.LastJoyPosition = Vector2.zero;
                Leader.LastJoyPosition = Vector2.zero;
            }

            // A negative direction is stored too. Releasing and then pushing the same way again
            // therefore counts as a direction change and removes the storyboard.
            _LastDir = direction;

            return true;
        }

        private void UpdateSelectedObject()
        {
            Vector3 pos = Vector3.zero;

            // In the editor and the Windows player, only the left mouse button pressed this frame
            // counts.
            if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                bool ok = false;
                if (Input.GetMouseButtonDown(0))
                {
                    pos = Input.mousePosition;
                    ok = true;
                }

                if (ok)
                {
                    HandleAS3MouseDownEvent(pos);
                }
            }
            else
            {
                // Touches 0 and 1 are checked separately, so two fingers landing in the same frame
                // call the handler twice.
                if (Input.touchCount > 0)
                {
                    Vector2 posv2 = Vector2.zero;
                    Touch touch0 = Input.GetTouch(0);
                    if (touch0.phase == TouchPhase.Began)
                    {
                        posv2 = Input.GetTouch(0).position;
                        pos = new Vector3(posv2.x, posv2.y);

                        HandleAS3MouseDownEvent(pos);
                    }
                }

                if (Input.touchCount > 1)
                {
                    Vector2 posv2 = Vector2.zero;
                    Touch touch0 = Input.GetTouch(1);
                    if (touch0.phase == TouchPhase.Began)
                    {
                        posv2 = Input.GetTouch(1).position;
                        pos = new Vector3(posv2.x, posv2.y);

                        HandleAS3MouseDownEvent(pos);
                    }
                }
            }
        }

        private void HandleAS3MouseDownEvent(Vector3 position)
        {
            // Clicks are ignored without a leader, while map changes are disabled, when
            // Global.IsDongJieSprite reports the leader, or when the main camera is not active.
            if (null == this.Leader || false == this.EnableChangMap)
            {
                return;
            }
            if (Global.IsDongJieSprite(this.Leader))
            {
                return;
            }

            if (false == Global.IsMainCamera)
            {
                return;
            }

            // Casts a ray along +z from the click point as seen by the camera that renders the
            // MUUI layer. RaycastAll is not layer-masked, and the first hit whose tag is not
            // Non-Barrier stops handling. Clicks over those colliders never reach the world.
            int nMuUIMask = LayerMask.NameToLayer("MUUI");//获取MUUI层
            Camera CameraByMUUI = UIHelper.FindCameraForLayer(nMuUIMask, -1);//获取可渲染MUIU层的摄像机
            if (CameraByMUUI)
            {
                Vector3 vec3World = CameraByMUUI.ScreenToWorldPoint(position);//获取鼠标转到世界坐标
                vec3World.z = -10.0f;
                //射线方法检测MUUI层中对象,且该对象tag不是Non-Barrier是的话直接return
                UnityEngine.Ray CamRay = new Ray(vec3World, Vector3.forward);
                RaycastHit[] hits = Physics.RaycastAll(CamRay);
                if (null != hits && hits.Length > 0)
                {
                    foreach (RaycastHit hit in hits)
                    {
                       
                        if (hit.collider.tag != "Non-Barrier")
                            return;
                    }
                }
            }

            if (Camera.main == null)
            {
                return;
            }

            //位置存储为格式化之后的值
            Vector3 vec3 = Camera.main.ScreenToWorldPoint(position);
            var newPos = new Point((int)(vec3.x * 100), (int)(vec3.z * 100));
            CurDestinationPos = newPos;

            double curTime = Global.GetCorrectLocalTime();
            // Clicks within 300 of the previous one increase MuchClickNum, otherwise it resets.
            // Clicks at 1000, 1200 and 1600 add 1 at 1200, then reset to 0 at 1600.
            if (curTime - LeftButtonClickTicks <= 300)
            {
                MuchClickNum++;
            }
            else
            {
                MuchClickNum = 0;
            }
            LeftButtonClickTicks = curTime;
            // Clears the pending attack point and the goods pack waiting to be opened, so only
            // this click's target remains.
            ShiftAttackWaitingPos = new Point(-1, -1);
            ToOpenGoodsPack = null;

            // Listeners are told of every click that passed the UI check, even while stalling,
            // because this runs before IsInStalling.
            if (null != LeftButtonClickOnSprite)
            {
                SpriteNotifyEventArgs spriteDeadEventArgs = new SpriteNotifyEventArgs();
                spriteDeadEventArgs.RoleID = -1;
                spriteDeadEventArgs.SpriteType = GSpriteTypes.Leader;
                spriteDeadEventArgs.ShowDlg = false;
                spriteDeadEventArgs.ExtensionID = -1;
                LeftButtonClickOnSprite(this, spriteDeadEventArgs);
            }
            if (IsInStalling())
            {
                return;
            }

            bool firstAltCtrlLeftMouseButton = false;
            bool secondAltCtrlLeftMouseButton = true;

            // When CancelAutoFindRoad reports a cancelled route, this click is used up. With
            // secondAltCtrlLeftMouseButton set to true above, it drops the leader's lock and
            // stores the point as ShiftAttackWaitingPos instead of moving.
            if (CancelAutoFindRoad(false))
            {
                //第二次按Alt+Ctrl+鼠标左键取消自动寻路后，默认触发
                if (secondAltCtrlLeftMouseButton)
                {
                    if (null != Leader.LockObject)
                    {
                        SetLockDeco(FindSprite(Leader.LockObject), false);
                        Leader.LockObject = null;
                    }

                    this.ShiftAttackWaitingPos = newPos;
                }
                return;
            }

            this.HideMouseLeftButtonUpEffect();

            //判断角色死亡状态。死亡不操作
            if (this.Leader.VLife <= 0)
            {
                return;
            }

            //Leader朝左右冲撞冲锋等移动时禁止接收鼠标移动
            if (Leader.SkillMoveType == GSkillMoveType.Rotate)
            {
                return;
            }

            HandleMouseDownPoint(position, secondAltCtrlLeftMouseButton, firstAltCtrlLeftMouseButton);
        }
    }
}
