/*
 * Serializable description of one drama step, edited as plain fields. The type selects the
 * command, and triggerReason, with triggerdelayTime or triggerId, decides when TriggerCellEx
 * releases it. The remaining fields are per-type parameters; positions and rotations are strings
 * parsed by StringUtil.StringToVec3. CreateCommand maps the type to a CommandBase subclass
 * carrying this step's id and registers it with the command manager. The Leader variants reuse the
 * sprite commands with the fixed LEADER_CLONE sprite id.
 */
using UnityEngine;

using System;
using AldaRix.GameEngine.Logic;
using Server.Tools;

[Serializable]
public class TriggerExecution 
{
	/// <summary>
	/// RemoveLeader, LeaderAnimation and LeaderMove address the leader through this sprite id.
	/// </summary>
	public const int LEADER_CLONE = 999990;
	
	/// <summary>
	/// Also becomes the command id, which IdTrigger entries in other steps wait on through
	/// triggerId.
	/// </summary>
	public int id;
	public ExecutionType type;
	
	public TriggerReason triggerReason;
	public float triggerdelayTime;
	public int triggerId;
	
	public float cameraViewDuration;
	public string cameraViewPosFrom;
	public string cameraViewPosTo;
	public string cameraViewRotationFrom;
	public string cameraViewRotationTo;
	
	public string cameraViewPos;
	public string cameraViewRotation;
	
	public float ScreenDuration;
	public BlackScreen.ScreenStatus screenStatus;
	
	public int AddSpriteId;
	public string SpritePos;
	public string SpriteRotation;
	
	public string LeaderPos;
	public string LeaderRotation;
	
	public int RemoveSpriteId;
	
	// sprite move
	public int SpriteMoveId;
	public string SpriteMovePos;
	public float SpriteMoveSpeed;
	public string SpriteMoveRotation;
	
	// leader move
	public string LeaderMovePos;
	public float LeaderMoveSpeed;
	public string LeaderMoveRotation;

	// sprite animation
	public int SpriteAniId;
	public string SpriteAni;
	public float AniDuration;
	// leader animation
	public string LeaderAni;
	public float LeaderAniDuration;
	
	// sprite effect
	public int SpriteEffectId;
	public string SpritePlayEffect;
	
	// time scale
	public float timeScale;
	public float timeScaleDuration;

	// dialog
	public int DialogueId;
	
	private TriggerCellEx mCurrentTriggerCellEx;
	public TriggerExecution()
	{
	}
	
	public void execution(TriggerCellEx parent)
	{
		mCurrentTriggerCellEx = parent;
	}
	
	private void execTimeScale()
	{
		Time.timeScale = timeScale;
	}

	/// <summary>
	/// Shallow copy through MemberwiseClone, so the clone shares the source's string fields and its
	/// TriggerCellEx reference.
	/// </summary>
	public TriggerExecution Clone()
	{
		return MemberwiseClone() as TriggerExecution;
	}
	
	public void CreateCommand()
	{
		CommandBase commandBase = null;
		// Each case passes id as the command id, so GetEventById finds this step for as long as it
		// runs.
		switch (type)
		{
			case ExecutionType.AddLeader:
			{		
				commandBase = new CloneLeaderEvent(id, 
						 		StringUtil.StringToVec3(LeaderPos), 
						 		StringUtil.StringToVec3(LeaderRotation));
				break;
			}
			case ExecutionType.CameraViewKeep:
			{
				// Camera steps always drive the drama camera's transform, which TriggerCellEx
				// activates for the drama.
				commandBase = new CameraKeepEvent(id,
				                                  Global.DramaCamera.transform,
				                                  StringUtil.StringToVec3(cameraViewPos),
				                                  StringUtil.StringToVec3(cameraViewRotation));
				break;
			}
			case ExecutionType.AddSprite:
			{		
				commandBase = new AddSpriteEvent(id, 
						 		AddSpriteId, 
						 		StringUtil.StringToVec3(SpritePos), 
						 		StringUtil.StringToVec3(SpriteRotation));
				break;
			}
			case ExecutionType.CameraBlack:
			{		
				commandBase = new BlackScreenEvent(id, 
						 		screenStatus,
						 		ScreenDuration);
				break;
			}
			case ExecutionType.CameraViewMove:
			{		
				commandBase = new CameraMoveEvent(id, 
						 		Global.DramaCamera.transform, 
						 		cameraViewDuration, 
						 		StringUtil.StringToVec3(cameraViewPosFrom), 
						 		StringUtil.StringToVec3(cameraViewPosTo), 
						 		StringUtil.StringToVec3(cameraViewRotationFrom), 
						 		StringUtil.StringToVec3(cameraViewRotationTo));
				break;
			}
			case ExecutionType.Dialog:
			{		
				commandBase = new DialogEvent(id, DialogueId);
				break;
			}
			case ExecutionType.RemoveLeader:
			{
				commandBase = new RemoveSpriteEvent(id, LEADER_CLONE);
				break;		
			}
			case ExecutionType.RemoveSprite:
			{
				commandBase = new RemoveSpriteEvent(id, RemoveSpriteId);
				break;			
			}
			case ExecutionType.SpriteAnimation:
			{
				commandBase = new SpriteAnimationEvent(id, SpriteAniId, SpriteAni, AniDuration);
				break;
			}
			case ExecutionType.LeaderAnimation:
			{
				commandBase = new SpriteAnimationEvent(id, LEADER_CLONE, LeaderAni, LeaderAniDuration);
				break;
			}
			case ExecutionType.SpriteEffect:
			{
				commandBase = new SpriteEffectEvent(id, SpriteEffectId, SpritePlayEffect);
				break;
			}
			case ExecutionType.SpriteMove:
			{
				commandBase = new SpriteMoveEvent(id, SpriteMoveId, StringUtil.StringToVec3(SpriteMovePos), StringUtil.StringToVec3(SpriteMoveRotation), SpriteMoveSpeed);
				break;
			}
			case ExecutionType.LeaderMove:
			{
				// A rotation of (0,0,0) makes SpriteMoveEvent face the direction of travel instead
				// of a fixed angle.
				commandBase = new SpriteMoveEvent(id, LEADER_CLONE, StringUtil.StringToVec3(LeaderMovePos), StringUtil.StringToVec3(LeaderMoveRotation), LeaderMoveSpeed);
				break;
			}
			case ExecutionType.TimeScale:
			{
				commandBase = new ScaleTimeEvent(id, timeScale, timeScaleDuration);
				break;
			}
			default:
			{
				break;
			}
		}
		
		// An unmapped type leaves commandBase null, and it is still passed to AddEvent.
		CommandManager.Instance.AddEvent(commandBase);
	}
}
