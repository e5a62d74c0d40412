/*
 * Command that asks the command manager to remove one sprite by id on its first executing tick. It
 * logs when the id is not found and exits immediately either way.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.Tools.AssetLoader;

public class RemoveSpriteEvent : CommandBase 
{
	private int m_nRemoveSpriteId = -1;
	public RemoveSpriteEvent(int commandId, int removeSpriteId) : base(commandId)
	{
		m_nRemoveSpriteId = removeSpriteId;
	}
	
	public override void Enter()
	{
		base.Enter();
	}
	
	public override void Execute()
	{
		base.Execute();

		if (m_eEventState != EventsState.Execute)
		{
			return;
		}
		
		if(!CommandManager.Instance.RemoveSpriteByID(m_nRemoveSpriteId))
		{
			GCDDebug.Log("RemoveSpriteEvent: Could not find sprite by id " + m_nRemoveSpriteId);
		}
		
		Exit();
	}
	
	public override void Exit()
	{
		base.Exit();
	}
}
