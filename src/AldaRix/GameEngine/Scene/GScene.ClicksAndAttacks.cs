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
        /// Handles a left click. A named sprite is locked and acted on, a goods pack is walked to
        /// or picked up, and empty ground clears decorations. Only a click that none of these
        /// consumed goes on to cancel auto-fight, drop the lock and move or rotate toward the
        /// ground point.
        /// </summary>
        public void HandleMouseDownPoint(Vector3 position, bool shiftPressed, bool ctrlPressed)
		{
			Vector3 position2 = Camera.main.ScreenToWorldPoint(position);
			Point pt = new Point((int)(position2.x * 100), (int)(position2.z * 100));
			Leader.IsMagicMove = false;
			string text = null;
			bool flag = true;
			GSprite gSprite = null;
			// The branches below read SelectedSprite and SelectedGoodsPack after this hit test has
			// run on the same screen position.
			HitIObject(position);
			if (SelectedSprite != null)
			{
				text = SelectedSprite.Name;
				bool flag2 = false;
				if (text != null)
				{
					flag = false;
					gSprite = FindSprite(text);
					if (gSprite != null)
					{
						// Sprites of type Other are only locked while Shift is held. Every other
						// type locks on a plain click.
						if (shiftPressed || gSprite.SpriteType != GSpriteTypes.Other)
						{
							if (Leader.LockObject == null)
							{
								flag2 = true;
							}
							else if (text != Leader.LockObject)
							{
								// The old target loses its decorations before the lock switches.
								// The leader's own name is skipped so the leader is never
								// undecorated here.
								if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
								{
									SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
									SetLockTargetDeco(FindSprite(Leader.LockObject), bLock: false);
								}
								flag2 = true;
							}
							else if (Leader.Action == GActions.Stand)
							{
								flag2 = true;
							}
							Leader.LockObject = text;
						}
						if (flag2)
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
						bool flag3 = true;
						// CaiJi and CaiJiByTime monsters are handled here: within 250 units the
						// click is reported and the leader faces the monster, otherwise the leader
						// runs to it. Either way flag3 turns off the generic click report below.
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
								// The offset removed here is the same one added when a FakeRole
								// NPC's RoleID is built from ExtensionID. This keeps TargetNpcID
								// on the scale the FakeRole branch stores directly.
								Global.Data.TargetNpcID = gSprite.RoleID - 1610612736;
								Global.Data.AutoRoadExtActionType = ExtActionTypes.EXTACTION_NONE;
								LinearMoveByRunTo(gSprite.Coordinate, 60, 4, isaddwaittime: false);
							}
							flag3 = false;
						}
						if (flag3 && LeftButtonClickOnSprite != null)
						{
							SpriteNotifyEventHandler leftButtonClickOnSprite2 = LeftButtonClickOnSprite;
							GScene sender2 = this;
							SpriteNotifyEventArgs args2 = new SpriteNotifyEventArgs();
							args2.RoleID = gSprite.RoleID;
							args2.SpriteType = gSprite.SpriteType;
							args2.ShowDlg = false;
							args2.ExtensionID = gSprite.ExtensionID;
							leftButtonClickOnSprite2(sender2, args2);
						}
						// An NPC gets two notifications: the ShowDlg=false one above, and a
						// ShowDlg=true one when within 310 units.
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
									SpriteNotifyEventHandler leftButtonClickOnSprite3 = LeftButtonClickOnSprite;
									GScene sender3 = this;
									SpriteNotifyEventArgs args3 = new SpriteNotifyEventArgs();
									args3.RoleID = gSprite.RoleID;
									args3.SpriteType = GSpriteTypes.NPC;
									args3.ShowDlg = true;
									args3.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite3(sender3, args3);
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
							if (Global.InCircle(Leader.Coordinate, gSprite.Coordinate, 310.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (gSprite != null)
									{
										gSprite.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite4 = LeftButtonClickOnSprite;
									GScene sender4 = this;
									SpriteNotifyEventArgs args4 = new SpriteNotifyEventArgs();
									// A FakeRole NPC is reported as a plain NPC, with its RoleID
									// rebuilt from ExtensionID plus the offset.
									args4.RoleID = 1610612736 + gSprite.ExtensionID;
									args4.SpriteType = GSpriteTypes.NPC;
									args4.ShowDlg = true;
									args4.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite4(sender4, args4);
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
				// When OnLeaderPreMove returns true, the whole click is dropped, including any
				// move.
				if (OnLeaderPreMove())
				{
					return;
				}
				if (GoodsPackNotify != null)
				{
					// Compares grid cells, not raw coordinates. With GridSizeX 100, cx 350 and cx
					// 399 are both cell 3, so the pack is picked up without moving.
					int num = SelectedGoodsPack.cx / CurrentMapData.GridSizeX;
					int num2 = SelectedGoodsPack.cy / CurrentMapData.GridSizeY;
					int num3 = Leader.cx / CurrentMapData.GridSizeX;
					int num4 = Leader.cy / CurrentMapData.GridSizeY;
					if (num != num3 || num2 != num4)
					{
						LinearMoveByRunTo(SelectedGoodsPack.Coordinate, 0, 3, isaddwaittime: false);
					}
					else
					{
						GameInstance.Game.SpriteNotifyGetGoodsPack();
					}
					flag = false;
				}
			}
			else
			{
				if (PlayZone.GlobalPlayZone != null)
				{
					PlayZone.GlobalPlayZone.HideAllFace();
				}
				SetLockDeco(LastSelectedSprite, bLock: false);
				SetLockTargetDeco(LastSelectedSprite, bLock: false);
			}
			// flag is cleared once a named sprite was clicked or a goods pack handler ran. Only
			// the remaining clicks reach the movement code.
			if (!flag)
			{
				return;
			}
			// These returns come before auto-fight is cancelled and the lock is cleared, so a
			// click cannot interrupt an attack or a line-moving skill.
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
			LeftButtonDown = true;
			// Only the lock decoration is removed here. The target decoration is left as it is.
			SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
			Leader.LockObject = null;
			LeftButtonDownTick = Global.GetCorrectLocalTime();
			LeftButtonDownMoveCount = 0;
			Ray ray = Camera.main.ScreenPointToRay(position);
			RaycastHit hitInfo;
			// The ray only hits the "Non-Barrier" layer within 2000 units. On a miss nothing
			// moves, but LeftButtonDown and the tick are already set.
			if (Physics.Raycast(ray, out hitInfo, 2000f, 1 << LayerMask.NameToLayer("Non-Barrier")))
			{
				Vector3 point = hitInfo.point;
				pt = new Point((int)(point.x * 100), (int)(hitInfo.point.z * 100));
				// With a Rotate skill move type the leader turns in place instead of walking.
				if (Leader.SkillMoveType == GSkillMoveType.Rotate)
				{
					Vector3 trans = Leader.Trans.position;
					Vector3 vector = new Vector3(trans.x, 0f, Leader.Trans.position.z);
					Vector3 point2 = hitInfo.point;
					Vector3 vector2 = new Vector3(point2.x, 0f, hitInfo.point.z);
					Vector3 forward = Leader.Trans.forward;
					forward.y = 0f;
					int num5 = (int)Vector3.Angle(forward, vector2 - vector);
					if (Vector3.Cross(forward, vector2 - vector).y < 0f)
					{
						num5 = 360 - num5;
					}
					if (num5 > 180)
					{
						num5 = (360 - num5) * -1;
					}
					int num6 = 0;
					// Rounds the angle to 45-degree steps: 67 gives 67 % 45 = 22, so 67 / 45 + 1 =
					// 2. An angle of 30 gives 0.
					num6 = ((num5 % 45 >= 22) ? (num5 / 45 + 1) : (num5 / 45));
					// Direction and rotation change only on even frames, and SpriteChangeAngleCmd
					// is issued only on every fifth frame, which limits how often it is sent.
					if (Time.frameCount % 2 == 0)
					{
						Leader.Direction += num6;
						Leader.Rotation = Quaternion.LookRotation(vector2 - vector, Vector3.up);
					}
					if (Time.frameCount % 5 == 0)
					{
						GameInstance.Game.SpriteChangeAngleCmd(Leader.Direction, Leader.YAngle);
					}
				}
				else
				{
					Global.Data.AutoRoadExtActionType = ExtActionTypes.EXTACTION_AUTOFIGHT;
					LinearMove(Leader, pt, 2, 6, isaddwaittime: false);
				}
			}
		}

		/// <summary>
		/// Opens an NPC dialog by extension ID. Only sprites of type NPC are handled; FakeRole NPCs
		/// return early. The talk range defaults to 300, while clicks use 310.
		/// </summary>
		public void ExternalCallNpcDialog(int extensionID, int distance = 300)
		{
			string nPCName = Global.GetNPCName(extensionID);
			GSprite gSprite = FindSprite(nPCName);
			if (gSprite == null)
			{
				return;
			}
			if (gSprite.SpriteType != GSpriteTypes.NPC)
			{
				return;
			}
			string text = null;
			if (gSprite != null)
			{
				text = gSprite.Name;
				bool flag = false;
				if (text != null)
				{
					if (gSprite != null)
					{
						if (gSprite.SpriteType != GSpriteTypes.Other)
						{
							if (Leader.LockObject == null)
							{
								Leader.LockObject = text;
								flag = true;
							}
							else if (text != Leader.LockObject)
							{
								if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
								{
									SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
								}
								Leader.LockObject = text;
								flag = true;
							}
							else if (text == Leader.LockObject)
							{
								if (Leader.LockObject == null)
								{
									flag = true;
								}
								else if (Leader.Action == GActions.Stand)
								{
									flag = true;
								}
							}
						}
						if (flag)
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
						bool flag2 = true;
						if (flag2 && LeftButtonClickOnSprite != null)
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
									SpriteNotifyEventHandler leftButtonClickOnSprite2 = LeftButtonClickOnSprite;
									GScene sender2 = this;
									SpriteNotifyEventArgs args2 = new SpriteNotifyEventArgs();
									args2.RoleID = gSprite.RoleID;
									args2.SpriteType = GSpriteTypes.NPC;
									args2.ShowDlg = true;
									args2.ExtensionID = gSprite.ExtensionID;
									leftButtonClickOnSprite2(sender2, args2);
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
		/// Talks to the locked sprite if JugeSpriteInAngle keeps it within radius and it is an NPC
		/// or a FakeRole NPC. Otherwise it seeks a new sprite to lock, and returns if none is
		/// found.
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
			string text = null;
			GSprite gSprite2 = null;
			if (gSprite != null)
			{
				text = gSprite.Name;
				bool flag = false;
				if (text != null)
				{
					gSprite2 = FindSprite(text);
					if (gSprite2 != null)
					{
						if (gSprite2.SpriteType != GSpriteTypes.Other)
						{
							if (Leader.LockObject == null)
							{
								Leader.LockObject = text;
								flag = true;
							}
							else if (text != Leader.LockObject)
							{
								if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
								{
									SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
								}
								Leader.LockObject = text;
								flag = true;
							}
							else if (text == Leader.LockObject)
							{
								if (Leader.LockObject == null)
								{
									flag = true;
								}
								else if (Leader.Action == GActions.Stand)
								{
									flag = true;
								}
							}
						}
						if (flag)
						{
							gSprite2 = FindSprite(Leader.LockObject);
							if (gSprite2 != null && gSprite2 != Leader)
							{
								SetLockDeco(gSprite2, bLock: true);
							}
						}
					}
					if (gSprite2 != null)
					{
						bool flag2 = true;
						if (flag2 && LeftButtonClickOnSprite != null)
						{
							SpriteNotifyEventHandler leftButtonClickOnSprite = LeftButtonClickOnSprite;
							GScene sender = this;
							SpriteNotifyEventArgs args = new SpriteNotifyEventArgs();
							args.RoleID = gSprite2.RoleID;
							args.SpriteType = gSprite2.SpriteType;
							args.ShowDlg = false;
							args.ExtensionID = gSprite2.ExtensionID;
							leftButtonClickOnSprite(sender, args);
						}
						if (gSprite2.SpriteType == GSpriteTypes.NPC)
						{
							if (Global.InCircle(Leader.Coordinate, gSprite2.Coordinate, 310.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (gSprite2 != null)
									{
										gSprite2.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite2 = LeftButtonClickOnSprite;
									GScene sender2 = this;
									SpriteNotifyEventArgs args2 = new SpriteNotifyEventArgs();
									args2.RoleID = gSprite2.RoleID;
									args2.SpriteType = GSpriteTypes.NPC;
									args2.ShowDlg = true;
									args2.ExtensionID = gSprite2.ExtensionID;
									leftButtonClickOnSprite2(sender2, args2);
								}
							}
							else
							{
								Global.Data.TargetNpcID = gSprite2.RoleID - 1610612736;
								LinearMoveByRunTo(gSprite2.Coordinate, 120, 1, isaddwaittime: false);
							}
						}
						else if (gSprite2.SpriteType == GSpriteTypes.FakeRole && gSprite2.FakeRoleType == FakeRoleType.FAKEROLE_NPC)
						{
							if (Global.InCircle(Leader.Coordinate, gSprite2.Coordinate, 310.0))
							{
								if (LeftButtonClickOnSprite != null)
								{
									if (gSprite2 != null)
									{
										gSprite2.PlayNpcTalkSound();
									}
									SpriteNotifyEventHandler leftButtonClickOnSprite3 = LeftButtonClickOnSprite;
									GScene sender3 = this;
									SpriteNotifyEventArgs args3 = new SpriteNotifyEventArgs();
									args3.RoleID = 1610612736 + gSprite2.ExtensionID;
									args3.SpriteType = GSpriteTypes.NPC;
									args3.ShowDlg = true;
									args3.ExtensionID = gSprite2.ExtensionID;
									leftButtonClickOnSprite3(sender3, args3);
								}
							}
							else
							{
								Global.Data.TargetNpcID = gSprite2.ExtensionID;
								LinearMoveByRunTo(gSprite2.Coordinate, 120, 1, isaddwaittime: false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks run in this order: pre-move, IsDongJieSprite, isReal, cooldown, public cooldown,
		/// weapon, mana, animation. Any failure returns without attacking.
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
			// A skill with no SkillData passes this check. Only an explicit isReal false blocks
			// it.
			if (skillDataByID != null && !skillDataByID.isReal)
			{
				return;
			}
			bool flag = Global.SkillCoolDown(skillID);
			if (flag)
			{
				return;
			}
			// InputPublicCD stamps the time when it lets a skill through. A later weapon, mana or
			// animation failure therefore still starts the public cooldown.
			if (InputPublicCD(skillID))
			{
				return;
			}
			MagicsVO magicsXmlNodeByID = ConfigMagic.GetMagicsXmlNodeByID(skillID);
			if (magicsXmlNodeByID != null)
			{
				int useType = magicsXmlNodeByID.UseType;
				// UseType 1 needs a weapon that is not taken off. The hint text is shown only when
				// hint is true.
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
			if (Leader != null && Leader.AnimationMgr != null && !Leader.AnimationMgr.IsContinuePlay(Leader.Action))
			{
				return;
			}
			int skillAttackGridNum = GetSkillAttackGridNum(skillID);
			// Range in map units is grid count times GridSizeX. For example, 3 grids × 100 = 300,
			// which is used as the seek radius for TargetType 3.
			int num = skillAttackGridNum * CurrentMapData.GridSizeX;
			GSprite gSprite = null;
			GSprite gSprite2 = null;
			if (Leader.LockObject != null)
			{
				gSprite2 = FindSprite(Leader.LockObject);
				gSprite = gSprite2;
				if (gSprite2 != null)
				{
					// A locked sprite that is not hostile stays locked but is not taken as the
					// attack target.
					if (!Global.IsOpposition(Leader, gSprite2, isPromptUnderAttackMessage: false, CurrentMapData.PKMode))
					{
						gSprite2 = null;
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
				GSprite gSprite3 = FindSprite(Leader.LockObject);
				if (gSprite3 == null)
				{
					Leader.LockObject = null;
				}
				if (SelectedSprite != null && SelectedSprite.The3DGameObject == null)
				{
					SelectedSprite = null;
				}
				int num2 = targetType;
				// TargetType 1 and 2 never use a target. Type 3 prefers a hostile, living
				// SelectedSprite, and seeks within range only when nothing is selected or locked.
				// Type 4 uses the locked sprite whether or not it is hostile.
				switch (num2)
				{
				case 1:
				case 2:
					gSprite2 = null;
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
							gSprite2 = SelectedSprite;
						}
						else
						{
							SetLockDeco(SelectedSprite, bLock: false);
							SelectedSprite = null;
						}
					}
					if (SelectedSprite == null && Leader.LockObject == null)
					{
						gSprite2 = SeekSpriteToLock(isNPC: false, num);
					}
					if (gSprite2 == null && gSprite3 != null)
					{
						SetLockDeco(gSprite3, bLock: false);
						Leader.LockObject = null;
						if (PlayZone.GlobalPlayZone != null)
						{
							PlayZone.GlobalPlayZone.HideAllFace();
						}
					}
					break;
				case 4:
					if (gSprite3 != null)
					{
						gSprite2 = gSprite3;
					}
					break;
				}
			}
			// Set before any attack path runs, including the attack in the facing direction.
			AutoSelectSkillID = skillID;
			string text = null;
			gSprite = null;
			if (gSprite2 != null)
			{
				text = gSprite2.Name;
				bool flag2 = false;
				if (text != null)
				{
					gSprite = FindSprite(text);
					if (gSprite != null)
					{
						if (Leader.LockObject == null)
						{
							Leader.LockObject = text;
							flag2 = true;
						}
						else if (text != Leader.LockObject)
						{
							if (Leader.LockObject != null && Leader.LockObject != Leader.Name)
							{
								SetLockDeco(FindSprite(Leader.LockObject), bLock: false);
							}
							Leader.LockObject = text;
							flag2 = true;
						}
						else if (text == Leader.LockObject)
						{
							if (Leader.LockObject == null)
							{
								flag2 = true;
							}
							else if (Leader.Action == GActions.Stand)
							{
								flag2 = true;
							}
						}
						if (flag2)
						{
							gSprite = FindSprite(Leader.LockObject);
							if (gSprite != null && gSprite != Leader)
							{
								SetLockDeco(gSprite, bLock: true);
							}
						}
					}
					// Any existing lock forces flag2 on, so the attack branch runs even when
					// decorations were not reapplied.
					if (Leader.LockObject != null)
					{
						flag2 = true;
					}
					if (gSprite != null)
					{
						bool flag3 = true;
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
								flag3 = false;
							}
							flag3 = false;
						}
						if (flag3 && LeftButtonClickOnSprite != null)
						{
							SpriteNotifyEventHandler leftButtonClickOnSprite2 = LeftButtonClickOnSprite;
							GScene sender2 = this;
							SpriteNotifyEventArgs args2 = new SpriteNotifyEventArgs();
							args2.RoleID = gSprite.RoleID;
							args2.SpriteType = gSprite.SpriteType;
							args2.ShowDlg = false;
							args2.ExtensionID = gSprite.ExtensionID;
							leftButtonClickOnSprite2(sender2, args2);
						}
					}
				}
				if (flag2)
				{
					// A dead or missing target falls through to attackToDirection, which clears
					// the lock and fires forward.
					if (gSprite != null && gSprite.VLife > 0.0)
					{
						bool flag4 = false;
						if (gSprite.SpriteType == GSpriteTypes.Monster)
						{
							flag4 = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.Other)
						{
							flag4 = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.NPC)
						{
							// NPCs are never attacked. Sprite types not listed here leave flag4
							// false, so nothing is cast.
							flag4 = false;
						}
						else if (gSprite.SpriteType == GSpriteTypes.BiaoChe)
						{
							flag4 = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.JunQi)
						{
							flag4 = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						else if (gSprite.SpriteType == GSpriteTypes.FakeRole)
						{
							flag4 = Global.IsOpposition(Leader, gSprite, isPromptUnderAttackMessage: false, CurrentMapData.PKMode);
						}
						if (flag4)
						{
							// While attacking or casting, the skill is held in
							// ExternalWaitingSkillID instead of interrupting.
							if (Leader.Action != GActions.Attack && Leader.Action != GActions.Magic)
							{
								int num3 = (int)CalcDirection(Leader, gSprite.Coordinate);
								// Rotation is recomputed only when the direction to the target
								// differs from the current one.
								if (num3 == Leader.Direction)
								{
									num3 = Leader.Direction;
								}
								else
								{
									Leader.Rotation = Global.GetRotationByTwoPoint(Leader.Coordinate, gSprite.Coordinate);
								}
								Leader.EnemyTarget = gSprite.Coordinate;
								GCD_Attack(num3, Leader.YAngle, Leader.Coordinate, Leader.EnemyTarget, skillAttackGridNum, skillID, CheckTarget: false, doTween: false);
							}
							else
							{
								ExternalWaitingSkillID = skillID;
							}
						}
					}
					else
					{
						// Also reached when no lock exists, so the skill fires in the current
						// facing.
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
		/// Drops any lock on enemy, then fires along the leader's current direction at the point
		/// GetAttackPointByDir gives for 2. Unlike the targeted path, it fires with doTween true.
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
		/// Returns true when the shared cooldown blocks the skill. Skills 100, 200 and 300 are
		/// exempt. The first call only records the time and allows the skill.
		/// </summary>
		private bool InputPublicCD(int skillID)
		{
			int num = skillID;
			if (num != 100 && num != 200 && num != 300)
			{
				if (Leader != null)
				{
					if (BeforeSkillTime == 0)
					{
						// Ticks are 100 ns, so dividing by 10000 gives milliseconds.
						BeforeSkillTime = DateTime.Now.Ticks / 10000;
					}
					else
					{
						float skillPubCDByID = Global.GetSkillPubCDByID(skillID);
						// For example, stamp 10000 ms with a cooldown of 800: at 10500 the elapsed
						// 500 blocks the skill, and at 10900 the elapsed 900 allows it and
						// restamps.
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
		/// Per-frame leader facing and selection updates are skipped while input is disabled or a
		/// story is playing.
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
