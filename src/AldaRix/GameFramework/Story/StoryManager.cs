/*
 * Runs the individual actions of a scripted story sequence: camera moves, fades, titles, spawned
 * models that walk, cast, take hits and die, effects, light walls and sounds. Most actions advance
 * the sequence by calling StoryController.PlayNextActions in one of three ways: at once, after a
 * millisecond timer through StartTime and EndTime, or from callbacks that bump a counter until it
 * equals a configured maximum. Update polls StoryController flags each frame to restore the UI
 * camera layer, and it drives the per-frame camera orbit and look-up. Per-story counters are reset
 * by CleanData, while effects and light walls stay tracked in dictionaries keyed by their ids.
 * Durations arrive in milliseconds and are divided by 1000 before reaching Unity, except in
 * DeleteBossAnimationTimer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Sprite;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameFramework.Story
{
	/// <summary>
	/// Each public method performs one story step. When a step's work finishes through a timer or
	/// callback, it hands control back through StoryController.PlayNextActions, or through
	/// GoOnPlayStoryAction in StopNoNextActionEnd.
	/// </summary>
	public class StoryManager : MonoBehaviour
	{
		/// <summary>
		/// CreateModelEnd advances the story only when cur_createModelNum becomes exactly equal to
		/// this; with 3 models, the third creation callback advances.
		/// </summary>
		public int createModelMaxNum;

		public int cur_createModelNum;

		/// <summary>
		/// Compared for exact equality in PlaySkillEnd, one increment per finished ModelSkill cast.
		/// </summary>
		public int playSkillMaxNum;

		public int cur_playSkillNum;

		/// <summary>
		/// Used by DeadModelEnd only when the kill-monster trigger is off, and CleanData keeps it
		/// while that trigger is on.
		/// </summary>
		public int playDeadMaxNum;

		public int cur_playDeadNum;

		/// <summary>
		/// Only walks started with a zero time and isCallBack true report to ModelMoveEnd, so only
		/// those count toward this value.
		/// </summary>
		public int walkMaxNum;

		public int cur_walkNum;

		public int cur_changeEquipNum;

		public int changeEquipMaxNum;

		/// <summary>
		/// ModelHurtAction fires the HP story when maxHp minus curHp equals this exactly; with
		/// maxHp 1000, a hit leaving curHp 700 matches a value of 300.
		/// </summary>
		public int monsterHpRatio;

		public int monsterId;

		/// <summary>
		/// ModelHurtAction counts each hurt callback for StoryController.attackMonsterId until
		/// attackMonsterCurCount equals this value. CleanData resets neither count.
		/// </summary>
		public int attackMonsterMaxCount;

		public int attackMonsterCurCount;

		public bool isPlayMoveGuide;

		public bool isPlaySkillGuide;

		/// <summary>
		/// While true and StoryController reports the story ended, Update reapplies the "MUUI"
		/// layer every frame. DeleteBossAnimationEnd sets it back to true.
		/// </summary>
		public bool isChangeCameraLayer = true;

		/// <summary>
		/// Kept so that the delayed removal in CreateOpenTextEndTime fades out over the same
		/// duration the title faded in.
		/// </summary>
		private float createOpenText_time;

		/// <summary>
		/// Path object found under the juqingCams instance. ClearCameraAnimationData destroys it.
		/// </summary>
		private GameObject cameraPathAnimator;

		/// <summary>
		/// Blocks CameraMove from starting a second path until ClearCameraAnimationData resets it.
		/// </summary>
		private bool isPlayCameraPathAnimator;

		/// <summary>
		/// Set only when a path with a positive time had an animator. ClearCameraAnimationData then
		/// copies the path camera's pose and field of view onto the main camera.
		/// </summary>
		private bool isRefreshCameraPos;

		private Camera pathAnimator_Camera;

		private GameObject juqingCameraContainer;

		/// <summary>
		/// Orbit speed in degrees per second, applied by RefreshRotate scaled by Time.deltaTime.
		/// </summary>
		private float rotateAngles;

		private bool isRotate;

		/// <summary>
		/// Divisor for the shake offset, so a larger value gives a smaller shake.
		/// </summary>
		private float range;

		/// <summary>
		/// Shake duration in seconds, converted from the millisecond argument of CameraShake.
		/// </summary>
		private float pastTime;

		/// <summary>
		/// World-space pivot for the orbit started by CameraRounding.
		/// </summary>
		private Vector3 rotatePos = Vector3.zero;

		/// <summary>
		/// A looping effect whose id appears here is not recreated when its playback ends.
		/// CleanData clears the list.
		/// </summary>
		private List<int> removeTeXiaoIdList = new List<int>();

		private BlurEffect blurEffect;

		/// <summary>
		/// Counts remaining frames rather than degrees: each frame adds lookUp_speed degrees and
		/// subtracts 1, so 10 with speed 2 tilts 20 degrees over 10 frames.
		/// </summary>
		private float lookUp_anglesX;

		private float lookUp_speed;

		private bool isLookUp;

		/// <summary>
		/// Sources added to the main camera by PlayExtraSound. Index 0 is always the one given the
		/// new clip.
		/// </summary>
		private List<AudioSource> extraAudioSource = new List<AudioSource>();

		/// <summary>
		/// Holds only looping effects (time &lt;= 0), so that RemoveTeXiao can find and destroy
		/// them.
		/// </summary>
		private Dictionary<int, GDecoration> decorationDic = new Dictionary<int, GDecoration>();

		/// <summary>
		/// Last shake offset, subtracted before the next one is added so that offsets do not
		/// accumulate.
		/// </summary>
		private Vector3 deltaPos = Vector3.zero;

		/// <summary>
		/// Light walls created by CreateGuangMu, keyed by their story id. Creating an id again
		/// re-shows the stored data instead of rebuilding it.
		/// </summary>
		private Dictionary<int, GGuangMuData> curGuangMuDataDic = new Dictionary<int, GGuangMuData>();

		/// <summary>
		/// Held through the slow-motion ramp and sent by FuBenPassTeXiaoEnd once time scale is back
		/// to 1.
		/// </summary>
		private FuBenTongGuanData fuBenTongGuanData;

		/// <summary>
		/// Source being faded by UpdateVolume, with volume as the target level.
		/// </summary>
		private AudioSource audioSource;

		private float volume;

		private void Awake()
		{
		}

		private void Update()
		{
			// SetCameraState compares the masks first, so calling it every frame only writes when
			// something else changed them.
			if (StoryController.IsPlayStoryEnd && isChangeCameraLayer)
			{
				SetCameraState("MUUI");
			}
			if (StoryController.IsPlayDialogStorying)
			{
				StoryController.ChangeModelLayerDialogStory("ShowModelUI");
			}
			if (isRotate)
			{
				RefreshRotate();
			}
			if (isLookUp)
			{
				RefreshLookUp();
			}
		}

		/// <summary>
		/// Finds the first child named "Camera" under "UI Root (2D)". It sets both its render
		/// culling mask and its UICamera event mask to the single named layer, so the UI shows and
		/// receives input only on that layer.
		/// </summary>
		public void SetCameraState(string layer)
		{
			GameObject uiRoot = GameObject.Find("UI Root (2D)");
			if (uiRoot != null)
			{
				int childCount = uiRoot.transform.childCount;
				for (int i = 0; i < childCount; i++)
				{
					Transform child = uiRoot.transform.GetChild(i);
					if (child != null && child.name.Equals("Camera"))
					{
						Camera childCamera = child.GetComponent<Camera>();
						// A mask of 1 << layer selects one layer; layer 5 gives 32.
						if (childCamera != null && childCamera.cullingMask != 1 << LayerMask.NameToLayer(layer))
						{
							childCamera.cullingMask = 1 << LayerMask.NameToLayer(layer);
						}
						UICamera eventCamera = child.GetComponent<UICamera>();
						if (eventCamera != null && eventCamera.eventReceiverMask != 1 << LayerMask.NameToLayer(layer))
						{
							eventCamera.eventReceiverMask = 1 << LayerMask.NameToLayer(layer);
						}
						// Only the first matching child is changed.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Resets per-story progress. monsterId, monsterHpRatio and the attack-monster counts are
		/// left unchanged.
		/// </summary>
		public void CleanData()
		{
			isPlayMoveGuide = false;
			isPlaySkillGuide = false;
			createModelMaxNum = 0;
			cur_createModelNum = 0;
			playSkillMaxNum = 0;
			walkMaxNum = 0;
			cur_playSkillNum = 0;
			cur_playDeadNum = 0;
			cur_walkNum = 0;
			cur_changeEquipNum = 0;
			changeEquipMaxNum = 0;
			removeTeXiaoIdList.Clear();
			if (!StoryController.isKillMonsterTriggerStory)
			{
				playDeadMaxNum = 0;
			}
		}

		/// <summary>
		/// Stops any pending invoke first so repeated calls do not stack. The first heartbeat is
		/// sent immediately and then one every 30 seconds.
		/// </summary>
		public void StartHeartBeat()
		{
			StopHeartBeat();
			InvokeRepeating("SendHeartBeat", 0f, 30f);
		}

		public void StopHeartBeat()
		{
			CancelInvoke("SendHeartBeat");
		}

		private void SendHeartBeat()
		{
			GameInstance.Game.SpriteHeart();
		}

		/// <summary>
		/// The argument is in milliseconds despite its name; 1500 schedules EndTime at 1.5 s.
		/// Cancelling first means only the latest timer advances the story. InvokeRepeating acts as
		/// a one-shot because EndTime cancels itself. A value of zero or less clears camera-path
		/// data and advances immediately.
		/// </summary>
		public void StartTime(float sec)
		{
			CancelInvoke("EndTime");
			if (sec > 0f)
			{
				InvokeRepeating("EndTime", sec / 1000f, sec / 1000f);
			}
			else
			{
				ClearCameraAnimationData();
				StoryController.PlayNextActions();
			}
		}

		/// <summary>
		/// Shared end of every timed step. It restores the camera from a path, stops the orbit, and
		/// hides the talk and half-body panels before advancing.
		/// </summary>
		private void EndTime()
		{
			ClearCameraAnimationData();
			CancelInvoke("EndTime");
			isRotate = false;
			PlayZone.GlobalPlayZone.ShowOrHideStoryTalk(false);
			PlayZone.GlobalPlayZone.ShowOrHideHalfBody(false, null);
			StoryController.PlayNextActions();
		}

		public void cgLock(bool isLock)
		{
		}

		/// <summary>
		/// The fade duration and the advance delay both use time. With time 0 the screen still
		/// blacks out, but this method schedules no advance.
		/// </summary>
		public void CreateBlack(float time)
		{
			PlayZone.GlobalPlayZone.ShowOrHideStoryBlack(true, time / 1000f);
			if (time > 0f)
			{
				StartTime(time);
			}
		}

		public void RemoveBlack(float time)
		{
			PlayZone.GlobalPlayZone.ShowOrHideStoryBlack(false, time / 1000f);
			if (time > 0f)
			{
				StartTime(time);
			}
		}

		public void CreateText(string text, float time)
		{
			PlayZone.GlobalPlayZone.ShowOrHideStoryTitle(true, text, time / 1000f);
			if (time > 0f)
			{
				StartTime(time);
			}
		}

		/// <summary>
		/// Unlike CreateText, this never advances the story. It only schedules its own removal;
		/// with 2000 the title stays 2 s and then fades out over another 2 s.
		/// </summary>
		public void CreateOpenText(string text, float time)
		{
			PlayZone.GlobalPlayZone.ShowOrHideStoryTitle(true, text, time / 1000f);
			if (time > 0f)
			{
				createOpenText_time = time;
				StartCreateOpenTextRemoveTime(time);
			}
		}

		private void StartCreateOpenTextRemoveTime(float sec)
		{
			CancelInvoke("CreateOpenTextEndTime");
			InvokeRepeating("CreateOpenTextEndTime", sec / 1000f, sec / 1000f);
		}

		private void CreateOpenTextEndTime()
		{
			CancelInvoke("CreateOpenTextEndTime");
			RemoveTextNoStop(string.Empty, createOpenText_time);
		}

		/// <summary>
		/// The text argument is not used; the title is hidden with string.Empty.
		/// </summary>
		public void RemoveText(string text, float time)
		{
			PlayZone.GlobalPlayZone.ShowOrHideStoryTitle(false, string.Empty, time / 1000f);
			if (time > 0f)
			{
				StartTime(time);
			}
		}

		public void RemoveTextNoStop(string text, float time)
		{
			PlayZone.GlobalPlayZone.ShowOrHideStoryTitle(false, string.Empty, time / 1000f);
		}

		/// <summary>
		/// Null or empty input counts as "0". "0" shows the opening line and sends the
		/// start-animation command only if isMessageServer is set, clearing it so later calls do
		/// not resend. Any other value hides the panel with the ending line.
		/// </summary>
		public void CreateOneText(string special_value)
		{
			if (string.IsNullOrEmpty(special_value))
			{
				special_value = "0";
			}
			if (special_value.Equals("0"))
			{
				if (StoryController.isMessageServer)
				{
					StoryController.isMessageServer = false;
					GameInstance.Game.SpriteStartAnimationCmd();
				}
				PlayZone.GlobalPlayZone.ShowOrHideOneStoryTalk(true, 100f, Global.GetLanguagesByName("StoryManager_OpenSceneAnimationText"));
			}
			else
			{
				PlayZone.GlobalPlayZone.ShowOrHideOneStoryTalk(false, 100f, Global.GetLanguagesByName("StoryManager_EndSceneAnimationText"));
			}
		}

		/// <summary>
		/// Loads from the "Audio/Map/" prefix. When game music is switched off in settings, the
		/// current background track is stopped instead. An empty name does nothing.
		/// </summary>
		public void PlayBackGroundAudio(string sound)
		{
			if (!string.IsNullOrEmpty(sound) && null != Global.BackgroundAudio43D)
			{
				if (!Global.Data.SysSetting.CloseGameMusic)
				{
					Global.BackgroundAudio43D.PlayAudio("Audio/Map/" + sound, true, false);
				}
				else
				{
					Global.BackgroundAudio43D.StopPlay();
				}
			}
		}

		public void ChangeScene()
		{
			GameInstance.Game.InitPlayGame();
		}

		/// <summary>
		/// Turns off the leader's CameraController position refresh so it does not override the
		/// pose set here. Vector3.zero means "leave unchanged" for both position and angles.
		/// Advances only when time is positive.
		/// </summary>
		public void CreateCamera(Vector3 pos, Vector3 angles, float time)
		{
			if (!(Camera.main == null))
			{
				CameraController cameraController = Global.Data.GameScene.GetLeader().The3DGameObject.GetComponent<CameraController>();
				if (cameraController != null)
				{
					cameraController.IsRefreshCameraPos = false;
				}
				if (pos != Vector3.zero)
				{
					Camera.main.transform.localPosition = pos;
				}
				if (angles != Vector3.zero)
				{
					Camera.main.transform.localEulerAngles = angles;
				}
				if (time > 0f)
				{
					StartTime(time);
				}
			}
		}

		/// <summary>
		/// Tweens the main camera in local space over time milliseconds. iTween calls
		/// CameraMovePosEnd on this GameObject when done, and that is the only place this step
		/// advances. Zero angles move position only.
		/// </summary>
		public void CameraMovePos(Vector3 pos, Vector3 angles, float time)
		{
			if (!(Camera.main == null))
			{
				if (angles == Vector3.zero)
				{
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", pos, "time", time / 1000f, "islocal", true, "oncomplete", "CameraMovePosEnd", "oncompletetarget", base.gameObject));
				}
				else
				{
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", pos, "rotation", angles, "time", time / 1000f, "islocal", true, "oncomplete", "CameraMovePosEnd", "oncompletetarget", base.gameObject));
				}
			}
		}

		private void CameraMovePosEnd()
		{
			StoryController.PlayNextActions();
		}

		/// <summary>
		/// Unlike CreateCamera, zero vectors are applied as given. A non-empty special_value is
		/// parsed as the field of view, and this step does not advance the story.
		/// </summary>
		public void CameraSet(string special_value, Vector3 pos, Vector3 angles)
		{
			if (!(Camera.main == null))
			{
				if (!string.IsNullOrEmpty(special_value))
				{
					Camera.main.fieldOfView = float.Parse(special_value);
				}
				Camera.main.transform.localPosition = pos;
				Camera.main.transform.localEulerAngles = angles;
			}
		}

		/// <summary>
		/// dataValue is either one path name or '|'-separated "occupation,pathName" entries. With
		/// "0,PathA|1,PathB" and occupation 1, PathB is used; when no entry matches, pathName stays
		/// empty.
		/// </summary>
		public void CameraMove(string dataValue, string angles, float time)
		{
			if (!isPlayCameraPathAnimator)
			{
				string[] cameraNames = dataValue.Split('|');
				string pathName = string.Empty;
				if (cameraNames != null)
				{
					int count = cameraNames.Length;
					if (count > 1)
					{
						for (int i = 0; i < count; i++)
						{
							if (string.IsNullOrEmpty(cameraNames[i]))
							{
								continue;
							}
							string[] parts = cameraNames[i].Split(',');
							if (parts != null && parts.Length == 2 && int.Parse(parts[0]) == Global.Data.roleData.Occupation)
							{
								pathName = parts[1];
								break;
							}
						}
					}
					else
					{
						pathName = cameraNames[0];
					}
				}
				// Reuses a live instance of the prefab, found by Unity's "(Clone)" suffix, before
				// instantiating a new one.
				juqingCameraContainer = GameObject.Find("juqingCams(Clone)");
				if (juqingCameraContainer == null)
				{
					juqingCameraContainer = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/juqingCams")) as GameObject;
				}
				Transform pathTransform = juqingCameraContainer.transform.Find(pathName);
				cameraPathAnimator = (pathTransform != null) ? pathTransform.gameObject : null;
				// A path that cannot be found advances the story immediately.
				if (cameraPathAnimator == null)
				{
					StoryController.PlayNextActions();
					return;
				}
				cameraPathAnimator.SetActive(true);
				isPlayCameraPathAnimator = true;
				CameraPathAnimator pathAnimator = null;
				int childCount = cameraPathAnimator.transform.childCount;
				for (int j = 0; j < childCount; j++)
				{
					Transform child = cameraPathAnimator.transform.GetChild(j);
					if (child != null)
					{
						CameraPathAnimator[] animators = child.GetComponentsInChildren<CameraPathAnimator>();
						if (child.name.Contains("Camera"))
						{
							pathAnimator_Camera = child.GetComponent<Camera>();
							if (pathAnimator_Camera != null)
							{
								// The path camera's own AudioSource and AudioListener are disabled
								// so it neither plays nor hears sound while it renders.
								AudioSource cameraAudio = pathAnimator_Camera.GetComponent<AudioSource>();
								if (cameraAudio != null)
								{
									cameraAudio.enabled = false;
								}
								AudioListener listener = pathAnimator_Camera.GetComponent<AudioListener>();
								if (listener != null)
								{
									listener.enabled = false;
								}
							}
						}
						// Across all children, the last CameraPathAnimator that has an
						// animationObject is the one used.
						if (animators != null)
						{
							int animatorCount = animators.Length;
							for (int k = 0; k < animatorCount; k++)
							{
								CameraPathAnimator candidate = animators[k];
								if (candidate != null && candidate.animationObject != null)
								{
									pathAnimator = candidate;
								}
							}
						}
					}
				}
				// With an animator, AnimationFinishedEvent advances the story. Without one,
				// StartTime(time) does, advancing at once when time is not positive.
				if (pathAnimator != null)
				{
					if (time > 0f)
					{
						isRefreshCameraPos = true;
					}
					pathAnimator.AnimationFinishedEvent += AnimationFinishedEvent;
				}
				else
				{
					StartTime(time);
				}
			}
		}

		/// <summary>
		/// Called from EndTime, from StartTime with a zero delay and from AnimationFinishedEvent.
		/// The path camera's pose is copied only when isRefreshCameraPos was set; otherwise
		/// pathAnimator_Camera keeps its reference.
		/// </summary>
		private void ClearCameraAnimationData()
		{
			if (pathAnimator_Camera != null && isRefreshCameraPos)
			{
				Camera.main.transform.position = pathAnimator_Camera.transform.position;
				Camera.main.transform.eulerAngles = pathAnimator_Camera.transform.eulerAngles;
				Camera.main.fieldOfView = pathAnimator_Camera.fieldOfView;
				pathAnimator_Camera = null;
			}
			isPlayCameraPathAnimator = false;
			isRefreshCameraPos = false;
			if (cameraPathAnimator != null)
			{
				UnityEngine.Object.Destroy(cameraPathAnimator);
				cameraPathAnimator = null;
			}
		}

		public void AnimationFinishedEvent()
		{
			ClearCameraAnimationData();
			StoryController.PlayNextActions();
		}

		/// <summary>
		/// dataValue is "x,y,z|degrees". Every malformed case logs and advances immediately. Speed
		/// is degrees divided by seconds, and an empty or zero angle means a full 360. "0,0,0|90"
		/// with 2000 ms turns 45 degrees per second until EndTime stops it after 2 s.
		/// </summary>
		public void CameraRounding(string dataValue, Vector3 pos, Vector3 angle, float time)
		{
			if (Camera.main == null)
			{
				return;
			}
			if (time <= 0f)
			{
				Debug.Log("针对目标点环绕时，时间不对");
				StoryController.PlayNextActions();
				return;
			}
			float rotateDegrees = 0f;
			Vector3 targetPos = Vector3.zero;
			if (string.IsNullOrEmpty(dataValue))
			{
				Debug.Log("针对目标点环绕时，没有目标点");
				StoryController.PlayNextActions();
				return;
			}
			string[] parts = dataValue.Split('|');
			if (parts == null || parts.Length != 2)
			{
				Debug.Log("针对目标点环绕时，旋转参数不对");
				StoryController.PlayNextActions();
				return;
			}
			string[] coords = parts[0].Split(',');
			if (coords == null || coords.Length != 3)
			{
				Debug.Log("针对目标点环绕时，旋转的目标点坐标不对");
				StoryController.PlayNextActions();
				return;
			}
			if (string.IsNullOrEmpty(coords[0]) || string.IsNullOrEmpty(coords[1]) || string.IsNullOrEmpty(coords[2]))
			{
				Debug.Log("针对目标点环绕时，旋转的目标点坐标有空值");
				StoryController.PlayNextActions();
				return;
			}
			targetPos = new Vector3(float.Parse(coords[0]), float.Parse(coords[1]), float.Parse(coords[2]));
			if (!string.IsNullOrEmpty(parts[1]))
			{
				rotateDegrees = float.Parse(parts[1]);
			}
			rotatePos = targetPos;
			if (pos != Vector3.zero)
			{
				Camera.main.transform.localPosition = pos;
			}
			if (angle != Vector3.zero)
			{
				Camera.main.transform.localEulerAngles = angle;
			}
			rotateAngles = ((!(rotateDegrees == 0f)) ? (rotateDegrees / (time / 1000f)) : (360f / (time / 1000f)));
			isRotate = true;
			StartTime(time);
		}

		/// <summary>
		/// Orbits around the world up axis through rotatePos. The per-frame step is scaled by
		/// deltaTime so the total tracks elapsed time rather than frame count.
		/// </summary>
		private void RefreshRotate()
		{
			Camera.main.transform.RotateAround(rotatePos, Vector3.up, rotateAngles * Time.deltaTime);
		}

		/// <summary>
		/// Empty or "0" creates without a hurt callback; any other id also reports hits to
		/// ModelHurtAction. Each creation callback counts toward createModelMaxNum.
		/// </summary>
		public void CreateModel(string dataValue, string pos, string rotation, List<int> list)
		{
			if (string.IsNullOrEmpty(dataValue))
			{
				dataValue = "0";
			}
			if (dataValue.Equals("0"))
			{
				ModelCtrlWrapper.Instance.CreateRole(dataValue, pos, rotation, CreateModelEnd, DeadModelEnd, null, list);
			}
			else
			{
				ModelCtrlWrapper.Instance.CreateRole(dataValue, pos, rotation, CreateModelEnd, DeadModelEnd, ModelHurtAction, list);
			}
		}

		/// <summary>
		/// No creation callback, so these models do not count toward createModelMaxNum; deaths and
		/// hits are still reported.
		/// </summary>
		public void CreateModelNoCallBack(string dataValue, string pos, string rotation, List<int> list)
		{
			ModelCtrlWrapper.Instance.CreateRole(dataValue, pos, rotation, null, DeadModelEnd, ModelHurtAction, list);
		}

		private void CreateModelEnd()
		{
			cur_createModelNum++;
			if (cur_createModelNum == createModelMaxNum)
			{
				StoryController.PlayNextActions();
			}
		}

		/// <summary>
		/// The HP trigger and the hit-count trigger are checked independently, so one hit can fire
		/// both.
		/// </summary>
		private void ModelHurtAction(int id, int maxHp, int curHp)
		{
			if (StoryController.isMonsterHpTriggerStory && id == monsterId && monsterHpRatio == maxHp - curHp)
			{
				StoryController.PlayStoryAtMonsterHp();
			}
			if (StoryController.isAttackMonsterCount && id == StoryController.attackMonsterId)
			{
				attackMonsterCurCount++;
				if (attackMonsterCurCount == attackMonsterMaxCount)
				{
					StoryController.PlayStoryAttackMonsterCount();
				}
			}
		}

		public void ModelWalkOrRunNoCallBack(string dataValue, string pos, bool isRun, string path, float time)
		{
			ModelWalkOrRun(dataValue, pos, isRun, path, time, false);
		}

		/// <summary>
		/// dataValue is "modelId|walkParam", defaulting to "0" and "1". A non-empty path replaces
		/// pos with "0,0,0". A positive time never passes ModelMoveEnd, so timed walks never count
		/// toward walkMaxNum even with isCallBack true.
		/// </summary>
		public void ModelWalkOrRun(string dataValue, string pos, bool isRun, string path, float time, bool isCallBack = true)
		{
			string modelId = "0";
			string walkParam = "1";
			if (!string.IsNullOrEmpty(dataValue))
			{
				string[] parts = dataValue.Split('|');
				if (parts != null)
				{
					int count = parts.Length;
					if (0 < count)
					{
						modelId = parts[0];
					}
					if (1 < count)
					{
						walkParam = parts[1];
					}
				}
			}
			if (!string.IsNullOrEmpty(path))
			{
				pos = "0,0,0";
			}
			if (time > 0f)
			{
				ModelCtrlWrapper.Instance.ModelWalk(modelId, pos, walkParam, isRun, null, path, (int)time);
			}
			else if (isCallBack)
			{
				ModelCtrlWrapper.Instance.ModelWalk(modelId, pos, walkParam, isRun, ModelMoveEnd, path, (int)time);
			}
			else
			{
				ModelCtrlWrapper.Instance.ModelWalk(modelId, pos, walkParam, isRun, null, path, (int)time);
			}
		}

		private void ModelMoveEnd()
		{
			cur_walkNum++;
			if (cur_walkNum == walkMaxNum)
			{
				StoryController.PlayNextActions();
			}
		}

		/// <summary>
		/// dataValue is "castId|skillId|toId". Missing fields keep the defaults (empty, "-1",
		/// empty) and extra fields are ignored. Without a caster nothing is cast, so PlaySkillEnd
		/// never runs for this step.
		/// </summary>
		public void ModelSkill(string dataValue, string loopParm)
		{
			string castId = string.Empty;
			string skillId = "-1";
			string toId = string.Empty;
			if (!string.IsNullOrEmpty(dataValue))
			{
				string[] parts = dataValue.Split('|');
				if (parts != null)
				{
					int count = parts.Length;
					for (int i = 0; i < count; i++)
					{
						switch (i)
						{
						case 0:
							castId = parts[0];
							break;
						case 1:
							skillId = parts[1];
							break;
						case 2:
							toId = parts[2];
							break;
						}
					}
				}
			}
			if (string.IsNullOrEmpty(castId))
			{
				Debug.Log("释放技能的时候，没有施法者！！！");
			}
			else
			{
				ModelCtrlWrapper.Instance.CastSkill(castId, skillId, loopParm, toId, PlaySkillEnd);
			}
		}

		private void PlaySkillEnd()
		{
			cur_playSkillNum++;
			if (cur_playSkillNum == playSkillMaxNum)
			{
				StoryController.PlayNextActions();
			}
		}

		/// <summary>
		/// dataValue is "flowTextType|loopnum", defaulting to 0 and 1. The loop count is parsed as
		/// an integer before being stored in a float.
		/// </summary>
		public void ModelHurt(string dataValue)
		{
			int flowTextType = 0;
			float loopnum = 1f;
			if (!string.IsNullOrEmpty(dataValue))
			{
				string[] parts = dataValue.Split('|');
				if (parts != null)
				{
					int count = parts.Length;
					for (int i = 0; i < count; i++)
					{
						switch (i)
						{
						case 0:
							flowTextType = int.Parse(parts[0]);
							break;
						case 1:
							loopnum = int.Parse(parts[1]);
							break;
						}
					}
				}
			}
			ModelCtrlWrapper.Instance.ChangeAction(flowTextType, GActions.Injured, loopnum);
		}

		/// <summary>
		/// An empty value passes 0 as the drop id.
		/// </summary>
		public void ModelDie(string dataValue)
		{
			int dyingDropId = 0;
			if (!string.IsNullOrEmpty(dataValue))
			{
				dyingDropId = int.Parse(dataValue);
			}
			ModelCtrlWrapper.Instance.ProcessDead(dyingDropId);
		}

		/// <summary>
		/// In kill-monster mode a death fires that story only when GetInBridgeEnemysCount reaches
		/// 0. Otherwise deaths are counted against playDeadMaxNum.
		/// </summary>
		private void DeadModelEnd()
		{
			if (StoryController.isKillMonsterTriggerStory)
			{
				if (ModelCtrlWrapper.Instance.GetInBridgeEnemysCount() == 0)
				{
					StoryController.PlayStoryAtKillMonster();
				}
			}
			else
			{
				cur_playDeadNum++;
				if (cur_playDeadNum == playDeadMaxNum)
				{
					StoryController.PlayNextActions();
				}
			}
		}

		public void RemoveModel(string dataValue)
		{
			ModelCtrlWrapper.Instance.HideModel(dataValue);
		}

		public void ModelMove(string dataValue, string pos, string rotation, float time)
		{
			// The duration is passed as seconds in text form; 500 ms becomes "0.5".
			ModelCtrlWrapper.Instance.ForceMove(dataValue, pos, rotation, (time / 1000f).ToString());
			if (time > 0f)
			{
				StartTime(time);
			}
		}

		private void MoveEnd()
		{
			StoryController.PlayNextActions();
		}

		public void ChangeModel()
		{
			ModelCtrlWrapper.Instance.GetTopLevel();
		}

		public void createDieModel(string dataValue, Vector3 pos, Vector3 rotation)
		{
			ModelCtrlWrapper.Instance.create_DieModel(int.Parse(dataValue), pos, rotation);
		}

		public void StopAction(string dataValue)
		{
			ModelCtrlWrapper.Instance.StopAction(int.Parse(dataValue));
		}

		/// <summary>
		/// Occupations 0, 1 and 2 map to keys 3, 4 and 5. The multi-entry form
		/// "key,goods,goods,param|..." uses the first entry whose key matches and sets roleId to 0.
		/// The single form is "roleId,goods,goods,param". "3,101,102,2|4,201,,1" with occupation 1
		/// yields goods [201], param 1. With no goods the step logs and advances.
		/// </summary>
		public void ChangeEquip(string dataValue)
		{
			if (string.IsNullOrEmpty(dataValue))
			{
				Debug.Log("换装时，数据不存在！！！");
				StoryController.PlayNextActions();
				return;
			}
			int occupationKey = -1;
			switch (Global.Data.roleData.Occupation)
			{
			case 0:
				occupationKey = 3;
				break;
			case 1:
				occupationKey = 4;
				break;
			case 2:
				occupationKey = 5;
				break;
			}
			int roleId = -1;
			List<int> goodsIds = new List<int>();
			int equipParam = 1;
			string[] entries = dataValue.Split('|');
			if (entries != null)
			{
				int entryCount = entries.Length;
				if (entryCount > 1)
				{
					for (int i = 0; i < entryCount; i++)
					{
						if (string.IsNullOrEmpty(entries[i]))
						{
							continue;
						}
						string[] fields = entries[i].Split(',');
						if (fields != null && fields.Length == 4)
						{
							if (string.IsNullOrEmpty(fields[0]))
							{
								continue;
							}
							if (occupationKey != int.Parse(fields[0]))
							{
								continue;
							}
							roleId = 0;
							if (!string.IsNullOrEmpty(fields[1]))
							{
								goodsIds.Add(int.Parse(fields[1]));
							}
							if (!string.IsNullOrEmpty(fields[2]))
							{
								goodsIds.Add(int.Parse(fields[2]));
							}
							if (!string.IsNullOrEmpty(fields[3]))
							{
								equipParam = int.Parse(fields[3]);
							}
							break;
						}
					}
				}
				else
				{
					string[] fields = dataValue.Split(',');
					if (fields != null && fields.Length == 4)
					{
						if (!string.IsNullOrEmpty(fields[0]))
						{
							roleId = int.Parse(fields[0]);
						}
						// An empty roleId field leaves -1, so it is rejected here as well.
						if (roleId < 0)
						{
							Debug.Log("换装时，不是主角的换装，唯一id不对！！");
							StoryController.PlayNextActions();
							return;
						}
						if (!string.IsNullOrEmpty(fields[1]))
						{
							goodsIds.Add(int.Parse(fields[1]));
						}
						if (!string.IsNullOrEmpty(fields[2]))
						{
							goodsIds.Add(int.Parse(fields[2]));
						}
						if (!string.IsNullOrEmpty(fields[3]))
						{
							equipParam = int.Parse(fields[3]);
						}
					}
					else
					{
						Debug.Log("换装时，不是主角的换装，但是格式不对！！");
						StoryController.PlayNextActions();
						return;
					}
				}
			}
			if (goodsIds.Count == 0)
			{
				Debug.Log("换装时，没有填写换装的道具！！");
				StoryController.PlayNextActions();
			}
			else
			{
				ModelCtrlWrapper.Instance.ChangeWeapon(roleId, goodsIds, equipParam, ChangeEquipEnd);
			}
		}

		/// <summary>
		/// Exact-equality counter, like the other *End callbacks.
		/// </summary>
		private void ChangeEquipEnd()
		{
			cur_changeEquipNum++;
			if (cur_changeEquipNum == changeEquipMaxNum)
			{
				StoryController.PlayNextActions();
			}
		}

		public void ShowModel(string dataValue)
		{
			GSprite sprite = ModelCtrlWrapper.Instance.GetDicSprite(dataValue).sprite;
			if (sprite != null)
			{
				sprite.The3DGameObject.SetActive(true);
			}
		}

		public void HideModel(string dataValue)
		{
			GSprite sprite = ModelCtrlWrapper.Instance.GetDicSprite(dataValue).sprite;
			if (sprite != null)
			{
				sprite.The3DGameObject.SetActive(false);
			}
		}

		/// <summary>
		/// skills holds comma-separated entries, each "occupation|id|id...". The first entry
		/// matching the role's occupation wins; "0|11|12,1|21" with occupation 0 adds 11 and 12.
		/// The null check keeps LearPlaySkill from being subscribed twice, and RestoreSkill
		/// unsubscribes it.
		/// </summary>
		public void OpenAllSkill(string skills)
		{
			if (!string.IsNullOrEmpty(skills))
			{
				string[] entries = skills.Split(',');
				List<int> skillIds = new List<int>();
				int count = 0;
				if (entries != null)
				{
					count = entries.Length;
					for (int i = 0; i < count; i++)
					{
						string[] parts = entries[i].Split('|');
						if (parts != null && parts.Length > 0 && Global.Data.roleData.Occupation == int.Parse(parts[0]))
						{
							int partCount = parts.Length;
							for (int j = 1; j < partCount; j++)
							{
								skillIds.Add(int.Parse(parts[j]));
							}
							break;
						}
					}
				}
				count = skillIds.Count;
				for (int k = 0; k < count; k++)
				{
					StageCtrlInstance.Instance.AddSkill2OtherStage(skillIds[k]);
				}
				if (count > 0)
				{
					StageCtrlInstance.Instance.OpenSkillSim();
				}
				if (StageCtrlInstance.Instance.onSkillClick == null)
				{
					StageCtrlInstance.Instance.onSkillClick += LearPlaySkill;
				}
			}
		}

		/// <summary>
		/// Casts on model "0" with loop parameter "1", with no end callback, forwarding the click's
		/// success action.
		/// </summary>
		private void LearPlaySkill(int id, Action onSuccess)
		{
			ModelCtrlWrapper.Instance.CastSkill("0", id.ToString(), "1", string.Empty, null, onSuccess);
		}

		public void RestoreSkill()
		{
			StageCtrlInstance.Instance.AddSkill2RealStage();
			StageCtrlInstance.Instance.onSkillClick -= LearPlaySkill;
		}

		public void ClickButton()
		{
		}

		public void OpenDir()
		{
			StageCtrlInstance.Instance.AddJok2OtherStage();
			PlayZone.GlobalPlayZone.ShowOrHideStoryGuide(true);
		}

		public void CloseDir()
		{
			StageCtrlInstance.Instance.AddJok2RealStage();
		}

		/// <summary>
		/// res is "decorationId|id"; the position is multiplied by 100 before use. With time &lt;=
		/// 0 the effect is stored and recreated each time it finishes, until a story step removes
		/// its id. With a positive time it plays once and is not stored, and an id already stored
		/// is not created again.
		/// </summary>
		public void CreateTeXiao(string res, Vector3 pos, float time)
		{
			if (!string.IsNullOrEmpty(res))
			{
				string[] parts = res.Split('|');
				if (parts != null && parts.Length == 2)
				{
					int decorationId = int.Parse(parts[0]);
					int id = int.Parse(parts[1]);
					if (!decorationDic.ContainsKey(id))
					{
						GDecoration decoration = Global.GetDecoration(decorationId, GDecorationTypes.AutoRemove, new Point(0, 0));
						if (decoration != null)
						{
							decoration.Position3D = new Vector3(pos.x * 100f, pos.y * 100f, pos.z * 100f);
							decoration.PlayEnd = delegate
							{
								// Read before RemoveTeXiao below adds the id, so the handler's own
								// removal is undone by the Remove that follows. Only an id removed
								// earlier by a story step stops the loop.
								bool isRemoved = removeTeXiaoIdList.Contains(id);
								RemoveTeXiao(res, time);
								if (!isRemoved)
								{
									removeTeXiaoIdList.Remove(id);
									if (time <= 0f)
									{
										CreateTeXiao(res, pos, time);
									}
								}
							};
						}
						if (time <= 0f && !decorationDic.ContainsKey(id))
						{
							decorationDic.Add(id, decoration);
						}
					}
				}
			}
		}

		/// <summary>
		/// Records the id even when no stored effect exists, which also stops a running looping
		/// effect from being recreated. Stored effects are destroyed and unregistered from
		/// ObjectsManager.
		/// </summary>
		public void RemoveTeXiao(string res, float time)
		{
			if (!string.IsNullOrEmpty(res))
			{
				string[] parts = res.Split('|');
				if (parts != null && parts.Length == 2)
				{
					int decorationId = int.Parse(parts[0]);
					int id = int.Parse(parts[1]);
					// An id removed by a story step stays recorded until CleanData, and the
					// PlayEnd handler checks for it.
					removeTeXiaoIdList.Add(id);
					GDecoration decoration = null;
					if (decorationDic.TryGetValue(id, out decoration))
					{
						decoration.Destroy();
						ObjectsManager.Remove(decoration);
						decorationDic.Remove(id);
					}
				}
			}
		}

		/// <summary>
		/// Starts a shake coroutine that does not advance the story. With range 20, each frame's
		/// offset is at most 0.05 units.
		/// </summary>
		public void CameraShake(string range, float time)
		{
			this.range = float.Parse(range);
			pastTime = time / 1000f;
			deltaPos = Vector3.zero;
			StartCoroutine(UpdateCameraShakeEffect(DateTime.Now));
		}

		private IEnumerator UpdateCameraShakeEffect(DateTime curDateTime)
		{
			while (true)
			{
				TimeSpan ts = DateTime.Now - curDateTime;
				// Compares the whole-seconds component of the elapsed TimeSpan with pastTime.
				if (ts.Seconds > pastTime)
				{
					break;
				}
				Camera.main.transform.localPosition -= deltaPos;
				deltaPos = UnityEngine.Random.insideUnitSphere / range;
				Camera.main.transform.localPosition += deltaPos;
				yield return 0;
			}
			yield return false;
		}

		/// <summary>
		/// Shows the talk panel and text. The leader's occupation (0, 1 or 2) picks the voice, with
		/// the "_1" clip when the text starts with the fixed prefix and "_2" otherwise. A positive
		/// time advances through StartTime, and EndTime hides the panel.
		/// </summary>
		public void TalkText(string dataValue, string text, float time)
		{
			PlayZone.GlobalPlayZone.ShowOrHideStoryTalk(true);
			PlayZone.GlobalPlayZone.StoryTalkText(text, true);
			if (text.StartsWith("只要我"))
			{
				switch (Global.Data.GameScene.GetLeader().Occupation)
				{
				case 0:
					PlayExtraSound("Sounds/kaichang_zs_1", "0");
					break;
				case 1:
					PlayExtraSound("Sounds/kaichang_fs_1", "0");
					break;
				case 2:
					PlayExtraSound("Sounds/kaichang_gs_1", "0");
					break;
				}
			}
			else
			{
				switch (Global.Data.GameScene.GetLeader().Occupation)
				{
				case 0:
					PlayExtraSound("Sounds/kaichang_zs_2", "0");
					break;
				case 1:
					PlayExtraSound("Sounds/kaichang_fs_2", "0");
					break;
				case 2:
					PlayExtraSound("Sounds/kaichang_gs_2", "0");
					break;
				}
			}
			if (time > 0f)
			{
				StartTime(time);
			}
		}

		/// <summary>
		/// Does nothing when a blur is already present, and then no advance is scheduled either.
		/// Otherwise it adds a motion-blur component to the main camera, and CameraBlurEnd removes
		/// it and advances after time milliseconds.
		/// </summary>
		public void CameraBlur(float time)
		{
			if (Camera.main != null && blurEffect == null)
			{
				blurEffect = Camera.main.gameObject.AddComponent<BlurEffect>();
				blurEffect.blurShader = Shader.Find("Hidden/CameraMotionBlur");
				CancelInvoke("CameraBlurEnd");
				InvokeRepeating("CameraBlurEnd", time / 1000f, time / 1000f);
			}
		}

		private void CameraBlurEnd()
		{
			CancelInvoke("CameraBlurEnd");
			StoryController.PlayNextActions();
			if (blurEffect != null)
			{
				UnityEngine.Object.Destroy(blurEffect);
				blurEffect = null;
			}
		}

		/// <summary>
		/// Without a main camera the step is skipped and the story advances. With one, the tilt
		/// runs frame by frame in RefreshLookUp, and this method does not advance.
		/// </summary>
		public void CameraLookUp(float anglesX, float speed)
		{
			if (Camera.main == null)
			{
				StoryController.PlayNextActions();
				return;
			}
			lookUp_anglesX = anglesX;
			lookUp_speed = speed;
			isLookUp = true;
		}

		private void RefreshLookUp()
		{
			if (!(Camera.main == null))
			{
				Vector3 localEulerAngles = Camera.main.transform.localEulerAngles;
				if (lookUp_anglesX > 0f)
				{
					Camera.main.transform.localEulerAngles = new Vector3(localEulerAngles.x + lookUp_speed, localEulerAngles.y, localEulerAngles.z);
					lookUp_anglesX -= 1f;
				}
				else
				{
					isLookUp = false;
				}
			}
		}

		/// <summary>
		/// dataValue is "id|path|x,y_x,y_x,y_x,y" with exactly four integer points, as in
		/// "7|wall|10,20_30,20_30,40_10,40". Every invalid input, and re-showing an existing id,
		/// advances immediately. A successful new creation sets state 1 and does not advance here.
		/// </summary>
		public void CreateGuangMu(string dataValue)
		{
			if (string.IsNullOrEmpty(dataValue))
			{
				StoryController.PlayNextActions();
				return;
			}
			int id = 0;
			string path = string.Empty;
			string zuDangText = string.Empty;
			string[] parts = dataValue.Split('|');
			if (parts != null && parts.Length == 3)
			{
				for (int i = 0; i < 3; i++)
				{
					if (string.IsNullOrEmpty(parts[i]))
					{
						StoryController.PlayNextActions();
						return;
					}
				}
				id = int.Parse(parts[0]);
				path = parts[1];
				zuDangText = parts[2];
				if (curGuangMuDataDic.ContainsKey(id))
				{
					GGuangMuData data = null;
					if (curGuangMuDataDic.TryGetValue(id, out data))
					{
						Global.Data.GameScene.SetGuangMuState(data, 1);
					}
					StoryController.PlayNextActions();
					return;
				}
				if (string.IsNullOrEmpty(path))
				{
					StoryController.PlayNextActions();
					Debug.Log("光幕资源不存在");
					return;
				}
				if (string.IsNullOrEmpty(zuDangText))
				{
					StoryController.PlayNextActions();
					Debug.Log("生成光幕的坐标不存在");
					return;
				}
				parts = zuDangText.Split('_');
				if (parts == null || parts.Length != 4)
				{
					StoryController.PlayNextActions();
					Debug.Log("生成光幕的坐标数量不足");
					return;
				}
				Point[] points = new Point[4];
				for (int j = 0; j < 4; j++)
				{
					string pointText = parts[j];
					string[] coords = pointText.Split(',');
					if (coords == null || coords.Length != 2)
					{
						StoryController.PlayNextActions();
						Debug.Log("生成光幕的坐标没有填写");
						return;
					}
					if (string.IsNullOrEmpty(coords[0]) || string.IsNullOrEmpty(coords[1]))
					{
						StoryController.PlayNextActions();
						Debug.Log("生成光幕的坐标填写格式不正确");
						return;
					}
					points[j] = new Point(int.Parse(coords[0]), int.Parse(coords[1]));
				}
				GGuangMuData guangMuData = new GGuangMuData();
				guangMuData.ID = id;
				guangMuData.Path = path;
				guangMuData.ZuDangs = points;
				curGuangMuDataDic.Add(id, guangMuData);
				Global.Data.GameScene.SetGuangMuState(guangMuData, 1);
			}
			else
			{
				StoryController.PlayNextActions();
			}
		}

		/// <summary>
		/// Sets state 0 for a tracked id and forgets it; unknown ids are ignored.
		/// </summary>
		public void RemoveGuangMu(int id)
		{
			GGuangMuData data = null;
			if (curGuangMuDataDic.TryGetValue(id, out data))
			{
				Global.Data.GameScene.SetGuangMuState(data, 0);
				curGuangMuDataDic.Remove(id);
			}
		}

		/// <summary>
		/// Only sets the static follow flag and position for other code to read, but applies the
		/// angles at once.
		/// </summary>
		public void CameraFollow(Vector3 targetPos, Vector3 angles)
		{
			StoryController.isFollowRoleMoveAtStory = true;
			StoryController.followPos = targetPos;
			Camera.main.transform.localEulerAngles = angles;
		}

		public void StopCameraFollow()
		{
			StoryController.isFollowRoleMoveAtStory = false;
			StoryController.followPos = Vector3.zero;
		}

		/// <summary>
		/// The multi-entry form "occupation,skill,skill|..." takes the first matching entry and
		/// uses model index 0. The single form is "modelIndex,skill,skill". "2,5,6" calls
		/// InitSkillQueue(2, "5,6"); "0,5,6|1,7" with occupation 1 calls InitSkillQueue(0, "7"). No
		/// skills means no call.
		/// </summary>
		public void SkillQueue(string dataValue)
		{
			if (string.IsNullOrEmpty(dataValue))
			{
				return;
			}
			int occupation = Global.Data.roleData.Occupation;
			int modelIndex = -1;
			string skillIds = string.Empty;
			string[] entries = dataValue.Split('|');
			if (entries != null)
			{
				int count = entries.Length;
				if (count > 1)
				{
					for (int i = 0; i < count; i++)
					{
						if (string.IsNullOrEmpty(entries[i]))
						{
							continue;
						}
						string[] parts = entries[i].Split(',');
						if (parts != null)
						{
							if (occupation != int.Parse(parts[0]))
							{
								continue;
							}
							int partCount = parts.Length;
							modelIndex = 0;
							for (int j = 1; j < partCount; j++)
							{
								skillIds += parts[j];
								if (j < partCount - 1)
								{
									skillIds += ",";
								}
							}
							break;
						}
					}
				}
				else
				{
					entries = dataValue.Split(',');
					count = entries.Length;
					for (int k = 0; k < count; k++)
					{
						if (k == 0)
						{
							if (string.IsNullOrEmpty(entries[k]))
							{
								return;
							}
							modelIndex = int.Parse(entries[k]);
							continue;
						}
						skillIds += entries[k];
						if (k < count - 1)
						{
							skillIds += ",";
						}
					}
				}
			}
			if (modelIndex >= 0 && !string.IsNullOrEmpty(skillIds))
			{
				ModelCtrlWrapper.Instance.InitSkillQueue(modelIndex, skillIds);
			}
		}

		/// <summary>
		/// dataValue is "index|damage"; anything without exactly two parts is ignored.
		/// </summary>
		public void SetCurDamage(string dataValue)
		{
			if (!string.IsNullOrEmpty(dataValue))
			{
				string[] parts = dataValue.Split('|');
				if (parts != null && parts.Length == 2)
				{
					int index = int.Parse(parts[0]);
					int damage = int.Parse(parts[1]);
					ModelCtrlWrapper.Instance.SetCurDamage(index, damage);
				}
			}
		}

		public void StopAllEnemyInBridge()
		{
			ModelCtrlWrapper.Instance.StopAllEnemyInBridge();
		}

		/// <summary>
		/// After time milliseconds, StopNoNextActionEnd resumes through GoOnPlayStoryAction instead
		/// of PlayNextActions.
		/// </summary>
		public void StopNoNextAction(float time)
		{
			CancelInvoke("StopNoNextActionEnd");
			InvokeRepeating("StopNoNextActionEnd", time / 1000f, time / 1000f);
		}

		private void StopNoNextActionEnd()
		{
			CancelInvoke("StopNoNextActionEnd");
			StoryController.GoOnPlayStoryAction();
		}

		/// <summary>
		/// Stops the heartbeat before sending, and sends 1 when isInit is true and 0 otherwise with
		/// the current story id.
		/// </summary>
		public void SendCmd(bool isInit)
		{
			StopHeartBeat();
			GameInstance.Game.SpriteSaveStoryCmd(StoryController.cur_story_id, (!isInit) ? 0 : 1);
		}

		/// <summary>
		/// Here time is already in seconds and is not divided by 1000.
		/// </summary>
		public void DeleteBossAnimationTimer(float time)
		{
			CancelInvoke("DeleteBossAnimationEnd");
			InvokeRepeating("DeleteBossAnimationEnd", time, time);
		}

		private void DeleteBossAnimationEnd()
		{
			CancelInvoke("DeleteBossAnimationEnd");
			// Restores the UI layer, fades the camera overlay to 0 over 0.5 s, and sets
			// isChangeCameraLayer again so Update keeps the layer in place.
			SetCameraState("MUUI");
			iTween.CameraFadeAdd();
			iTween.CameraFadeTo(0f, 0.5f);
			isChangeCameraLayer = true;
			PlayZone.GlobalPlayZone.ClosSkipWindow();
		}

		/// <summary>
		/// Drops time scale to 0.1 and raises it by 0.1 on each tick. Invoke delays run on scaled
		/// time, so the early ticks take longer in real time, and about nine ticks bring the scale
		/// back to 1.
		/// </summary>
		public void FuBenPassTeXiao(FuBenTongGuanData data)
		{
			if (PlayZone.GlobalPlayZone.GameFubenBoxMini != null)
			{
				PlayZone.GlobalPlayZone.GameFubenBoxMini.PlayPassTeXiao();
			}
			fuBenTongGuanData = data;
			Time.timeScale = 0.1f;
			CancelInvoke("FuBenPassTeXiaoEnd");
			InvokeRepeating("FuBenPassTeXiaoEnd", 0.1f, 0.1f);
		}

		private void FuBenPassTeXiaoEnd()
		{
			// The pass command is sent only once the scale reaches 1, and the scale is then pinned
			// to exactly 1.
			if (Time.timeScale >= 1f)
			{
				CancelInvoke("FuBenPassTeXiaoEnd");
				if (fuBenTongGuanData != null)
				{
					PlayZone.GlobalPlayZone.FuBenPassCmd(fuBenTongGuanData);
				}
				Time.timeScale = 1f;
			}
			else
			{
				Time.timeScale += 0.1f;
			}
		}

		/// <summary>
		/// Matches the clip's name, which for a clip loaded from Resources is the asset name
		/// without its folder path. It stops only the first source found playing that clip.
		/// </summary>
		public void StopExtraSound(string soundName)
		{
			if (extraAudioSource == null)
			{
				return;
			}
			int count = extraAudioSource.Count;
			for (int i = 0; i < count; i++)
			{
				AudioSource audioSource = extraAudioSource[i];
				if (!(audioSource.clip != null) || !audioSource.clip.name.Equals(soundName))
				{
					continue;
				}
				audioSource.Stop();
				break;
			}
		}

		/// <summary>
		/// Keeps at most two sources. When the single source is still playing, a new one is
		/// inserted at index 0 so the old sound continues. Once two exist, index 0 is reused even
		/// if it is playing. A clip that fails to load leaves any playing sound untouched.
		/// </summary>
		public void PlayExtraSound(string soundName, string delay = "0")
		{
			if (extraAudioSource != null)
			{
				if (extraAudioSource.Count > 0)
				{
					if (extraAudioSource[0].isPlaying && extraAudioSource.Count == 1)
					{
						AudioSource audioSource = MainGame._current.MainCamera.gameObject.AddComponent<AudioSource>();
						extraAudioSource.Insert(0, audioSource);
						audioSource.rolloffMode = AudioRolloffMode.Linear;
						audioSource.minDistance = 100f;
						audioSource.maxDistance = 100f;
						audioSource.volume = 1f;
						audioSource.spread = 180f;
					}
				}
				else
				{
					AudioSource audioSource2 = MainGame._current.MainCamera.gameObject.AddComponent<AudioSource>();
					extraAudioSource.Add(audioSource2);
					audioSource2.rolloffMode = AudioRolloffMode.Linear;
					audioSource2.minDistance = 100f;
					audioSource2.maxDistance = 100f;
					audioSource2.volume = 1f;
					audioSource2.spread = 180f;
				}
				AudioClip audioClip = Resources.Load<AudioClip>(soundName);
				if (!(audioClip == null))
				{
					extraAudioSource[0].clip = audioClip;
					if (delay == "0")
					{
						extraAudioSource[0].Play();
					}
					else
					{
						extraAudioSource[0].Play(ulong.Parse(delay));
					}
				}
			}
		}

		/// <summary>
		/// Fades the given source down to vv, checking every 0.2 s.
		/// </summary>
		public void StartAudioSourceTime(AudioSource audio, float vv)
		{
			if (!(null == audio))
			{
				audioSource = audio;
				volume = vv;
				InvokeRepeating("UpdateVolume", 0.2f, 0.2f);
			}
		}

		private void UpdateVolume()
		{
			if (!(audioSource != null))
			{
				return;
			}
			float currentVolume = audioSource.volume;
			// Truncates the volume to hundredths and then lowers it by 0.13 per tick. From 1.0
			// toward 0.5 it steps through about 0.87, 0.74, 0.61 and 0.48, then stops on the next
			// tick.
			int percent = (int)(currentVolume * 100f);
			currentVolume = (float)percent / 100f;
			if (currentVolume <= volume)
			{
				CancelInvoke("UpdateVolume");
			}
			else
			{
				audioSource.volume = currentVolume - 0.13f;
			}
		}
	}
}
