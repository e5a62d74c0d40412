/*
 * Runs one dialogue step of a drama. Enter starts the task plot for the stored dialogue id. Once
 * the inherited state reaches Execute, each tick checks the play zone's guide and exits when it
 * reports completion.
 */
using UnityEngine;
using AldaRix.GameFramework.Logic;
using SysUtils = AldaRix.GameEngine.Logic.U3DUtils;
using Global = AldaRix.GameEngine.Logic.Global;
using AldaRix.GameFramework;
using AldaRix.Tools.AssetLoader;
using static BasePlayZone;

public class DialogEvent : CommandBase
{
	private int m_nDialogueId = -1;
	
	public DialogEvent(int commandId, int dialogueId) : base(commandId)
	{
		m_nDialogueId = dialogueId;
	}
	
	public override void Enter()
	{
		base.Enter();
		
		GlobalPlayZone.TriggerTaskPlotByID(m_nDialogueId);
	}
	
	public override void Execute()
	{
		base.Execute();
		
		if (m_eEventState != EventsState.Execute)
		{
			return;
		}
		
		if (GlobalPlayZone.GameGuide.IsComplete())
		{
			Exit();
		}
	}
	
	public override void Exit()
	{
		base.Exit();
		// On exit, hides the UI root, joystick and HUD text again through TriggerCellEx.
		TriggerCellEx.ShowOrHideUIRoot(false);
	}
}
