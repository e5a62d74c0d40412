/*
 * Turns player input and scripted requests into leader actions on the scene: mouse clicks, NPC
 * dialog requests, automatic talking and skill casts. The paths share one lock routine on
 * Leader.LockObject, which moves the lock decorations from the old target to the new one. They
 * then raise LeftButtonClickOnSprite so listeners learn what was picked. NPC paths either report a
 * dialog when the leader is close enough, or store Global.Data.TargetNpcID and run toward the NPC.
 * Skill casts pass a chain of early-exit gates and pick a target by the skill's TargetType, then
 * either cast through GCD_Attack or park the skill in ExternalWaitingSkillID.
 */
using System;

using AldaRix.Drawing;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Story;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework.Story;
using AldaRix.GameEngine.GoodsPack;
using Server.Data;
using UnityEngine;
namespace AldaRix.GameEngine.Scene
{
	public partial class GScene
	{
        /// <summary>
        /// Handles a press at screen point position. HitIObject runs first, then SelectedSprite and
        /// SelectedGoodsPack are read in that order. A named sprite is locked and reported, a goods
        /// pack leads to a run or a pickup, and anything else clears the old selection decorations.
        /// Only unhandled clicks reach the ground movement code, which needs a raycast hit.
        /// </summary>
        public void HandleMouseDownPoint(Vector3 position, bool shiftPressed, bool ctrlPressed)
		{
			Vector3 worldPosition = Camera.main.ScreenToWorldPoint(position);
			Point pt = new Point((int)(worldPosition.x * 100), (int)(worldPosition.z * 100));
			Leader.IsMagicMove = false;
			string spriteName = null;
			bool clickUnhandled = true;
			GSprite gSprite = null;
			HitIObject(position);
			if (SelectedSprite != null)
			{
				spriteName = SelectedSprite.Name;
				bool lockChanged = false;
				if (spriteName != null)
				{
					clickUnhandled = false;
					gSprite = FindSprite(spriteName);
					if (gSprite != null)
					{
						// A lock is taken only when shift is held or the sprite type is not Other.
						// Inside this block LockObject always becomes the clicked name, and
						// lockChanged only decides whether decorations are reapplied. That happens
						// when there was no lock, when the lock moves to another sprite, or when
						// the same sprite is clicked again while the leader stands.
						if (shiftPressed || gSprite.SpriteType != GSpriteTypes.Other)
						{
							if (Leader.LockObject == null)
							{
								lockChanged = true;
							}
							else if (spriteName != Leader.LockObject)
							{
								// Decorations are removed from the previous target unless the lock
								// held the leader's own name.
								if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
								{
									SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
									SetLockTargetDeco(FindSprite(Leader.LockObject), bLock: false);
								}
								lockChanged = true;
							}
							else if (Leader.Action == GActions.Stand)
							{
								lockChanged = true;
							}
							Leader.LockObject = spriteName;
						}
						if (lockChanged)
						{
							gSprite = FindSprite(Leader.LockObject);
							if (gSprite != null && gSprite != Leader)
							{
								SetLockDeco(gSprite, bLock: true);
								SetLockTargetDeco(gSprite, bLock: true);
							}
						}
					}
					if (gSprite != null)
					{
						bool reportClick = true;
						// CaiJi and CaiJiByTime monsters are handled here: within 250 units the
						// click is reported and the leader faces the monster, otherwise the leader
						// runs to it. Either way reportClick turns off the generic click report below.
						if (gSprite.SpriteType == GSpriteTypes.Monster && (gSprite.MonsterType == MonsterTypes.CaiJi || gSprite.MonsterType == MonsterTypes.CaiJiByTime))
						{
							if (Global.InCircle(Leader.Coordinate, gSprite.Coordinate, 250.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
									GScene sender = this;
									SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
									args.RoleID = gSprite.RoleID;
									args.SpriteType = gSprite.SpriteType;
									args.ShowDlg = false;
									args.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite(sender, args);
									ChangeDirection(Leader, new Point(gSprite.Coordinate.X, gSprite.Coordinate.Y), -1);
								}
							}
							else
							{
								Global.Data.TargetNpcID = gSprite.RoleID - 1610612736;
								Global.Data.AutoRoadExtActionType = ExtActionTypes.EXTACTION_NONE;
								LinearMoveByRunTo(gSprite.Coordinate, 60, 4, isaddwaittime: false);
							}
							reportClick = false;
						}
						// For an NPC in range the handler is raised twice: first here with ShowDlg
						// false, then in the NPC branch with ShowDlg true.
						if (reportClick && LeftButtonClickOnSprite != null)
						{
							SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
							GScene sender = this;
							SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
							args.RoleID = gSprite.RoleID;
							args.SpriteType = gSprite.SpriteType;
							args.ShowDlg = false;
							args.ExtensionID = gSprite.ExtensionID;
							leftButtonClickOnSprite(sender, args);
						}
						// Within 310 units an NPC click plays the talk sound and asks for the
						// dialog. Farther away, the target NPC id is stored and the leader runs
						// toward the NPC with the 120 and 1 arguments shared by all NPC paths.
						if (gSprite.SpriteType == GSpriteTypes.NPC)
						{
							if (Global.InCircle(Leader.Coordinate, gSprite.Coordinate, 310.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (gSprite != null)
									{
										gSprite.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
									GScene sender = this;
									SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
									args.RoleID = gSprite.RoleID;
									args.SpriteType = GSpriteTypes.NPC;
									args.ShowDlg = true;
									args.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite(sender, args);
								}
							}
							else
							{
								Global.Data.TargetNpcID = gSprite.RoleID - 1610612736;
								LinearMoveByRunTo(gSprite.Coordinate, 120, 1, isaddwaittime: false);
							}
						}
						else if (gSprite.SpriteType == GSpriteTypes.FakeRole && gSprite.FakeRoleType == FakeRoleType.FAKEROLE_NPC)
						{
							// A FakeRole of type FAKEROLE_NPC is reported as an NPC, with RoleID
							// rebuilt as 1610612736 plus ExtensionID. TargetNpcID gets ExtensionID
							// directly, so in both NPC branches TargetNpcID equals the reported
							// RoleID minus 1610612736.
							if (Global.InCircle(Leader.Coordinate, gSprite.Coordinate, 310.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (gSprite != null)
									{
										gSprite.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
									GScene sender = this;
									SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
									args.RoleID = 1610612736 + gSprite.ExtensionID;
									args.SpriteType = GSpriteTypes.NPC;
									args.ShowDlg = true;
									args.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite(sender, args);
								}
							}
							else
							{
								Global.Data.TargetNpcID = gSprite.ExtensionID;
								LinearMoveByRunTo(gSprite.Coordinate, 120, 1, isaddwaittime: false);
							}
						}
					}
				}
			}
			else if (SelectedGoodsPack != null)
			{
				// While OnLeaderPreMove returns true, the pack click ends the method with no
				// pickup and no move.
				if (OnLeaderPreMove())
				{
					return;
				}
				// Without a GoodsPackNotify subscriber, clickUnhandled stays true and the click
				// moves the leader instead.
				if (GoodsPackNotify != null)
				{
					// Pack and leader are compared by grid cell using integer division, so cx 250
					// and cx 200 both give cell 3 with GridSizeX 64. A pickup is requested only in
					// the same cell; otherwise the leader runs onto the pack with distance 0.
					int packCellX = SelectedGoodsPack.cx / CurrentMapData.GridSizeX;
					int packCellY = SelectedGoodsPack.cy / CurrentMapData.GridSizeY;
					int leaderCellX = Leader.cx / CurrentMapData.GridSizeX;
					int leaderCellY = Leader.cy / CurrentMapData.GridSizeY;
					if (packCellX != leaderCellX || packCellY != leaderCellY)
					{
						LinearMoveByRunTo(SelectedGoodsPack.Coordinate, 0, 3, isaddwaittime: false);
					}
					else
					{
						GameInstance.Game.SpriteNotifyGetGoodsPack();
					}
					clickUnhandled = false;
				}
			}
			else
			{
				// A click that hits neither a sprite nor a pack hides all faces and strips both
				// decorations from LastSelectedSprite before it becomes a move.
				if (PlayZone.GlobalPlayZone != null)
				{
					PlayZone.GlobalPlayZone.HideAllFace();
				}
				SetLockDeco(LastSelectedSprite, bLock: false);
				SetLockTargetDeco(LastSelectedSprite, bLock: false);
			}
			// clickUnhandled is cleared once a named sprite was clicked or a goods pack handler ran. Only
			// the remaining clicks reach the movement code.
			if (!clickUnhandled)
			{
				return;
			}
			// Ground clicks are dropped while the leader attacks, or while it casts a skill whose
			// move type is Line.
			if (Leader.Action == GActions.Attack)
			{
				return;
			}
			if (Leader.Action == GActions.Magic && Leader.SkillMoveType == GSkillMoveType.Line)
			{
				return;
			}
			if (Global.IsAutoFighting())
			{
				Global.Data.GameScene.CancelAutoFight(0, true);
			}
			// Press state is recorded: LeftButtonDown, the tick from Global.GetCorrectLocalTime
			// and a zeroed move counter. The lock and its decoration are released before the
			// raycast, so they are lost even when the ray hits nothing.
			LeftButtonDown = true;
			SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
			Leader.LockObject = null;
			LeftButtonDownTick = Global.GetCorrectLocalTime();
			LeftButtonDownMoveCount = 0;
			Ray ray = Camera.main.ScreenPointToRay(position);
			RaycastHit hitInfo;
			// The ray reaches 2000 units and tests only the Non-Barrier layer; without a hit the
			// leader neither moves nor turns. Hit coordinates are scaled by 100 and truncated, so
			// x 12.345 becomes 1234, and world z gives the point's Y.
			if (Physics.Raycast(ray, out hitInfo, 2000f, 1 << LayerMask.NameToLayer("Non-Barrier")))
			{
				pt = new Point((int)(hitInfo.point.x * 100), (int)(hitInfo.point.z * 100));
				// With a Rotate move skill the leader turns toward the hit point instead of
				// walking. The unsigned angle from Vector3.Angle is signed by the cross product.
				// For example, 100 degrees with a negative cross y becomes 260 and then -100, so
				// the result lies in -180..180.
				if (Leader.SkillMoveType == GSkillMoveType.Rotate)
				{
					Vector3 leaderPosition = new Vector3(Leader.Trans.position.x, 0f, Leader.Trans.position.z);
					Vector3 targetPosition = new Vector3(hitInfo.point.x, 0f, hitInfo.point.z);
					Vector3 forward = Leader.Trans.forward;
					forward.y = 0f;
					int angle = (int)Vector3.Angle(forward, targetPosition - leaderPosition);
					if (Vector3.Cross(forward, targetPosition - leaderPosition).y < 0f)
					{
						angle = 360 - angle;
					}
					if (angle > 180)
					{
						angle = (360 - angle) * -1;
					}
					int directionSteps = 0;
					// The angle becomes 45-degree steps, rounding up from a remainder of 22. 70
					// leaves remainder 25, giving 2 steps; -100 leaves remainder -10, giving -100
					// / 45 = -2 steps.
					directionSteps = ((angle % 45 >= 22) ? (angle / 45 + 1) : (angle / 45));
					// Direction and rotation change only on even frames, and the angle command is
					// sent only every fifth frame, so repeated calls are throttled by frame count.
					if (Time.frameCount % 2 == 0)
					{
						Leader.Direction += directionSteps;
						Leader.Rotation = Quaternion.LookRotation(targetPosition - leaderPosition, Vector3.up);
					}
					if (Time.frameCount % 5 == 0)
					{
						GameInstance.Game.SpriteChangeAngleCmd(Leader.Direction, Leader.YAngle);
					}
				}
				else
				{
					// A normal ground move sets the road action to EXTACTION_AUTOFIGHT before
					// LinearMove walks the leader to the hit point.
					Global.Data.AutoRoadExtActionType = ExtActionTypes.EXTACTION_AUTOFIGHT;
					LinearMove(Leader, pt, 2, 6, isaddwaittime: false);
				}
			}
		}

		/// <summary>
		/// Opens a dialog with the NPC whose name Global.GetNPCName returns for extensionID; only
		/// sprites of type NPC pass. Unlike the click path, the lock is set only when it changes
		/// and only SetLockDeco is applied. The click is reported with ShowDlg false. Within
		/// distance, which defaults to 300, a second report asks for the dialog; otherwise the
		/// leader runs toward the NPC.
		/// </summary>
		public void ExternalCallNpcDialog(int extensionID, int distance = 300)
		{
			string npcName = Global.GetNPCName(extensionID);
			GSprite gSprite = FindSprite(npcName);
			if (gSprite == null)
			{
				return;
			}
			if (gSprite.SpriteType != GSpriteTypes.NPC)
			{
				return;
			}
			string spriteName = null;
			if (gSprite != null)
			{
				spriteName = gSprite.Name;
				bool lockChanged = false;
				if (spriteName != null)
				{
					if (gSprite != null)
					{
						if (gSprite.SpriteType != GSpriteTypes.Other)
						{
							if (Leader.LockObject == null)
							{
								Leader.LockObject = spriteName;
								lockChanged = true;
							}
							else if (spriteName != Leader.LockObject)
							{
								if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
								{
									SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
								}
								Leader.LockObject = spriteName;
								lockChanged = true;
							}
							else if (spriteName == Leader.LockObject)
							{
								if (Leader.LockObject == null)
								{
									lockChanged = true;
								}
								else if (Leader.Action == GActions.Stand)
								{
									lockChanged = true;
								}
							}
						}
						if (lockChanged)
						{
							gSprite = FindSprite(Leader.LockObject);
							if (gSprite != null && gSprite != Leader)
							{
								SetLockDeco(gSprite, bLock: true);
							}
						}
					}
					if (gSprite != null)
					{
						if (LeftButtonClickOnSprite != null)
						{
							SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
							GScene sender = this;
							SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
							args.RoleID = gSprite.RoleID;
							args.SpriteType = gSprite.SpriteType;
							args.ShowDlg = false;
							args.ExtensionID = gSprite.ExtensionID;
							leftButtonClickOnSprite(sender, args);
						}
						if (gSprite.SpriteType == GSpriteTypes.NPC)
						{
							if (Global.InCircle(Leader.Coordinate, gSprite.Coordinate, distance))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (gSprite != null)
									{
										gSprite.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
									GScene sender = this;
									SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
									args.RoleID = gSprite.RoleID;
									args.SpriteType = GSpriteTypes.NPC;
									args.ShowDlg = true;
									args.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite(sender, args);
								}
							}
							else
							{
								Global.Data.TargetNpcID = gSprite.RoleID - 1610612736;
								LinearMoveByRunTo(gSprite.Coordinate, 120, 1, isaddwaittime: false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Talks to a nearby NPC without a click. The current lock is kept only if
		/// JugeSpriteInAngle accepts it within radius and it is an NPC or a FAKEROLE_NPC FakeRole.
		/// Otherwise SeekSpriteToLock picks a sprite using isNPC and radius. Nothing happens when
		/// the leader is IsDongJieSprite or no sprite is found.
		/// </summary>
		public void AutoTalk(bool isNPC, int radius, double angleLimit = 0.0)
		{
			if (Global.IsDongJieSprite(Leader))
			{
				return;
			}
			GSprite gSprite = null;
			if (Leader.LockObject != null)
			{
				gSprite = FindSprite(Leader.LockObject);
				gSprite = JugeSpriteInAngle(gSprite, radius);
				if (gSprite != null)
				{
					if (gSprite.SpriteType == GSpriteTypes.FakeRole)
					{
						if (gSprite.FakeRoleType != FakeRoleType.FAKEROLE_NPC)
						{
							gSprite = null;
						}
					}
					else if (gSprite.SpriteType != GSpriteTypes.NPC)
					{
						gSprite = null;
					}
				}
			}
			if (gSprite == null)
			{
				gSprite = SeekSpriteToLock(isNPC, radius);
			}
			if (gSprite == null)
			{
				return;
			}
			string spriteName = null;
			GSprite talkTarget = null;
			if (gSprite != null)
			{
				spriteName = gSprite.Name;
				bool lockChanged = false;
				if (spriteName != null)
				{
					// The chosen sprite is looked up again by name and goes through the same lock
					// and report steps as the click path. The dialog range is the fixed 310,
					// whatever radius was.
					talkTarget = FindSprite(spriteName);
					if (talkTarget != null)
					{
						if (talkTarget.SpriteType != GSpriteTypes.Other)
						{
							if (Leader.LockObject == null)
							{
								Leader.LockObject = spriteName;
								lockChanged = true;
							}
							else if (spriteName != Leader.LockObject)
							{
								if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
								{
									SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
								}
								Leader.LockObject = spriteName;
								lockChanged = true;
							}
							else if (spriteName == Leader.LockObject)
							{
								if (Leader.LockObject == null)
								{
									lockChanged = true;
								}
								else if (Leader.Action == GActions.Stand)
								{
									lockChanged = true;
								}
							}
						}
						if (lockChanged)
						{
							talkTarget = FindSprite(Leader.LockObject);
							if (talkTarget != null && talkTarget != Leader)
							{
								SetLockDeco(talkTarget, bLock: true);
							}
						}
					}
					if (talkTarget != null)
					{
						if (LeftButtonClickOnSprite != null)
						{
							SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
							GScene sender = this;
							SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
							args.RoleID = talkTarget.RoleID;
							args.SpriteType = talkTarget.SpriteType;
							args.ShowDlg = false;
							args.ExtensionID = talkTarget.ExtensionID;
							leftButtonClickOnSprite(sender, args);
						}
						if (talkTarget.SpriteType == GSpriteTypes.NPC)
						{
							if (Global.InCircle(Leader.Coordinate, talkTarget.Coordinate, 310.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (talkTarget != null)
									{
										talkTarget.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
									GScene sender = this;
									SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
									args.RoleID = talkTarget.RoleID;
									args.SpriteType = GSpriteTypes.NPC;
									args.ShowDlg = true;
									args.ExtensionID = talkTarget.ExtensionID;
									leftButtonClickOnSprite(sender, args);
								}
							}
							else
							{
								Global.Data.TargetNpcID = talkTarget.RoleID - 1610612736;
								LinearMoveByRunTo(talkTarget.Coordinate, 120, 1, isaddwaittime: false);
							}
						}
						else if (talkTarget.SpriteType == GSpriteTypes.FakeRole && talkTarget.FakeRoleType == FakeRoleType.FAKEROLE_NPC)
						{
							if (Global.InCircle(Leader.Coordinate, talkTarget.Coordinate, 310.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (talkTarget != null)
									{
										talkTarget.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
									GScene sender = this;
									SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
									args.RoleID = 1610612736 + talkTarget.ExtensionID;
									args.SpriteType = GSpriteTypes.NPC;
									args.ShowDlg = true;
									args.ExtensionID = talkTarget.ExtensionID;
									leftButtonClickOnSprite(sender, args);
								}
							}
							else
							{
								Global.Data.TargetNpcID = talkTarget.ExtensionID;
								LinearMoveByRunTo(talkTarget.Coordinate, 120, 1, isaddwaittime: false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Casts skillID for callers outside the mouse path. Gates run in a fixed order and any
		/// failure ends the call. Only the weapon and magic checks show a hint, and only when hint
		/// is true.
		/// </summary>
		public void ExternalSkillAttack(int skillID, bool hint = false)
		{
			if (OnLeaderPreMove())
			{
				return;
			}
			if (Global.IsDongJieSprite(Leader))
			{
				return;
			}
			SkillData skillDataByID = Global.GetSkillDataByID(skillID);
			if (skillDataByID != null && !skillDataByID.isReal)
			{
				return;
			}
			if (Global.SkillCoolDown(skillID))
			{
				return;
			}
			// InputPublicCD restamps the public cooldown whenever it passes, so a cast refused by
			// a later gate still starts a new public cooldown window.
			if (InputPublicCD(skillID))
			{
				return;
			}
			MagicsVO magicsXmlNodeByID = ConfigMagic.GetMagicsXmlNodeByID(skillID);
			if (magicsXmlNodeByID != null)
			{
				int useType = magicsXmlNodeByID.UseType;
				if (useType == 1 && Leader.WeaponState == GWeaponStates.TakeOff)
				{
					if (hint)
					{
						Super.HintMainText(Global.GetLanguagesByName("GScene_InputCtrl_wpdwq"), 10, 3);
					}
					return;
				}
			}
			if (magicsXmlNodeByID != null && !SkillNeedMagicVOk(skillID))
			{
				if (hint)
				{
					Super.HintMainText(Global.GetLanguagesByName("GScene_InputCtrl_dqmfbz"), 10, 3);
				}
				return;
			}
			// The cast is dropped when the animation manager reports that the current action
			// cannot be continued.
			if (Leader != null && Leader.AnimationMgr != null && !Leader.AnimationMgr.IsContinuePlay(Leader.Action))
			{
				return;
			}
			// The attack range in map units is the skill's grid count times GridSizeX, so 3 grids
			// of 64 give 192. It bounds the automatic search for TargetType 3.
			int skillAttackGridNum = GetSkillAttackGridNum(skillID);
			int attackRange = skillAttackGridNum * CurrentMapData.GridSizeX;
			GSprite gSprite = null;
			GSprite targetSprite = null;
			// The current lock is the default target only when it is hostile under the map's
			// PKMode; otherwise targetSprite is cleared but the lock stays.
			if (Leader.LockObject != null)
			{
				targetSprite = FindSprite(Leader.LockObject);
				gSprite = targetSprite;
				if (targetSprite != null)
				{
					if (!Global.IsOpposition(Leader, targetSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode))
					{
						targetSprite = null;
					}
				}
				else if (gSprite != null && gSprite != Leader)
				{
					SetLockDeco(gSprite, bLock: false);
					Leader.LockObject = null;
				}
			}
			if (magicsXmlNodeByID != null)
			{
				int targetType = magicsXmlNodeByID.TargetType;
				// A lock naming a sprite no longer in the scene is dropped, and a selection whose
				// 3D object is gone is cleared, before TargetType is applied.
				GSprite lockedSprite = FindSprite(Leader.LockObject);
				if (lockedSprite == null)
				{
					Leader.LockObject = null;
				}
				if (SelectedSprite != null && SelectedSprite.The3DGameObject == null)
				{
					SelectedSprite = null;
				}
				// TargetType 1 and 2 cast with no target. Type 3 prefers a hostile, living
				// SelectedSprite and drops a selection that fails; with neither selection nor lock
				// it searches within attackRange, and if no target results an existing lock is
				// released. Type 4 takes the locked sprite even if it is not hostile, and other
				// values keep the target chosen above.
				switch (targetType)
				{
				case 1:
				case 2:
					targetSprite = null;
					break;
				case 3:
					if (UICtrlBar.IsPress() && StoryBoard.ContainStoryBoard(Leader.Name))
					{
						return;
					}
					if (SelectedSprite != null)
					{
						if (Global.IsOpposition(Leader, SelectedSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode) && SelectedSprite.VLife > 0.0)
						{
							targetSprite = SelectedSprite;
						}
						else
						{
							SetLockDeco(SelectedSprite, bLock: false);
							SelectedSprite = null;
						}
					}
					if (SelectedSprite == null && Leader.LockObject == null)
					{
						targetSprite = SeekSpriteToLock(isNPC: false, attackRange);
					}
					if (targetSprite == null && lockedSprite != null)
					{
						SetLockDeco(lockedSprite, bLock: false);
						Leader.LockObject = null;
						if (PlayZone.GlobalPlayZone != null)
						{
							PlayZone.GlobalPlayZone.HideAllFace();
						}
					}
					break;
				case 4:
					if (lockedSprite != null)
					{
						targetSprite = lockedSprite;
					}
					break;
				}
			}
			// AutoSelectSkillID is recorded for every cast that passed the gates, whether or not a
			// target was found.
			AutoSelectSkillID = skillID;
			string targetName = null;
			gSprite = null;
			// With a target, the shared lock routine runs; without one, the skill is fired along
			// the leader's current direction.
			if (targetSprite != null)
			{
				targetName = targetSprite.Name;
				bool attackLocked = false;
				if (targetName != null)
				{
					gSprite = FindSprite(targetName);
					if (gSprite != null)
					{
						if (Leader.LockObject == null)
						{
							Leader.LockObject = targetName;
							attackLocked = true;
						}
						else if (targetName != Leader.LockObject)
						{
							if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
							{
								SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
							}
							Leader.LockObject = targetName;
							attackLocked = true;
						}
						else if (targetName == Leader.LockObject)
						{
							if (Leader.LockObject == null)
							{
								attackLocked = true;
							}
							else if (Leader.Action == GActions.Stand)
							{
								attackLocked = true;
							}
						}
						if (attackLocked)
						{
							gSprite = FindSprite(Leader.LockObject);
							if (gSprite != null && gSprite != Leader)
							{
								SetLockDeco(gSprite, bLock: true);
							}
						}
					}
					// Any existing lock forces attackLocked on, so the attack branch runs even when
					// decorations were not reapplied.
					if (Leader.LockObject != null)
					{
						attackLocked = true;
					}
					if (gSprite != null)
					{
						bool reportClick = true;
						// Here CaiJi monsters use a 100-unit range instead of 250 and never reach
						// the generic click report.
						if (gSprite.SpriteType == GSpriteTypes.Monster && (gSprite.MonsterType == MonsterTypes.CaiJi || gSprite.MonsterType == MonsterTypes.CaiJiByTime))
						{
							if (Global.InCircle(Leader.Coordinate, gSprite.Coordinate, 100.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
									GScene sender = this;
									SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
									args.RoleID = gSprite.RoleID;
									args.SpriteType = gSprite.SpriteType;
									args.ShowDlg = false;
									args.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite(sender, args);
									ChangeDirection(Leader, new Point(gSprite.Coordinate.X, gSprite.Coordinate.Y), -1);
								}
							}
							else
							{
								Global.Data.TargetNpcID = gSprite.RoleID - 1610612736;
								LinearMoveByRunTo(gSprite.Coordinate, 60, 4, isaddwaittime: false);
								reportClick = false;
							}
							reportClick = false;
						}
						if (reportClick && LeftButtonClickOnSprite != null)
						{
							SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
							GScene sender = this;
							SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
							args.RoleID = gSprite.RoleID;
							args.SpriteType = gSprite.SpriteType;
							args.ShowDlg = false;
							args.ExtensionID = gSprite.ExtensionID;
							leftButtonClickOnSprite(sender, args);
						}
					}
				}
				if (attackLocked)
				{
					// A locked target that is missing or dead falls back to a directional cast,
					// which also releases the lock on a dead target.
					if (gSprite != null && gSprite.VLife > 0.0)
					{
						bool isHostile = false;
						// Monster, Other, BiaoChe, JunQi and FakeRole targets are attacked only
						// when Global.IsOpposition holds under PKMode. A non-hostile target gets
						// no cast and no fallback.
						if (gSprite.SpriteType == GSpriteTypes.Monster)
						{
							isHostile = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.Other)
						{
							isHostile = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.NPC)
						{
							// NPCs are never attacked. Sprite types not listed here leave isHostile
							// false, so nothing is cast.
							isHostile = false;
						}
						else if (gSprite.SpriteType == GSpriteTypes.BiaoChe)
						{
							isHostile = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.JunQi)
						{
							isHostile = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.FakeRole)
						{
							isHostile = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						if (isHostile)
						{
							// A new cast starts only when the leader is neither attacking nor
							// casting; otherwise the skill waits in ExternalWaitingSkillID. The
							// leader is rotated only when the computed direction differs from its
							// current one. GCD_Attack then runs without a tween and without its
							// own target check.
							if (Leader.Action != GActions.Attack && Leader.Action != GActions.Magic)
							{
								int direction = (int)CalcDirection(Leader, gSprite.Coordinate);
								if (direction == Leader.Direction)
								{
									direction = Leader.Direction;
								}
								else
								{
									Leader.Rotation = Global.GetRotationByTwoPoint(Leader.Coordinate, gSprite.Coordinate);
								}
								Leader.EnemyTarget = gSprite.Coordinate;
								GCD_Attack(direction, Leader.YAngle, Leader.Coordinate, Leader.EnemyTarget, skillAttackGridNum, skillID, CheckTarget: false, doTween: false);
							}
							else
							{
								ExternalWaitingSkillID = skillID;
							}
						}
					}
					else
					{
						attackToDirection(gSprite, skillID, skillAttackGridNum);
					}
				}
			}
			else
			{
				attackToDirection(gSprite, skillID, skillAttackGridNum);
			}
		}

		/// <summary>
		/// Fires skillID without a target along the leader's current direction. A passed enemy
		/// other than the leader loses its decoration and the lock. The aim point comes from
		/// GetAttackPointByDir with 2 steps, and GCD_Attack tweens. While the leader already
		/// attacks or casts, the skill is queued instead.
		/// </summary>
		private void attackToDirection(GSprite enemy, int skillID, int attackNum)
		{
			if (enemy != null && enemy != Leader)
			{
				SetLockDeco(enemy, bLock: false);
				Leader.LockObject = null;
			}
			if (Leader.Action != GActions.Attack && Leader.Action != GActions.Magic)
			{
				int direction = Leader.Direction;
				Leader.EnemyTarget = GetAttackPointByDir(Leader.Coordinate, 2, direction);
				GCD_Attack(direction, Leader.YAngle, Leader.Coordinate, Leader.EnemyTarget, attackNum, skillID, CheckTarget: false, doTween: true);
			}
			else
			{
				ExternalWaitingSkillID = skillID;
			}
		}

		/// <summary>
		/// Returns true while the public cooldown blocks skillID; skills 100, 200 and 300 and a
		/// null Leader bypass it. BeforeSkillTime holds milliseconds (Ticks / 10000), and 0 counts
		/// as unset, so the first call only stamps it. With a 500 cooldown stamped at 1000, a call
		/// at 1300 is blocked (300 elapsed), while one at 1600 passes and restamps.
		/// </summary>
		private bool InputPublicCD(int skillID)
		{
			if (skillID != 100 && skillID != 200 && skillID != 300)
			{
				if (Leader != null)
				{
					if (BeforeSkillTime == 0)
					{
						BeforeSkillTime = DateTime.Now.Ticks / 10000;
					}
					else
					{
						float skillPubCDByID = Global.GetSkillPubCDByID(skillID);
						if ((float)(DateTime.Now.Ticks / 10000 - BeforeSkillTime) > skillPubCDByID)
						{
							BeforeSkillTime = DateTime.Now.Ticks / 10000;
						}
						else
						{
							return true;
						}
					}
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Per-frame input work is skipped while Global.DisableInput is set or a story plays;
		/// otherwise the leader's direction is updated before the selected object.
		/// </summary>
		private void OnFrameEvents()
		{
			if (!Global.DisableInput)
			{
				if (!StoryController.IsPlayStorying)
				{
					UpdateLeaderDirection(false);
					UpdateSelectedObject();
				}
			}
		}
	}
}
