/*
 * Command that plays a named animation clip on a sprite for a fixed time. The sprite and its
 * Animation component are resolved once, in the constructor. Enter loads the clip from Resources
 * by the sprite's occupation if the component lacks it. Execute then cross-fades to the clip every
 * tick until AniDuration seconds of scaled time have passed.
 */
using UnityEngine;
using AldaRix.GameEngine.Sprite;
using AldaRix.GameEngine.Logic;

public class SpriteAnimationEvent : CommandBase
{
	private int m_nSpriteAniId = -1;
	private string m_strSpriteAni;
	private float m_fAniDuration;
	
	private GSprite m_CurSprite = null;
	private Animation m_Animation = null;

	public SpriteAnimationEvent(int commandId, int spriteAniId, string spriteAni, float AniDuration) : base(commandId)
	{
		m_nSpriteAniId = spriteAniId;
		m_strSpriteAni = spriteAni;
		m_fAniDuration = AniDuration;
		
		m_CurSprite = CommandManager.Instance.GetSpriteByID(m_nSpriteAniId);
		if(m_CurSprite == null)
		{
			GCDDebug.Log("SpriteAnimationEvent: Could not find sprite by id " + m_nSpriteAniId);
		}
		else
		{
			m_Animation = m_CurSprite.The3DGameObject.GetComponent<Animation>();
		
			if(null == m_Animation)
			{
				GCDDebug.Log("SpriteAnimationEvent: Could not find Animation by id " +  m_nSpriteAniId);
			}
		}
	}
	
	public override void Enter()
	{
		base.Enter();
	
		if(null == m_Animation || string.IsNullOrEmpty(m_strSpriteAni))
		{
			return;
		}
		
		if(null == m_Animation[m_strSpriteAni])
		{
			int nOccupation = Global.CalcOriginalOccupationID(m_CurSprite.Occupation);
			// The path is Prefabs/Skeleton/Anim/<occupation id>/<clip name>. A missing asset
			// leaves the clip unregistered, and Enter returns.
			AnimationClip clip = (AnimationClip)Resources.Load("Prefabs/Skeleton/Anim/" + nOccupation + "/" + m_strSpriteAni);
			if(null == clip)
			{
				return;
			}

			m_Animation.AddClip(clip, m_strSpriteAni);
			m_Animation.clip = m_Animation.GetClip(m_strSpriteAni);
		}
	}
	
	public override void Execute()
	{
		base.Execute();
				        
        if (m_eEventState != EventsState.Execute)
        {
            return;
        }
        
		// With no Animation component or no clip name, Execute returns before the timer advances,
		// so Exit is not reached from here.
		if(null == m_Animation || string.IsNullOrEmpty(m_strSpriteAni))
		{
			return;
		}
		if(null != m_Animation[m_strSpriteAni])
		{
			m_Animation.CrossFade(m_strSpriteAni);
		}
		
		m_fTimer += Time.deltaTime;
		// If the clip was never added, CrossFade is skipped but the timer still counts down to
		// Exit.
		if(m_fTimer >= m_fAniDuration)
		{
			Exit();
		}
	}
	
	public override void Exit()
	{
		base.Exit();
	}
}
