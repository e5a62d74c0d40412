/*
 * Applies server-sent scene events to the client scene: damage, skill casts, respawns, life and
 * magic updates, roles leaving, equipment changes, experience, dropped goods packs, NPCs and hit
 * effects. Every handler first returns at once when EnableChangMap is false, and wraps its work in
 * a try/catch that only logs through GCDDebug.LogException. Most handlers update the shared cached
 * data in Global.Data (roleData, OtherRoles, SystemMonsters and the other dictionaries) and then
 * change the matching sprite when one is loaded. Sprites are found by name: "Leader" for the
 * player's own role, "Role_{id}" for every other role, and "GoodsPack{autoID}" for dropped packs.
 */
namespace AldaRix.GameEngine.Scene
{
    using AldaRix.Drawing;
    using AldaRix.GameEngine.Data;
    using AldaRix.GameEngine.GoodsPack;
    using AldaRix.GameEngine.Logic;
    using AldaRix.GameEngine.Sprite;
    using AldaRix.GameEngine.SilverLight;
    using Server.Data;
    using Server.Tools;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using UnityEngine;

    public partial class GScene
    {
        /// <summary>
        /// Handles one damage report. When the player's own role was hit, the Leader's data and
        /// sprite are updated and the attacker is loaded if needed. For any other role, the cached
        /// data is updated in whichever dictionary holds the id, and the victim sprite shows the
        /// hit. Both paths refresh the life bar, may knock the victim back, and raise
        /// KillSpriteNotify when life reaches zero.
        /// </summary>
        public void ServerInjured(int attackerRoleID, int injuredRoleID, int burst, int injure, double injuredRoleLife, int attackerLevel, int toHitGridX, int toHitGridY)
        {
            try
            {
                // While EnableChangMap is false the whole report is dropped, so neither cached
                // data nor sprites change. Every handler below uses the same guard.
                if (!this.EnableChangMap)
                {
                    return;
                }
                // Records who last hit the Leader. An attackerRoleID of 0 or less skips this.
                // strAttackName is only overwritten when the attacker's sprite is found, so
                // otherwise it keeps the previous name.
                if ((0 < attackerRoleID) && (injuredRoleID == this.Leader.RoleID))
                {
                    Global.Data.nAttackRoleID = attackerRoleID;
                    GSprite sprite = Global.FindSprite(StringUtil.substitute("Role_{0}", new object[] { Global.Data.nAttackRoleID }));
                    if (sprite != null)
                    {
                        Global.Data.strAttackName = sprite.VSName;
                    }
                }
                // The player's own sprite is registered as "Leader", not as "Role_{id}", so the
                // lookup name depends on whether the victim is the Leader.
                GSprite injuredSprite = null;
                if (injuredRoleID == this.Leader.RoleID)
                {
                    injuredSprite = this.FindSprite("Leader");
                }
                else
                {
                    injuredSprite = this.FindSprite(StringUtil.substitute("Role_{0}", new object[] { injuredRoleID }));
                }
                GSprite victim = null;
                int iFlyDirect = 0;
                if (injuredRoleID == this.Leader.RoleID)
                {
                    // The cached life is written before the sprite check, so roleData stays
                    // current even if the Leader sprite is not loaded. The int cast truncates, for
                    // example 12.9 becomes 12.
                    Global.Data.roleData.LifeV = (int)injuredRoleLife;
                    victim = injuredSprite;
                    if (victim != null)
                    {
                        // The Leader's facing direction is passed to BattleHandleEx. A direction
                        // of 0 also stops the injured sound below from playing.
                        iFlyDirect = (injuredSprite == null) ? 2 : injuredSprite.Direction;
                        Global.BattleHandleEx(victim, burst, (double)injure, injuredRoleLife, iFlyDirect);
                        victim.VLife = (int)injuredRoleLife;
                        this.RefreshSpriteLife(victim);
                        // Only a standing Leader reacts visually, so a walk or an attack is not
                        // interrupted by a hit. An injure of 0 leaves the action as Stand.
                        if (victim.Action == GActions.Stand)
                        {
                            if (injure > 0)
                            {
                                victim.Action = GActions.Injured;
                            }
                            if (iFlyDirect > 0)
                            {
                                string strOccu = string.Empty;
                                // Occupations 0, 1 and 2 pick the per-class sound suffix. Any
                                // other value leaves strOccu empty, so the path becomes
                                // "Audio/Action/injured_.mp3".
                                switch (injuredSprite.Occupation)
                                {
                                    case 0:
                                        strOccu = "zs";
                                        break;

                                    case 1:
                                        strOccu = "fs";
                                        break;

                                    case 2:
                                        strOccu = "gs";
                                        break;
                                }
                                string strSoundPath = StringUtil.substitute("Audio/Action/injured_{0}.mp3", new object[] { strOccu });
                                injuredSprite.PlaySpriteSound(strSoundPath, false);
                            }
                        }
                        // Knockback happens only when both target grid coordinates are positive,
                        // so a server value of 0 in either one means no knockback.
                        if ((toHitGridX > 0) && (toHitGridY > 0))
                        {
                            this.HitFlySprite(victim, new Point(toHitGridX, toHitGridY));
                        }
                        // A life of zero or below raises KillSpriteNotify with ShowDlg false. The
                        // event is only raised when a handler is subscribed.
                        if ((victim.VLife <= 0.0) && (this.KillSpriteNotify != null))
                        {
                            SpriteNotifyEventHandler handler = this.KillSpriteNotify;
                            GScene sender = this;
                            SpriteNotifyEventArgs e = new SpriteNotifyEventArgs
                            {
                                RoleID = victim.RoleID,
                                SpriteType = victim.SpriteType,
                                ShowDlg = false,
                                ExtensionID = victim.ExtensionID
                            };
                            handler(sender, e);
                        }
                    }
                    // Finds the attacker's sprite. If it is not loaded yet, the attacker is queued
                    // for loading from OtherRoles or SystemMonsters. A queue entry or a
                    // LoadingSpriteCacheDict entry blocks a second load request, so repeated hits
                    // from the same unseen attacker queue only one load. In that case attacker
                    // stays null for this report.
                    GSprite attacker = null;
                    if (attackerRoleID != this.Leader.RoleID)
                    {
                        attacker = this.FindSprite(StringUtil.substitute("Role_{0}", new object[] { attackerRoleID }));
                        if (attacker == null)
                        {
                            if (Global.Data.OtherRoles.ContainsKey(attackerRoleID))
                            {
                                if (!this.FindWaitingLoadOtherRole(attackerRoleID) && !this.LoadingSpriteCacheDict.ContainsKey(attackerRoleID))
                                {
                                    this.ToLoadOtherRole(Global.Data.OtherRoles[attackerRoleID], Global.Data.OtherRoles[attackerRoleID].PosX, Global.Data.OtherRoles[attackerRoleID].PosY, Global.Data.OtherRoles[attackerRoleID].RoleDirection, false);
                                }
                            }
                            else if (Global.Data.SystemMonsters.ContainsKey(attackerRoleID) && (!this.FindWaitingLoadMonster(attackerRoleID) && !this.LoadingSpriteCacheDict.ContainsKey(attackerRoleID)))
                            {
                                this.ToLoadMonster(Global.Data.SystemMonsters[attackerRoleID], Global.Data.SystemMonsters[attackerRoleID].PosX, Global.Data.SystemMonsters[attackerRoleID].PosY, Global.Data.SystemMonsters[attackerRoleID].RoleDirection, false);
                            }
                        }
                    }
                    else
                    {
                        attacker = this.Leader;
                    }
                    if (attacker != null)
                    {
                        attacker.CheckAttackAction();
                        // AttackingMeMonsterID takes the attacker's RoleID whatever its sprite
                        // type, including the Leader itself.
                        this.AttackingMeMonsterID = attacker.RoleID;
                        // The generic injured sound plays only when the attacker is of type Other,
                        // Unknown or FakeRole and its current or last action is Attack.
                        if ((((attacker.SpriteType == GSpriteTypes.Other) || (attacker.SpriteType == GSpriteTypes.Unknown)) || (attacker.SpriteType == GSpriteTypes.FakeRole)) && ((attacker.LastAction == GActions.Attack) || (attacker.Action == GActions.Attack)))
                        {
                            string strSoundPath = StringUtil.substitute("Audio/Injured/Injured.mp3", new object[0]);
                            victim.PlaySpriteSound(strSoundPath, false);
                        }
                    }
                    // Every damage report against the Leader stamps LastInjuredTicks with the
                    // corrected local time, even when the Leader sprite was not found.
                    this.Leader.LastInjuredTicks = Global.GetCorrectLocalTime();
                }
                else
                {
                    // Only the first dictionary that contains the id is updated, in this order:
                    // OtherRoles, SystemMonsters, BiaoChes, JunQis, FakeRoles. SystemMonsters
                    // keeps the double life value unchanged, while the others store it truncated
                    // to int.
                    if (Global.Data.OtherRoles.ContainsKey(injuredRoleID))
                    {
                        Global.Data.OtherRoles[injuredRoleID].LifeV = (int)injuredRoleLife;
                    }
                    else if (Global.Data.SystemMonsters.ContainsKey(injuredRoleID))
                    {
                        Global.Data.SystemMonsters[injuredRoleID].LifeV = injuredRoleLife;
                    }
                    else if (Global.Data.BiaoChes.ContainsKey(injuredRoleID))
                    {
                        Global.Data.BiaoChes[injuredRoleID].CurrentLifeV = (int)injuredRoleLife;
                    }
                    else if (Global.Data.JunQis.ContainsKey(injuredRoleID))
                    {
                        Global.Data.JunQis[injuredRoleID].CurrentLifeV = (int)injuredRoleLife;
                    }
                    else if (Global.Data.FakeRoles.ContainsKey(injuredRoleID))
                    {
                        Global.Data.FakeRoles[injuredRoleID].MyRoleDataMini.LifeV = (int)injuredRoleLife;
                    }
                    victim = injuredSprite;
                    if (victim != null)
                    {
                        // In this branch beHitSprite holds the attacker, which is either the
                        // Leader or a loaded "Role_{id}" sprite. Here an unloaded attacker is not
                        // queued for loading.
                        GSprite beHitSprite = null;
                        if (attackerRoleID != this.Leader.RoleID)
                        {
                            beHitSprite = this.FindSprite(StringUtil.substitute("Role_{0}", new object[] { attackerRoleID }));
                        }
                        else
                        {
                            beHitSprite = this.Leader;
                        }
                        // BattleHandleEx is called here only when someone other than the Leader
                        // made the hit, and it gets both the attacker and the victim sprites.
                        if (attackerRoleID != this.Leader.RoleID)
                        {
                            Global.BattleHandleEx(beHitSprite, injuredSprite, burst, (double)injure, injuredRoleLife, 0.0, false);
                        }
                        if (beHitSprite != null)
                        {
                            beHitSprite.CheckAttackAction();
                            if ((((beHitSprite.SpriteType == GSpriteTypes.Other) || (beHitSprite.SpriteType == GSpriteTypes.Unknown)) || (beHitSprite.SpriteType == GSpriteTypes.FakeRole)) && ((beHitSprite.LastAction == GActions.Attack) || (beHitSprite.Action == GActions.Attack)))
                            {
                                string strSoundPath = StringUtil.substitute("Audio/Injured/Injured.mp3", new object[0]);
                                victim.PlaySpriteSound(strSoundPath, false);
                            }
                        }
                        victim.VLife = (int)injuredRoleLife;
                        this.RefreshSpriteLife(victim);
                        // Only monsters switch to Injured, and only when the hit did damage and
                        // they are not attacking, so a monster keeps its attack animation.
                        if (((injure > 0) && (victim.SpriteType == GSpriteTypes.Monster)) && (victim.Action != GActions.Attack))
                        {
                            victim.Action = GActions.Injured;
                        }
                        if ((toHitGridX > 0) && (toHitGridY > 0))
                        {
                            this.HitFlySprite(victim, new Point(toHitGridX, toHitGridY));
                        }
                        if ((victim.VLife <= 0.0) && (this.KillSpriteNotify != null))
                        {
                            SpriteNotifyEventHandler handler = this.KillSpriteNotify;
                            GScene sender = this;
                            SpriteNotifyEventArgs e = new SpriteNotifyEventArgs
                            {
                                RoleID = victim.RoleID,
                                SpriteType = victim.SpriteType,
                                ShowDlg = false,
                                ExtensionID = victim.ExtensionID
                            };
                            handler(sender, e);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so any data already written before the
                // throw stays as it is.
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Records a skill cast on the current map. For the player's own role it starts that
        /// skill's cooldown. For another role it stores the skill code on the role's sprite, if
        /// that sprite is loaded and alive.
        /// </summary>
        public void ServerMagicCode(int roleID, int mapCode, int magicCode)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                // A cast reported for a different map than the role's current map is ignored.
                if (Global.Data.roleData.MapCode != mapCode)
                {
                    return;
                }
                if (roleID == Global.Data.RoleID)
                {
                    // The cooldown is added before the life check, so it starts even while the
                    // Leader is dead.
                    Global.AddSkillCoolDown(magicCode, true);
                    if (this.Leader.VLife <= 0f)
                    {
                        return;
                    }
                }
                else
                {
                    string name = StringUtil.substitute("Role_{0}", new object[] { roleID });
                    GSprite sprite = this.FindSprite(name);
                    if (sprite == null)
                    {
                        return;
                    }
                    // Dead sprites keep their previous CurrentMagic.
                    if (sprite.VLife <= 0f)
                    {
                        return;
                    }
                    sprite.CurrentMagic = magicCode;
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Respawns a role at grid (x, y) facing direction. Any old sprite is removed first, life
        /// and magic are reset to their maxima in the cached data, and a new sprite is loaded from
        /// that data.
        /// </summary>
        public void ServerRealive(int roleID, int x, int y, int direction)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    GCDDebug.Log("复活时判断EnableChangMap");
                    return;
                }
                string spriteName = "Leader";
                if (Global.Data.RoleID != roleID)
                {
                    spriteName = StringUtil.substitute("Role_{0}", new object[] { roleID });
                    // Storyboards are removed here only for other roles, before their sprite is
                    // removed.
                    Global.RemoveStoryboard(spriteName);
                }
                GSprite sprite = this.FindSprite(spriteName);
                if (sprite != null)
                {
                    Global.RemoveObject(sprite, true);
                }
                if (roleID == Global.Data.RoleID)
                {
                    // LeaderCenterPoint is reset to (-1, -1) before the Leader is loaded again.
                    this.LeaderCenterPoint = new Point(-1, -1);
                    // Life and magic are reset to their maxima before LoadLeader, so the new
                    // sprite starts from the refilled data.
                    Global.Data.roleData.LifeV = Global.Data.roleData.MaxLifeV;
                    Global.Data.roleData.MagicV = Global.Data.roleData.MaxMagicV;
                    this.LoadLeader(x, y, direction, false, false);
                }
                else
                {
                    RoleData data = null;
                    MonsterData monsterData = null;
                    // Only roles held in OtherRoles or SystemMonsters are reloaded. For any other
                    // id, the old sprite is removed and nothing replaces it.
                    if (Global.Data.OtherRoles.ContainsKey(roleID))
                    {
                        data = Global.Data.OtherRoles[roleID];
                        data.LifeV = data.MaxLifeV;
                        data.MagicV = data.MaxMagicV;
                        this.ToLoadOtherRole(data, x, y, direction, false);
                    }
                    else if (Global.Data.SystemMonsters.ContainsKey(roleID))
                    {
                        monsterData = Global.Data.SystemMonsters[roleID];
                        monsterData.LifeV = monsterData.MaxLifeV;
                        monsterData.MagicV = monsterData.MaxMagicV;
                        this.ToLoadMonster(monsterData, x, y, direction, false);
                    }
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Applies a life and magic update from the server. The cached data is always written, but
        /// a sprite that is already dead only takes the new life when force is positive. For
        /// example, with the sprite at VLife 0, force 0 leaves it dead while force 1 sets its life.
        /// </summary>
        public void ServerRealife(int roleID, int x, int y, int direction, double lifeV, double magicV, int force)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (roleID == Global.Data.RoleID)
                {
                    // The cached values are truncated to int and written before the dead check, so
                    // data and sprite can differ while the sprite is dead.
                    Global.Data.roleData.LifeV = (int)lifeV;
                    Global.Data.roleData.MagicV = (int)magicV;
                    if ((this.Leader.VLife <= 0.0) && (force <= 0))
                    {
                        return;
                    }
                    if (this.Leader != null)
                    {
                        this.Leader.VLife = lifeV;
                        this.RefreshSpriteLife(this.Leader);
                    }
                }
                else
                {
                    RoleData data = null;
                    MonsterData monsterData = null;
                    // Monster data keeps the double values, while role data stores them truncated.
                    if (Global.Data.OtherRoles.ContainsKey(roleID))
                    {
                        data = Global.Data.OtherRoles[roleID];
                        data.LifeV = (int)lifeV;
                        data.MagicV = (int)magicV;
                    }
                    else if (Global.Data.SystemMonsters.ContainsKey(roleID))
                    {
                        monsterData = Global.Data.SystemMonsters[roleID];
                        monsterData.LifeV = lifeV;
                        monsterData.MagicV = magicV;
                    }
                    string name = StringUtil.substitute("Role_{0}", new object[] { roleID });
                    GSprite sprite = this.FindSprite(name);
                    if (sprite != null)
                    {
                        if ((sprite.VLife <= 0.0) && (force <= 0))
                        {
                            return;
                        }
                        // The life bar is refreshed only when the value actually changes.
                        if (sprite.VLife != lifeV)
                        {
                            sprite.VLife = lifeV;
                            this.RefreshSpriteLife(sprite);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Removes a role that left the area. For a loaded sprite, this raises SpriteDeadNotify,
        /// clears the Leader's lock on it, removes its radar point, adds a death decoration and
        /// removes the sprite. For an unloaded role, it removes any pending load instead.
        /// </summary>
        public void ServerRoleLeave(int roleID, int spriteType)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                string name = StringUtil.substitute("Role_{0}", new object[] { roleID });
                GSprite sprite = this.FindSprite(name);
                if (sprite != null)
                {
                    if (this.SpriteDeadNotify != null)
                    {
                        SpriteNotifyEventHandler handler = this.SpriteDeadNotify;
                        GScene sender = this;
                        SpriteNotifyEventArgs e = new SpriteNotifyEventArgs
                        {
                            RoleID = sprite.RoleID,
                            SpriteType = sprite.SpriteType,
                            ShowDlg = false,
                            ExtensionID = sprite.ExtensionID
                        };
                        handler(sender, e);
                    }
                    // When the Leader has this sprite locked, the lock decoration is removed and
                    // LockObject is cleared, so no lock is left on a removed sprite.
                    if (sprite.Name == this.Leader.LockObject)
                    {
                        this.SetLockDeco(sprite, false);
                        this.Leader.LockObject = null;
                    }
                    // The radar marker is the GameObject named "Obj" plus the sprite's name.
                    GameObject radarMarker = GameObject.Find("Obj" + sprite.Name);
                    if (radarMarker != null)
                    {
                        Global.Data.GameRadarMap.RemovePoint(radarMarker);
                    }
                    // The death decoration is added while the sprite still exists, before
                    // RemoveObject takes it out of the scene.
                    this.AddSpriteDeadDeco(sprite);
                    Global.RemoveObject(sprite, true);
                }
                else if (!this.RemoveCachingSprite(roleID) && !this.RemoveWaitingLoadOtherRole(roleID))
                {
                    // The three removals are tried in order: the loading cache, then the
                    // waiting-role queue, then the waiting-monster queue. The chain stops at the
                    // first one that reports a removal.
                    this.RemoveWaitingLoadMonster(roleID);
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Refreshes a role's appearance after an equipment or wing change. Null data refreshes the
        /// Leader alone. Data for the player's own role copies the wing data and refreshes the
        /// Leader. Data for another role merges the new item or wing into its cached RoleData
        /// before refreshing its sprite.
        /// </summary>
        public void ServerChangeCode(ChangeEquipData changeEquipData)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }

                // With null data, only a living Leader is redrawn.
                if (changeEquipData == null)
                {
                    if (this.Leader.VLife <= 0f)
                    {
                        return;
                    }
                    this.ChangeBodyCode(this.Leader);
                    return;
                }
                if (changeEquipData.RoleID == Global.Data.roleData.RoleID)
                {
                    if (changeEquipData.MyWingData != null)
                    {
                        // Wing data is copied only when present, so a change without a wing keeps
                        // the current wing.
                        Global.Data.roleData.MyWingData = changeEquipData.MyWingData;
                    }
                    if (Global.Data.GameScene.Leader != null)
                    {
                        this.ChangeBodyCode(Global.Data.GameScene.Leader);
                    }
                    return;
                }
                RoleData data = null;
                // Changes for roles not held in OtherRoles are ignored entirely.
                if (!Global.Data.OtherRoles.ContainsKey(changeEquipData.RoleID))
                {
                    return;
                }
                data = Global.Data.OtherRoles[changeEquipData.RoleID];
                string name = StringUtil.substitute("Role_{0}", new object[] { changeEquipData.RoleID });
                GSprite strWP = this.FindSprite(name);
                // The equipped item is merged by its database Id. For example, if the list already
                // holds an item with Id 7, new data with Id 7 replaces it at the same index, while
                // new data with Id 9 is appended. A null list is created first.
                if (changeEquipData.EquipGoodsData != null)
                {
                    GoodsData goodsDataByDbID = Global.GetGoodsDataByDbID(changeEquipData.EquipGoodsData.Id, data.GoodsDataList);
                    if (goodsDataByDbID == null)
                    {
                        if (data.GoodsDataList == null)
                        {
                            data.GoodsDataList = new List<GoodsData>();
                        }
                        data.GoodsDataList.Add(changeEquipData.EquipGoodsData);
                    }
                    else
                    {
                        int index = data.GoodsDataList.IndexOf(goodsDataByDbID);
                        data.GoodsDataList[index] = changeEquipData.EquipGoodsData;
                    }
                    goodsDataByDbID = changeEquipData.EquipGoodsData;
                    if (strWP  != null)
                    {
                        // A dead sprite keeps its old look, although the cached goods list is
                        // already updated.
                        if (strWP.VLife <= 0f)
                        {
                            return;
                        }
                        // The sprite is redrawn only when the item has a 3D resource name, so
                        // items without a model change data but not appearance.
                        if ((goodsDataByDbID != null) && !string.IsNullOrEmpty(Global.GetGoods3DResNameByID(goodsDataByDbID.GoodsID)))
                        {
                            this.ChangeBodyCode(strWP);
                        }
                    }
                }
                else if (changeEquipData.MyWingData != null)
                {
                    data.MyWingData = changeEquipData.MyWingData;
                    this.ChangeBodyCode(strWP);
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        public void ServerCompeteTask(int roleID, int npcID, int taskID, int cmdState)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (this.Leader == null)
                {
                    return;
                }
                if (cmdState >= 0)
                {
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Applies the Leader's new experience total and level, shakes the map when the level
        /// changes, and shows floating text for the gained or lost amount.
        /// </summary>
        public void ServerExpChange(int roleID, long experience, int level, long newExperience)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (this.Leader == null)
                {
                    return;
                }
                // The level is compared before roleData is overwritten. Comparing afterwards would
                // always find the two equal.
                bool levelChanged = Global.Data.roleData.Level != level;
                if (levelChanged)
                {
                    this.StartMapShaking();
                }
                Global.Data.roleData.Experience = experience;
                Global.Data.roleData.Level = level;
                // A gain shows " +N", for example " +250". A loss shows the number with its own
                // minus sign, for example " -50". A change of 0 shows no text.
                if (newExperience > 0L)
                {
                    Global.ShowTextForExpOrGold(ColorSL.ParseArgb(0xfa00), Global.GetLang(Global.GetLanguagesByName("PlayZone_Network_ExpTxt")) + " +" + newExperience, 1000f, 0f, 40f);
                }
                else if (newExperience < 0L)
                {
                    Global.ShowTextForExpOrGold(ColorSL.ParseArgb(0xfa00), Global.GetLang(Global.GetLanguagesByName("PlayZone_Network_ExpTxt")) + " " + newExperience, 1000f, 0f, 40f);
                }
                // levelChanged tells EarnLevel whether the level actually changed.
                Global.EarnLevel(this.Leader, levelChanged);
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Places a dropped goods pack on the map. A pack that has expired, or that already exists
        /// under the same name, is skipped. A new pack is added to the scene, registered in the map
        /// grid, given its opacity, started, and decorated.
        /// </summary>
        public void ServerNewGoodsPack(int owerRoleID, string owerRoleName, int autoID, int goodsPackID, int toX, int toY, int goodsID, int goodsNum, long productTicks, int teamID, string teamRoleIDs, int lucky, int excellenceInfo, int appendPropLev, int forge_Level)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (this.Leader == null)
                {
                    return;
                }
                if (productTicks > 0L)
                {
                    // A pack with a production time expires once its age, in the units of
                    // GetCorrectLocalTime, reaches GoodsDestroytimeTick times 1000. For example,
                    // with GoodsDestroytimeTick 60, an age of 60000 or more skips it. A
                    // productTicks of 0 or less never expires here.
                    if ((Global.GetCorrectLocalTime() - productTicks) >= (Global.Data.GoodsDestroytimeTick * 1000))
                    {
                        return;
                    }
                }
                string name = StringUtil.substitute("GoodsPack{0}", new object[] { autoID });
                // Repeated drop messages for the same autoID do not create a second pack.
                if (this.FindName(name) is GGoodsPack)
                {
                    return;
                }
                GGoodsPack goodsPack = Global.GetGoodsPack(autoID, goodsPackID, owerRoleID, owerRoleName, new Point(toX, toY), goodsID, goodsNum, productTicks, teamID, teamRoleIDs);
                goodsPack.Lucky = lucky;
                goodsPack.ExcellenceInfo = excellenceInfo;
                goodsPack.AppendPropLev = appendPropLev;
                goodsPack.ForgeLevel = forge_Level;
                goodsPack.EfficaciousSection = new int[4];
                goodsPack.EfficaciousSection[0] = 0;
                goodsPack.EfficaciousSection[1] = 20;
                goodsPack.EfficaciousSection[2] = 0;
                goodsPack.EfficaciousSection[3] = 20;
                // The pack is added to the scene before it is placed in the map grid, faded and
                // started.
                this.Add(goodsPack);
                if (Global.Data.SysSetting.ShowGoodsPackName)
                {
                    goodsPack.TextVisible = true;
                }
                // Moving from (-1, -1) enters the pack into the grid cell (cx, cy).
                this.CurrentMapData._MapGrid.MoveObject(-1, -1, goodsPack.cx, goodsPack.cy, goodsPack);
                Global.SetOpacity(goodsPack, this.CurrentMapData);
                goodsPack.Start();
                this.AddDecoForGoodsPack(goodsPack, autoID, owerRoleID, new Point(toX, toY), lucky, excellenceInfo, appendPropLev, forge_Level);
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Removes a goods pack and its decoration. When the Leader is the recipient and time is 0
        /// or less, the pack plays its pickup animation toward the Leader. Every other case removes
        /// the pack at once.
        /// </summary>
        public void ServerDelGoodsPack(int autoID, int toRoleID, int time)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (this.Leader == null)
                {
                    return;
                }
                string name = StringUtil.substitute("GoodsPack{0}", new object[] { autoID });
                GGoodsPack pack = this.FindName(name) as GGoodsPack;
                if (pack != null)
                {
                    this.RemoveDecoForGoodsPack(autoID);
                    if (toRoleID == this.Leader.RoleID)
                    {
                        if (time > 0)
                        {
                            Global.RemoveObject(pack, true);
                        }
                        else
                        {
                            pack.PickUpGoodsPackByAnimation(this.Leader);
                        }
                    }
                    else
                    {
                        Global.RemoveObject(pack, true);
                    }
                }
                // SelectedGoodsPack is cleared even when no pack with that autoID was found.
                this.SelectedGoodsPack = null;
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Plays the pickup animation toward the Leader for the pack with this autoID. Nothing
        /// happens when that pack is not in the scene.
        /// </summary>
        public void ServerPickUpGoodsPack(int autoID, int toRoleID)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (this.Leader == null)
                {
                    return;
                }
                string name = StringUtil.substitute("GoodsPack{0}", new object[] { autoID });
                GGoodsPack pack = this.FindName(name) as GGoodsPack;
                if (pack != null)
                {
                    pack.PickUpGoodsPackByAnimation(this.Leader);
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Adds an NPC described by the XML in RoleString at its position, map and direction.
        /// </summary>
        public void ServerNewNPC(NPCRole npc)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (this.Leader == null)
                {
                    return;
                }
                string packString = npc.RoleString;
                // XElement.Parse throws on malformed XML. The catch below logs that, and no NPC is
                // added.
                XElement roleXml = XElement.Parse(packString);
                if (( roleXml != null))
                {
                    this.AddNewNPC(roleXml, npc.PosX, npc.PosY, npc.MapCode, npc.Dir);
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Passes the NPC removal to DelNpc once the guard checks pass.
        /// </summary>
        public void ServerDelNPC(int npcID, int mapCode)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                if (this.Leader == null)
                {
                    return;
                }
                this.DelNpc(npcID, mapCode);
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Stores the NPC's new task state in its cached entry, when there is one. It then finds
        /// the NPC's sprite and updates the sprite's task-state display and its navigation
        /// decoration.
        /// </summary>
        public void ServerUpdateNPCTaskState(int npcID, int state)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                NPCTaskState taskState = Global.GetNPCTaskState(npcID);
                if (taskState != null)
                {
                    taskState.TaskState = state;
                }
                // The sprite's RoleID is worked out from npcID in two steps. Ids above 2050000000
                // have that amount subtracted, and results below 1610612736 have 1610612736 added.
                // For example, npcID 5 becomes 1610612741, so the sprite looked up is
                // "Role_1610612741".
                int roleID = (npcID > 2050000000) ? (npcID - 2050000000) : npcID;
                roleID = ((roleID - 1610612736) >= 0) ? roleID : (roleID + 1610612736);
                string nName = StringUtil.substitute("Role_{0}", new object[] { roleID });
                GSprite npc = this.FindSprite(nName);
                // Only the cached state changes when the NPC sprite is not loaded.
                if (npc == null)
                {
                    return;
                }
                this.UpdateNPCTaskState(npc, (NPCTaskStates)state);
                this.UpdateNaviDeco(npc);
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }

        /// <summary>
        /// Shows the hit effect of an attack. The effect is turned from the attacker toward the
        /// target sprite, or toward the point (enemyX, enemyY) when no target sprite is found. The
        /// effect is then picked from the magic code and its configured MagicType.
        /// </summary>
        public void ServerHited(int attacker, int enemy, int enemyX, int enemyY, int magicCode)
        {
            try
            {
                if (!this.EnableChangMap)
                {
                    return;
                }
                // The rotation stays at identity when the attacker's sprite is not loaded.
                Quaternion rotation = Quaternion.identity;
                string nAttacckerName = (attacker != Global.Data.roleData.RoleID) ? StringUtil.substitute("Role_{0}", new object[] { attacker }) : "Leader";
                GSprite nAtkSprite = this.FindSprite(nAttacckerName);
                GSprite nBeHitAtkSprite = null;
                if (nAtkSprite != null)
                {
                    Point attackerPoint = nAtkSprite.Coordinate;
                    Point targetPoint = new Point(enemyX, enemyY);
                    // An enemy id of -1 means the effect aims at a ground point instead of a role.
                    if (-1 != enemy)
                    {
                        string enemyName = (enemy != Global.Data.roleData.RoleID) ? StringUtil.substitute("Role_{0}", new object[] { enemy }) : "Leader";
                        nBeHitAtkSprite = this.FindSprite(enemyName);
                        if (nBeHitAtkSprite != null)
                        {
                            targetPoint = nBeHitAtkSprite.Coordinate;
                        }
                    }
                    rotation = Global.GetRotationByTwoPoint(attackerPoint, targetPoint);
                }
                // No effect is shown when a loaded attacker whose type is not Unknown hits a
                // loaded Monster sprite.
                if (((nAtkSprite != null) && (nBeHitAtkSprite != null)) && (nAtkSprite.SpriteType != GSpriteTypes.Unknown) && (nBeHitAtkSprite.SpriteType == GSpriteTypes.Monster))
                {
                    return;
                }
                // A negative magicCode skips the config lookup and places the decoration directly
                // on the enemy.
                if (magicCode < 0)
                {
                    this.AddHitDecoration(enemy, magicCode, rotation);
                }
                else
                {
                    MagicsVO magicsXmlNodeByID = ConfigMagic.GetMagicsXmlNodeByID(magicCode);
                    if (magicsXmlNodeByID != null)
                    {
                        int magicType = magicsXmlNodeByID.MagicType;
                        // Types 1 and 2 are handled the same way: the decoration goes on the
                        // enemy's sprite, or on the ground point when enemy is -1. Type 3 uses
                        // AddMagic, and any other type shows nothing.
                        if (magicType == 1)
                        {
                            if (-1 != enemy)
                            {
                                this.AddHitDecoration(enemy, magicCode, rotation);
                            }
                            else
                            {
                                this.AddHitDecoration(enemyX, enemyY, magicCode);
                            }
                        }
                        else if (magicType == 2)
                        {
                            if (-1 != enemy)
                            {
                                this.AddHitDecoration(enemy, magicCode, rotation);
                            }
                            else
                            {
                                this.AddHitDecoration(enemyX, enemyY, magicCode);
                            }
                        }
                        else if (magicType == 3)
                        {
                            if (this.Leader != null)
                            {
                                this.AddMagic(enemy, magicCode);
                            }
                            else
                            {
                                this.AddMagic(Global.Data.RoleID, magicCode);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GCDDebug.LogException(exception);
            }
        }
    }
}
