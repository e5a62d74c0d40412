/*
 * Command that spawns a decoration effect from the asset bundle Decoration/<name>.unity3d on the
 * Drama layer. The effect takes a sprite's local position and rotation, or the origin when the
 * sprite id is unknown. The step ends when the loader reports completion; Execute adds nothing
 * beyond the base state check.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Sprite;
using AldaRix.Tools.AssetLoader;

public class SpriteEffectEvent : CommandBase
{
	private int m_nSpriteEffectId = -1;
	private string m_vSpritePlayEffect = null;
	
	private GameObject m_objEffect = null;
	
	public SpriteEffectEvent(int commandId, int spriteEffectId, string spritePlayEffect) : base(commandId)
	{
		m_nSpriteEffectId = spriteEffectId;
		m_vSpritePlayEffect = spritePlayEffect;		
	}
	
	public override void Enter()
	{
		base.Enter();
		
		string strPath = Global.WebPath(string.Format("Decoration/{0}.unity3d", m_vSpritePlayEffect));
		m_objEffect = U3DUtils.GetEmptyLoader(m_vSpritePlayEffect, strPath, false, null, null, -1, LoadComplete, 
											  LayerMask.NameToLayer("Drama"), 1, true, false);
		
		// modify auto destroy behaviror
		m_objEffect.GetComponent<AssetbundleLoader>().AutoDestroySelf = true;
		
		GSprite CurSprite = CommandManager.Instance.GetSpriteByID(m_nSpriteEffectId);
		if(CurSprite != null)
		{
			// Local values are copied, so the effect lines up with the sprite only when both share
			// the same parent space.
			m_objEffect.transform.localPosition = CurSprite.Trans.localPosition;
			m_objEffect.transform.localRotation = CurSprite.Trans.localRotation;
		}
		else
		{
			m_objEffect.transform.localPosition = Vector3.zero;
			m_objEffect.transform.localRotation = Quaternion.identity;
		}
	}
	
	public override void Execute()
	{
		base.Execute();
		
		if (m_eEventState != EventsState.Execute)
		{
			return;
		}
	}
	
	/// <summary>
	/// Passed to the loader as its completion callback; the arguments are ignored, and completion
	/// alone ends the step.
	/// </summary>
	public void LoadComplete(AssetbundleLoader loader, GameObject go)
	{
		Exit();
	}
	
	public override void Exit()
	{
		base.Exit();
	}
}
