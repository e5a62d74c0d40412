/*
 * Chooses which skill the leader casts during automatic combat, uses potions or leave-map items
 * automatically, and follows a multi-map route toward a destination. GetAutoUseSkillID tries a
 * chain of candidates in order and falls back to the occupation's base skill; the attack-range
 * helpers and the per-second auto-attack routines all use it. AutoUseSkillManager calls
 * AutoDrinkOptions before any combat check, so potion use does not depend on having a target.
 * AutoFindRoad stores a route and its options in Global.Data, PathFindTick drives
 * ProcessAutoFindRoad, which walks that route one map at a time, and CancelAutoFindRoad resets the
 * same shared fields.
 */
using System;
using System.Linq;
using AldaRix.Drawing;

using Server.Data;
using Server.Tools;

using AldaRix.GameFramework.Logic;

using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

namespace AldaRix.GameEngine.Scene
{
    /// <summary>
    ///include Maps. Player, Crete, monster
    /// </summary>
    public partial class GScene
    {
        ////add for auto attack
        public int GetAutoUseSkillID(bool shiftPressed = false)
        {
            // Candidates are tried in order: temp waiting skill, externally queued skill,
            // auto-fight skill, default skill, then base skill. Each must be positive, allowed on
            // the current map, off cooldown and pass SkillNeedMagicVOk; the first one that passes
            // is returned. A candidate that fails only SkillNeedMagicVOk shows a hint and lets the
            // chain continue.
            int skillID = GetTempWaitingSkillID();
            if (skillID > 0 && Global.CanMapUseMagic(CurrentMapData, skillID))
            {
                if (!Global.SkillCoolDown(skillID))
                {
                    if (SkillNeedMagicVOk(skillID))
                    {
                        return skillID;
                    }
                    else
                    {
                        if (null != Global.GetSkillDataByID(skillID))
                        {
                            string skillName = Global.GetSkillNameByID(skillID);
                            // The hint substitutes the skill name into localized text, and only
                            // appears when skill data exists for the ID, so unknown IDs fall
                            // through silently.
                            Global.HintMainText(StringUtil.substitute(Global.GetLanguagesByName("GScene_AutoFight_wfsyjn"), skillName), 10, 3);
                        }
                    }
                }
            }

            // The externally queued skill is only considered while auto fighting, so outside auto
            // fight it stays queued without being used.
            if (ExternalQueueSkillID > 0 && Global.IsAutoFighting() && Global.CanMapUseMagic(CurrentMapData, ExternalQueueSkillID))
            {
                if (Global.SkillCoolDown(ExternalQueueSkillID) == false)
                {
                    if (SkillNeedMagicVOk(ExternalQueueSkillID))
                    {
                        return ExternalQueueSkillID;
                    }
                    else
                    {
                        if (null != Global.GetSkillDataByID(ExternalQueueSkillID))
                        {
                            string skillName = Global.GetSkillNameByID(ExternalQueueSkillID);
                            Global.HintMainText(StringUtil.substitute(Global.GetLanguagesByName("GScene_AutoFight_wfsyjn"), skillName), 10, 3);
                        }
                    }
                    // Reached only when the queued skill is off cooldown but fails
                    // SkillNeedMagicVOk, so it is dropped. While it is still cooling down it stays
                    // queued for a later call.
                    ExternalQueueSkillID = -1;
                }
            }

            if (CanUseAutoFightSkillID())
            {
                int autoSkillID = GetAutoFightSkillID();

                // The default skill is skipped here because it is handled further down with the
                // base-skill fallback.
                if (autoSkillID > 0 && autoSkillID != Global.Data.roleData.DefaultSkillID && Global.CanMapUseMagic(CurrentMapData, autoSkillID))
                {
                    bool isCoolDown = Global.SkillCoolDown(autoSkillID);

                    if (isCoolDown == false)
                    {
                        if (SkillNeedMagicVOk(autoSkillID))
                        {
                            return autoSkillID;
                        }
                        else
                        {
                            if (null != Global.GetSkillDataByID(autoSkillID))
                            {
                                string skillName = Global.GetSkillNameByID(autoSkillID);
                                Global.HintMainText(StringUtil.substitute(Global.GetLanguagesByName("GScene_AutoFight_wfsyjn"), skillName), 10, 3);
                            }
                        }
                    }
                }

            }
            int continueAutoFightSkillID = -1;
            // From here every rejection returns the base skill for the occupation. With occupation
            // above zero, shift forces the base skill before the default skill is even checked.
            int baseSkillID = Global.GetBaseSkillID(Global.Data.roleData.Occupation);
            if (Global.Data.roleData.Occupation > 0)
            {
                if (shiftPressed)
                {
                    return baseSkillID;
                }
            }

            // A DefaultSkillID of zero or below means no default skill is set, so the base skill
            // is used.
            if (Global.Data.roleData.DefaultSkillID <= 0)
            {
                return baseSkillID;
            }

            continueAutoFightSkillID = Global.Data.roleData.DefaultSkillID;
            //如果不能固定技能攻击
            if (!Global.CanMapUseMagic(CurrentMapData, continueAutoFightSkillID))
            {
                return baseSkillID;
            }

            //如果技能冷却还没结束
            if (Global.SkillCoolDown(continueAutoFightSkillID))
            {
                return baseSkillID;
            }

            //如果魔法不够
            if (!SkillNeedMagicVOk(continueAutoFightSkillID))
            {
                if (null != Global.GetSkillDataByID(continueAutoFightSkillID))
                {
                    string skillName = Global.GetSkillNameByID(continueAutoFightSkillID);
                    Global.HintMainText(StringUtil.substitute(Global.GetLanguagesByName("GScene_AutoFight_wfsyjn"), skillName), 10, 3);
                }
                // Example: if the default skill is allowed and off cooldown but fails
                // SkillNeedMagicVOk, the hint is shown and the base skill is returned instead.
                return baseSkillID;
            }

            return continueAutoFightSkillID;
        }


        /// <summary>
        /// Converts a skill's AttackDistance into whole grid cells along X. A negative argument
        /// resolves the skill through GetAutoUseSkillID, which can show hints as a side effect. A
        /// skill with no config counts as 1 cell.
        /// </summary>
        public int GetSkillAttackGridNum(int forceUseSkillID = -1)
        {
            int skillID = forceUseSkillID;

            if (skillID < 0)
                skillID = GetAutoUseSkillID();

            MagicsVO magicData = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            if (null == magicData)
                return 1;

            int attackDistance = magicData.AttackDistance;

            // Integer division truncates. For example, AttackDistance 250 with GridSizeX 64 gives
            // 3 cells.
            return (attackDistance / CurrentMapData.GridSizeX);
        }


        /// <summary>
        /// Same lookup as GetSkillAttackGridNum, but returns the raw AttackDistance in map units.
        /// It defaults to 100 when the skill has no config.
        /// </summary>
        public int GetSkillAttackDistance(int forceUseSkillID = -1)
        {
            int skillID = forceUseSkillID;
            if (skillID < 0)
                skillID = GetAutoUseSkillID();

            MagicsVO magicData = ConfigMagic.GetMagicsXmlNodeByID(skillID);
            if (null == magicData)
                return 100;

            int attackDistance = magicData.AttackDistance;
            return attackDistance;
        }

        public void AutoUseSkillManager()
        {
            //add for auto magic
            long ticks = Global.GetCorrectLocalTime();
            // Throttled to one pass per 1000 ticks. The timestamp is stored before the other
            // checks, so a pass that bails out still uses up its slot.
            if (ticks - LastAutoUseSkillManagerTicks < (long)1000)
            {
                return;
            }
            LastAutoUseSkillManagerTicks = ticks;

            if (null == Leader || Leader.VLife <= 0)
            {
                return;
            }

            //检查是否自动补血补蓝
            AutoDrinkOptions();

            // AutoDrinkOptions has already run by now. The checks that follow only decide whether
            // an attack is issued.
            if (Leader.LockObject == null)
                return;

            if (!Global.IsAutoFighting())
                return;

            if (Leader.Action == GActions.Magic)
                return;

            // No automatic attack is issued while the scene reports a safe region.
            if (InSafeRegion()) //如果荒野中进入安全区, 就不能攻击
            {
                return;
            }

            if (Leader.LockObject == null)
            {
                return;
            }

            GSprite lockSprite = Global.FindSprite(Leader.LockObject);
            if (lockSprite == null)
            {
                return;
            }

            // Locked monsters of the CaiJi and CaiJiByTime types are never auto-attacked.
            if (lockSprite.SpriteType == GSpriteTypes.Monster)
            {
                if (lockSprite.MonsterType == MonsterTypes.CaiJi ||
                     lockSprite.MonsterType == MonsterTypes.CaiJiByTime
                    )
                {
                    return;
                }
            }

            int skillID = GetAutoUseSkillID();

            // With a fight radius of 8 or less, the skill is cast directly at the locked object
            // with no target point. A larger radius makes the locked sprite the selection and
            // routes the cast through ExternalSkillAttack.
            int attackRadios = AldaRix.GameEngine.Logic.Global.Data.AutoFightData.FightRadius;
            if (attackRadios <= 8)
            {
                DoMagicAttack(skillID, new Point(-1, -1), Leader.LockObject);
            }
            else
            {
                SelectedSprite = lockSprite;
                ExternalSkillAttack(skillID);
            }            
        }

        /// <summary>
        /// Reports waiting while the leader has a current magic set and a move storyboard is still
        /// running under the leader's name.
        /// </summary>
        private bool IsMagicWaiting(int occupation)
        {
            if (Leader.CurrentMagic >= 0 && Global.FindMoveStroyboard(Leader.Name))
                return true;
            return false;
        }

        /// <summary>
        /// Casts nothing. It only records the auto-fight skill as the temp waiting skill when it is
        /// usable, so the next GetAutoUseSkillID call returns it first.
        /// </summary>
        private void AutoUseSkillZS()
        {
            int autoSkillID = GetAutoFightSkillID ();

            if (autoSkillID > 0 && !Global.SkillCoolDown(autoSkillID)
                && SkillNeedMagicVOk(autoSkillID))
            {
                SetTempWaitingSkillID(autoSkillID);
            }
        }

        private void AutoUseSkillFS()
        {
            // Has its own 1000-tick throttle field, independent of AutoUseSkillManager and
            // AutoUseSkillDS.
            long ticks = Global.GetCorrectLocalTime();
            if (ticks - LastAutoUseSkillFSTicks < (long)1000)
            {
                return;
            }
            LastAutoUseSkillFSTicks = ticks;

            if (FindSprite(Leader.LockObject) == null)
            {
                return;
            }

            if (Leader.Action == GActions.Magic)
                return;

            // Movement only blocks the cast when it is a magic move. A plain move storyboard still
            // lets the cast through to the later checks.
            if (Global.FindMoveStroyboard(Leader.Name) && Leader.IsMagicMove)
                return;

            if (!Leader.CanMagic())
            {
                return;
            }

            if (IsMagicWaiting(Leader.Occupation))
            {
                return;
            }

            int skillID = GetAutoUseSkillID();
            DoMagicAttack(skillID, new Point(-1, -1), Leader.LockObject);
        }

        private void AutoUseSkillDS()
        {
            // Same gating and cast as AutoUseSkillFS, but with its own throttle timestamp.
            long ticks = Global.GetCorrectLocalTime();
            if (ticks - LastAutoUseSkillDSTicks < (long)1000)
            {
                return;
            }
            LastAutoUseSkillDSTicks = ticks;

            if (FindSprite(Leader.LockObject) == null)
            {
                return;
            }

            if (Leader.Action == GActions.Magic)
                return;

            if (Global.FindMoveStroyboard(Leader.Name) && Leader.IsMagicMove)
                return;

            if (!Leader.CanMagic())
            {
                return;
            }

            if (IsMagicWaiting(Leader.Occupation))
            {
                return;
            }

            int skillID = GetAutoUseSkillID();

            DoMagicAttack(skillID, new Point(-1, -1), Leader.LockObject);
        }

        private void AutoDrinkOptions()
        {
            bool needAddLife = false;
            bool needAddMagic = false;

            // The life item list is parsed lazily from a comma-separated system parameter. If the
            // parameter is empty, the array stays null, so parsing is retried on every call and
            // life potions are never used.
            if (null == AutoDrinkAddLifeVGoodsIDs)
            {
                string strIDs = Global.StringTrim(Global.GetSystemParamByName("AutoAddLifeVGoodsIDs"));
                if (!string.IsNullOrEmpty(strIDs))
                {
                    string[] fields = strIDs.Split(',');
                    AutoDrinkAddLifeVGoodsIDs = new int[fields.Length];
                    AutoDrinkAddLifeVGoodsLevels = new int[fields.Length];

                    for (int n = 0; n < fields.Length; n++)
                    {
                        int autoLevel = 0;
                        // IDs and required levels are parallel arrays sharing index n. A
                        // non-positive or unknown ID is stored as 0, and the drinking loop skips
                        // it.
                        int goodsID = Global.SafeConvertToInt32(fields[n]);
                        if (goodsID > 0)
                        {
                            GoodVO goodsData = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
                            if (null == goodsData)
                            {
                                goodsID = 0;
                            }
                            else
                            {
                                // The required level is the item's ToZhuanSheng and ToLevel
                                // combined through GetUnionLevel. It is later compared with the
                                // player's own GetUnionLevel.
                                autoLevel = Global.GetUnionLevel(goodsData.ToZhuanSheng, goodsData.ToLevel);
                            }
                        }
                        AutoDrinkAddLifeVGoodsIDs[n] = goodsID;
                        AutoDrinkAddLifeVGoodsLevels[n] = autoLevel;
                    }
                }
            }

            if (null == AutoDrinkAddMagicVGoodsIDs)
            {
                // Built the same way as the life list, from a separate system parameter.
                string strIDs = Global.StringTrim(Global.GetSystemParamByName("AutoAddMagicVGoodsIDs"));
                if (!string.IsNullOrEmpty(strIDs))
                {
                    string[] fields = strIDs.Split(',');
                    AutoDrinkAddMagicVGoodsIDs = new int[fields.Length];
                    AutoDrinkAddMagicVGoodsLevels = new int[fields.Length];

                    for (int n = 0; n < fields.Length; n++)
                    {
                        int autoLevel = 0;
                        int goodsID = Global.SafeConvertToInt32(fields[n]);
                        if (goodsID > 0)
                        {
                            GoodVO goodsData = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
                            if (null == goodsData)
                            {
                                goodsID = 0;
                            }
                            else
                            {
                                autoLevel = Global.GetUnionLevel(goodsData.ToZhuanSheng, goodsData.ToLevel);
                            }
                        }
                        AutoDrinkAddMagicVGoodsIDs[n] = goodsID;
                        AutoDrinkAddMagicVGoodsLevels[n] = autoLevel;
                    }
                }
            }

            long ticks = Global.GetCorrectLocalTime();
            int lifePercent = 0;
            if (Global.Data.roleData.MaxLifeV > 0)
            {
                // Percentages are truncated integers. For example, LifeV 350 of MaxLifeV 1000
                // gives 35. A zero maximum leaves the value at 0, which falls below any positive
                // threshold.
                lifePercent = (int)(Global.Data.roleData.LifeV * 100d / Global.Data.roleData.MaxLifeV);
            }
            int magicPercent = 0;
            if (Global.Data.roleData.MaxMagicV > 0)
            {
                magicPercent = (int)(Global.Data.roleData.MagicV * 100d / Global.Data.roleData.MaxMagicV);
            }

            if (null == this.GuaJiGoAwayGoodsIDs)
            {
                string strIDs = Global.StringTrim(Global.GetSystemParamByName("GuaJiGoAwayGoodsIDs")); //通卷ID和月卷ID
                if (!string.IsNullOrEmpty(strIDs))
                {
                    // Parsed once. The HP and MP branches below use it only when it has at least
                    // two entries.
                    this.GuaJiGoAwayGoodsIDs = Global.String2IntArray(strIDs, ',');
                }
            }

            //挂机模式下 HP、MP不足需要使用通卷/月静后直接回城
            if (Global.Data.AutoFightData.LifeLessThanXDo && lifePercent < Global.Data.AutoFightData.LifeLessThanX)
            {
                int goAwayGoodsID = -1;
                if (null != this.GuaJiGoAwayGoodsIDs && this.GuaJiGoAwayGoodsIDs.Length >= 2)
                {
                    // The chosen index is clamped to 0..1. A setting of 5 becomes 1 and -1 becomes
                    // 0, so only the first two entries are ever used.
                    int itemIndex = Math.Max(0, Global.Data.AutoFightData.LifeLessThanXAutoUse); //0通卷 1月静
                    itemIndex = Math.Min(1, itemIndex);
                    goAwayGoodsID = this.GuaJiGoAwayGoodsIDs[itemIndex];
                }

                if (goAwayGoodsID > 0 &&
                    Global.CanMapUseGoods(CurrentMapData, goAwayGoodsID) &&
                    Global.GetTotalGoodsCountByID(goAwayGoodsID) > 0 &&
                    !Global.GoodsCoolDown(goAwayGoodsID) &&
                    Global.CanUseGoods(goAwayGoodsID, true, false)
                    )
                {
                    //关闭挂机
                    CancelAutoFight(0, true);

                    //使用物品
                    Global.UsingGoodsByID(goAwayGoodsID);
                    // Returning here skips potion drinking and no-drug notification for this pass,
                    // because auto fight was just cancelled and the item was used.
                    return;
                }
            }

            // Reached only when the HP branch did not fire. It uses the same item selection with
            // the MP threshold and setting.
            if (Global.Data.AutoFightData.MagicLessThanXDo && magicPercent < Global.Data.AutoFightData.MagicLessThanX)
            {
                int goAwayGoodsID = -1;
                if (null != this.GuaJiGoAwayGoodsIDs && this.GuaJiGoAwayGoodsIDs.Length >= 2)
                {
                    int itemIndex = Math.Max(0, Global.Data.AutoFightData.MagicLessThanXAutoUse); //0通卷 1月静
                    itemIndex = Math.Min(1, itemIndex);
                    goAwayGoodsID = this.GuaJiGoAwayGoodsIDs[itemIndex];
                }

                if (goAwayGoodsID > 0 &&
                    Global.CanMapUseGoods(CurrentMapData, goAwayGoodsID) &&
                    Global.GetTotalGoodsCountByID(goAwayGoodsID) > 0 &&
                    !Global.GoodsCoolDown(goAwayGoodsID) &&
                    Global.CanUseGoods(goAwayGoodsID, true, false)
                    )
                {
                    //关闭挂机
                    CancelAutoFight(0, true);

                    //使用物品
                    Global.UsingGoodsByID(goAwayGoodsID);
                    return;
                }
            }

            // A life potion is tried only below the AutoLifeV percent, and at least 1000 ticks
            // after the last successful life potion.
            if (null != AutoDrinkAddLifeVGoodsIDs && lifePercent < Global.Data.roleData.AutoLifeV &&
                ticks >= (Global.Data.LastAddLifeTicks + 1000)
               )
            {
                bool drinked = false;
                for (int n = 0; n < AutoDrinkAddLifeVGoodsIDs.Length; n++)
                {
                    if (AutoDrinkAddLifeVGoodsIDs[n] <= 0)
                        continue;

                    if (!Global.CanMapUseGoods(CurrentMapData, AutoDrinkAddLifeVGoodsIDs[n]))
                        continue;

                    if (Global.GetTotalGoodsCountByID(AutoDrinkAddLifeVGoodsIDs[n]) <= 0)
                        continue;

                    if (Global.GetUnionLevel() < AutoDrinkAddLifeVGoodsLevels[n])
                        continue;

                    // An item that is still cooling down counts as handled, so it suppresses the
                    // no-drug notification without using anything.
                    if (Global.GoodsCoolDown(AutoDrinkAddLifeVGoodsIDs[n]))
                    {
                        drinked = true;
                        continue;
                    }

                    if (Global.UsingGoodsByID(AutoDrinkAddLifeVGoodsIDs[n]))
                    {
                        drinked = true;
                        Global.Data.LastAddLifeTicks = ticks;
                        // A successful use continues the loop, so later usable entries are also
                        // tried in the same pass. The magic loop instead stops after its first
                        // success.
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                }
                // True only when the threshold was crossed and no entry was used or cooling down,
                // meaning every listed item was missing, blocked or too high level.
                needAddLife = !drinked;
            }

            if (null != AutoDrinkAddMagicVGoodsIDs && magicPercent < Global.Data.roleData.AutoMagicV
                && ticks >= (Global.Data.LastAddMagicTicks + 1000))
            {
                bool drinked = false;
                for (int n = 0; n < AutoDrinkAddMagicVGoodsIDs.Length; n++)
                {
                    if (AutoDrinkAddMagicVGoodsIDs[n] <= 0)
                        continue;

                    if (!Global.CanMapUseGoods(CurrentMapData, AutoDrinkAddMagicVGoodsIDs[n]))
                        continue;

                    if (Global.GetTotalGoodsCountByID(AutoDrinkAddMagicVGoodsIDs[n]) <= 0)
                        continue;

                    if (Global.GetUnionLevel() < AutoDrinkAddMagicVGoodsLevels[n])
                        continue;

                    if (Global.GoodsCoolDown(AutoDrinkAddMagicVGoodsIDs[n]))
                    {
                        drinked = true;
                        continue;
                    }

                    if (Global.UsingGoodsByID(AutoDrinkAddMagicVGoodsIDs[n]))
                    {
                        drinked = true;
                        Global.Data.LastAddMagicTicks = ticks;
                        // Stops after the first magic item used this pass.
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                needAddMagic = !drinked;
            }

            // Only one notification per call, and the life case takes precedence. DrugType 0 marks
            // life and 1 marks magic. It is suppressed by NoHintNoDrugGoBack or by having no
            // subscriber.
            if (needAddLife)
            {
                if (!NoHintNoDrugGoBack && AutoFightingNoDrugNotfiy != null)
                {
                    AutoFightingNoDrugNotfiy(this, new AutoFightingNoDrugEventArgs() { DrugType = 0, isAutoFight = Global.IsAutoFighting(),
                        autoGoBack = Global.Data.AutoFightData.AutoGoBackWhenNoLifeDrugs});
                }
            }
            else if (needAddMagic)
            {
                if (!NoHintNoDrugGoBack && AutoFightingNoDrugNotfiy != null)
                {
                    AutoFightingNoDrugNotfiy(this, new AutoFightingNoDrugEventArgs() { DrugType = 1, isAutoFight = Global.IsAutoFighting(),
                        autoGoBack = Global.Data.AutoFightData.AutoGoBackWhenNoMagicDrugs });
                }
            }
        }

        public bool IsInStalling()
        {
            // Stalling means the leader's StallName is non-null and non-empty.
            if (null != Leader.StallName
                && string.Empty != Leader.StallName)
            {
                return true;
            }
            return false;
        }

        public bool OnLeaderPreMove()
        {
            // Any stall state other than STALL_NONE blocks movement. It raises the disable-input
            // event with null arguments and returns true so the caller aborts.
            if (Global.g_StallStateType != StallStateTypes.STALL_NONE)
            {
                if (null != m_DisableInputEvent)
                {
                    m_DisableInputEvent(this, (EventArgs)null);
                }
                return true;
            }

            return false;
        }

        //由于不可能每次找不到路径就把路径删除掉, 因此改为输入不能到达的地图级别和等级后提示玩家
        public void AutoFindRoad(int mapCode, Point pos, int offset, ExtActionTypes extActionType)
        {
            // 检查目的地是不是开启了，如果没开启就不回寻路
            int minLevel = 0, minZhuanSheng = 0;

            // The player and the map are compared as ChangeLifeCount*400 + Level. For example, 1
            // change at level 50 gives 450, which meets a map needing 0 changes and level 300. A
            // player with 0 changes at level 250 gives 250, which fails a map needing 1 change and
            // level 10 (410).
            Global.GetMapMinLevelAndZhuanSheng(mapCode, out minLevel, out minZhuanSheng);

            if (Global.Data.roleData.ChangeLifeCount * 400 + Global.Data.roleData.Level < minZhuanSheng * 400 + minLevel)
            {
                Global.HintMainText(Global.GetLanguagesByName("GScene_AutoFindRoad_djbzwfqwmbdt"), 10, 3);
                return;
            }

            if (OnLeaderPreMove())
                return;

            if (IsInStalling())
                return;

            if (Global.IsDongJieSprite(Leader))
                return;

            // An active auto fight and any previous route are cleared before the new route is
            // built, so only one route exists at a time.
            if (Global.IsAutoFighting())
            {
                CancelAutoFight(0, false);
            }

            if (CancelAutoFindRoad())
            {
                GCDDebug.Log("CancelAutoFindRoad ...... ");
            }

            if (null == Leader || Leader.VLife <= 0)
            {
                return;
            }

            Point finalPos = pos;
            if (mapCode == MapCode)
            {
                // For a same-map destination, the pixel position is turned into a grid cell and
                // passed with fixedObstruction to GetAGridPointIn4Direction. The returned cell is
                // scaled back to pixels, dropping the sub-cell remainder. For example, (650,330)
                // on a 64x32 grid becomes cell (10,10), or pixel (640,320) if that cell is
                // returned.
                finalPos = Global.GetAGridPointIn4Direction(new Point(pos.X / CurrentMapData.GridSizeX, pos.Y / CurrentMapData.GridSizeY), CurrentMapData.fixedObstruction, CurrentMapData);
                finalPos = new Point(finalPos.X * CurrentMapData.GridSizeX, finalPos.Y * CurrentMapData.GridSizeY);
            }

            // The route and the cancel counter are reset together. An empty or null route ends
            // here with nothing else changed.
            Global.Data.AutoRoadItemsList = Global.FindAutoRoadItems(mapCode, finalPos);
            Global.Data.AutoRoadCancelNum = 0;

            if (null == Global.Data.AutoRoadItemsList || Global.Data.AutoRoadItemsList.Count <= 0)
            {
                return;
            }

            // The target lock is dropped so the route is not mixed with combat on a locked object.
            SetLockDeco(FindSprite(Leader.LockObject), false);

            Leader.LockObject = null;

            Global.Data.AutoRoadOffset = offset;
            Global.Data.AutoRoadExtActionType = extActionType;
            
            // Sends state 0 to the route decoration subscribers, unless auto fighting.
            // CancelAutoFindRoad later sends state 1.
            ContinueAutoFindRoadDeco();

            UpdateAutoFindWayOnPartMap();

            // A horse is used only when the destination is on another map than the role's current
            // MapCode.
            if (Global.CanAutoUseHorse() && mapCode != Global.Data.roleData.MapCode)
                Global.QuickUseHorse();
        }

        private void ContinueAutoFindRoadDeco()
        {
            if (null == Global.Data.AutoRoadItemsList || Global.Data.AutoRoadItemsList.Count <= 0)
            {
                return;
            }

            if (Global.IsAutoFighting())
            {
                return;
            }

            if (AutoFindRoadDecoNotify != null)
            {
                AutoFindRoadDecoNotify(this, new StateNotifyEventArgs() { state = 0 });
            }
        }

        /// <summary>
        /// Returns true only when a new run move toward the next waypoint was started. Every guard,
        /// arrival and failure returns false.
        /// </summary>
        private bool ProcessAutoFindRoad()
        {
            if (!this.EnableChangMap)
                return false;

            if (Global.Data.WaitingForMapChange)
            {
                return false;
            }

            if (Global.Data.WaitingForSystemHelp)
            {
                return false;
            }

            if (null == this.CurrentMapData)
                return false;

            if (null == Global.Data.AutoRoadItemsList || Global.Data.AutoRoadItemsList.Count <= 0)
            {
                return false;
            }

            if (null == Leader || Leader.VLife <= 0)
            {
                // A dead or missing leader drops the route directly, without CancelAutoFindRoad,
                // so no state 1 notification is sent.
                Global.Data.AutoRoadItemsList = null;
                Global.Data.AutoRoadCancelNum = 0;
                return false;
            }

            if (Leader.Action == GActions.Magic)
            {
                return false;
            }

            int timer = Global.GetMyTimer();

            // The waiting skill attack is reset whenever route processing gets past its guards.
            SkillAttackWaitingID = 0;

            // Arrival means being on the last entry's map within 150 units of its ToPos.
            if (Global.Data.roleData.MapCode == Global.Data.AutoRoadItemsList[Global.Data.AutoRoadItemsList.Count - 1].MapID &&
                Global.InCircle(Leader.Coordinate, Global.Data.AutoRoadItemsList[Global.Data.AutoRoadItemsList.Count - 1].ToPos, 150))
            {
                // The action is read before CancelAutoFindRoad resets AutoRoadExtActionType. A
                // pending action on the leader takes precedence over it.
                ExtActionTypes arrivalAction = Global.Data.AutoRoadExtActionType;

                CancelAutoFindRoad();

                if (Leader.ExtAction != ExtActionTypes.EXTACTION_NONE || arrivalAction != ExtActionTypes.EXTACTION_NONE)
                {
                    if (Leader.ExtAction != ExtActionTypes.EXTACTION_NONE)
                        arrivalAction = Leader.ExtAction;

                    Leader.ExtAction = ExtActionTypes.EXTACTION_NONE;
                    ProcessExtAction(arrivalAction);
                }

                return false;
            }

            // While a move storyboard is still running, no new move is issued. The next tick tries
            // again.
            if (Global.FindMoveStroyboard(Leader.Name))
            {
                return false;
            }

            GCDDebug.LogTime("ProcessAutoFindRoad 1", ref timer, 3);

            int pathSeq = -1;

            // Uses the first route entry whose map is the current map. If there is none, the
            // leader is off the route and it is cancelled.
            for (int n = 0; n < Global.Data.AutoRoadItemsList.Count; n++)
            {
                if (Global.Data.AutoRoadItemsList[n].MapID == Global.Data.roleData.MapCode)
                {
                    pathSeq = n;
                    break;
                }
            }

            if (pathSeq == -1)
            {
                CancelAutoFindRoad();
                return false;
            }

            GCDDebug.LogTime("ProcessAutoFindRoad 2", ref timer, 3);

            Point newToPos = Global.Data.AutoRoadItemsList[pathSeq].ToPos;

            // The stopping offset applies only when the route's final map is the current one. On
            // intermediate maps the leader runs to the waypoint exactly.
            int offsetGird = (Global.Data.AutoRoadItemsList[Global.Data.AutoRoadItemsList.Count - 1].MapID != Global.Data.roleData.MapCode) ? 0 : Global.Data.AutoRoadOffset;

            // With no offset, the target is snapped through GetAGridPointIn4Direction, the same
            // way AutoFindRoad does.
            if (offsetGird <= 0 &&
               Global.Data.AutoRoadItemsList[pathSeq].MapID == Global.Data.roleData.MapCode)
            {
                Point finalPos = newToPos;
                finalPos = Global.GetAGridPointIn4Direction(new Point(finalPos.X / CurrentMapData.GridSizeX, finalPos.Y / CurrentMapData.GridSizeY), CurrentMapData.fixedObstruction, CurrentMapData);
                newToPos = new Point(finalPos.X * CurrentMapData.GridSizeX, finalPos.Y * CurrentMapData.GridSizeY);
            }

            GCDDebug.LogTime("ProcessAutoFindRoad 3", ref timer, 3);

            ExtActionTypes extActionType = Global.Data.AutoRoadItemsList[pathSeq].MapID != Global.Data.roleData.MapCode ?
                                 ExtActionTypes.EXTACTION_NONE : Global.Data.AutoRoadExtActionType;
            GCDDebug.Log("Move to point: " + newToPos);
            // If the run cannot start, the route is cancelled and any pending extended action runs
            // at once, so it is not lost.
            if (!LinearMoveByRunTo(newToPos, offsetGird, (int)extActionType))
            {
                CancelAutoFindRoad();
                if (extActionType != ExtActionTypes.EXTACTION_NONE)
                {
                    Leader.ExtAction = ExtActionTypes.EXTACTION_NONE;
                    ProcessExtAction(extActionType);
                }

                return false;
            }

            GCDDebug.LogTime("ProcessAutoFindRoad 4", ref timer, 3);

            return true;
        }


        /// <summary>
        /// Returns true straight away when there is no route. Otherwise it counts calls: the first
        /// call returns false and the second returns true (count 1, then 2). AutoFindRoad and
        /// CancelAutoFindRoad reset the count.
        /// </summary>
        private bool CanCancelAutoFindRoad()
        {
            if (null == Global.Data.AutoRoadItemsList)
                return true;

            Global.Data.AutoRoadCancelNum++;
            if (Global.Data.AutoRoadCancelNum >= 2)
            {
                return true;
            }

            return false;
        }


        public bool CancelAutoFindRoad(bool sendStandCmd = true)
        {
            // Returns false when there is no route, so callers can tell whether anything was
            // cancelled.
            if (null == Global.Data.AutoRoadItemsList)
                return false;

            if (AutoFindRoadDecoNotify != null)
            {
                AutoFindRoadDecoNotify(this, new StateNotifyEventArgs() { state = 1 });
            }

            // Every route field in Global.Data is cleared here. ProcessAutoFindRoad and
            // ContinueAutoFindRoadDeco treat a null list as no route.
            Global.Data.AutoRoadItemsList = null;
            Global.Data.AutoRoadOffset = 0;
            Global.Data.AutoRoadExtActionType = ExtActionTypes.EXTACTION_NONE;
            Global.Data.AutoRoadCancelNum = 0;

            if (Global.FindMoveStroyboard(Leader.Name))
            {
                // The leader's running move storyboard is stopped, and the game instance is told
                // that the returned sprite ID stopped moving.
                int nID = Global.StopStoryboard(Leader.Name);

                if (nID >= 0)
                {
                    GameInstance.Game.SpriteStopMove(nID);
                }
            }

            UpdateAutoFindWayOnPartMap();            

            return true;
        }

        private bool IsLeaderAutoFindRoad(GSprite sprite)
        {
            bool result = false;
            // The sprite's IsAutoFindRoad flag counts only when its RoleID is the leader's. Any
            // other sprite yields false.
            if (sprite.RoleID == Leader.RoleID)
                result = sprite.IsAutoFindRoad;
            return result;
        }

        public bool IsAutoFindRoad()
        {
            bool result = false;
            // Reads the leader's own flag, not whether Global.Data still holds a route list.
            result = Leader.IsAutoFindRoad;
            return result;
        }

        private void PathFindTick(object sender, EventArgs e)
        {
            // Timer or event handler that advances the route once per tick. The returned bool is
            // discarded.
            ProcessAutoFindRoad();
        }
    }
}
