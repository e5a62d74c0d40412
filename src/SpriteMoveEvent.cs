/*
 * Command that moves a sprite toward a target local position at a fixed speed while turning it.
 * Enter computes a flat heading and a travel time of distance divided by speed. Each Execute tick
 * moves the sprite by heading * speed * deltaTime through Move3D and slerps its rotation. The step
 * exits once the scaled-time timer reaches the travel time.
 */
using System;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Sprite;

public class SpriteMoveEvent : CommandBase
{
	private int m_nSpriteMoveId = -1;
	private Vector3 m_vSpriteMovePos;
	private GSprite m_CurSprite = null;
	private Vector3 m_vSpriteMoveRotation;
	private Vector3 m_vForward;
	private float m_fSpriteMoveSpeed = 0;
	private float m_fDuration;
	
	public SpriteMoveEvent(int commandId, 
								int spriteMoveId,
								Vector3 spriteMovePos,
								Vector3 spriteMoveRotation,
								float spriteMoveSpeed) : 	base(commandId)
	{
		m_nSpriteMoveId = spriteMoveId;
		m_vSpriteMovePos = spriteMovePos;
		m_vSpriteMoveRotation = spriteMoveRotation;
		m_fSpriteMoveSpeed = spriteMoveSpeed;
		
		// Resolved at creation time when possible, and looked up again when the step is triggered.
		m_CurSprite = CommandManager.Instance.GetSpriteByID(m_nSpriteMoveId);
		if(m_CurSprite == null)
		{
			GCDDebug.Log("SpriteMoveEvent: Could not find sprite by id " + m_nSpriteMoveId);
		}
	}
	
	public override void Enter()
	{
		base.Enter();
		
		if(m_CurSprite == null)
		{
			m_CurSprite = CommandManager.Instance.GetSpriteByID(m_nSpriteMoveId);
		}
		
		// The heading ignores height but the duration uses full 3D distance. For example, from
		// (0,0,0) to (3,5,4) the heading is (0.6,0,0.8) while the distance is about 7.07.
		m_vForward = m_vSpriteMovePos - m_CurSprite.Trans.localPosition;
		m_vForward.y = 0;
		m_vForward.Normalize();
		
		// Duration is in seconds of scaled time; a distance of 10 at speed 2 gives 5 seconds.
		m_fDuration = Vector3.Distance(m_CurSprite.Trans.localPosition, m_vSpriteMovePos) / m_fSpriteMoveSpeed;
	}
	
	public override void Execute()
	{
		base.Execute();

		if (m_eEventState != EventsState.Execute)
		{
			return;
		}
        
        m_CurSprite.Move3D(m_vForward * m_fSpriteMoveSpeed * Time.deltaTime, m_vSpriteMovePos);
		
		// A zero rotation vector means no fixed facing, so the sprite turns toward its heading
		// instead. The slerp factor is speed * 5 * deltaTime.
		if(m_vSpriteMoveRotation != Vector3.zero)
		{
			m_CurSprite.Trans.localRotation = Quaternion.Slerp(m_CurSprite.Trans.localRotation, 
			                                                  Quaternion.Euler(m_vSpriteMoveRotation), 
			                                                  m_fSpriteMoveSpeed * 5.0f * Time.deltaTime);
		}
		else
		{
			Quaternion targetRot = Quaternion.LookRotation(m_vForward);
			m_CurSprite.Trans.localRotation = Quaternion.Slerp(m_CurSprite.Trans.localRotation, 
		                                                  targetRot, 
		                                                  m_fSpriteMoveSpeed * 5.0f * Time.deltaTime);
		}
		
		m_fTimer += Time.deltaTime;
		if(m_fTimer >= m_fDuration)
		{
			Exit();
		}
	}
	
	public override void Exit()
	{
		base.Exit();
	}
}
