/*
 * MonoBehaviour that runs one drama scene. On Awake it clears the command manager, hides the game
 * UI and switches to the drama camera. Each frame it turns ready TriggerExecution entries into
 * commands, ticks the command manager and advances its clock. Once no entries or active events
 * remain, it restores the cameras and UI, reports completion to DramaManager, raises Complete and
 * destroys its game object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static BasePlayZone;
using AldaRix.GameEngine.Logic;

public class TriggerCellEx : MonoBehaviour 
{
	public List<TriggerExecution> triggerExecution = new List<TriggerExecution>();
	private float timer = 0;
	public EventHandler Complete;
	
	void Awake()
	{
		CommandManager.Instance.Clear();
		
		ShowOrHideUIRoot(false);
		ShowOrHideDramaCamera(true);
	}
	
	void Update()
	{
		updateExecution();
		CommandManager.Instance.Update();
		
		timer += Time.deltaTime;
		
		if(IsComplete())
		{
			Destroy();
		}
	}
	
	public TriggerExecution GetTriggerExByID(int id)
	{
		for (int i = 0; i < triggerExecution.Count; i++) 
		{
			if(triggerExecution[i].id == id)
			{
				return triggerExecution[i];
			}
		}
		
		return null;
	}
	
	// 执行我们指定的动作
	private void updateExecution()
	{
		for (int i = 0; i < triggerExecution.Count; i++) 
		{
			TriggerExecution te = triggerExecution[i];
			switch (te.triggerReason)
			{
				case TriggerReason.TimeTrigger:
				{
					if(timer >= te.triggerdelayTime)
					{
						te.CreateCommand();
						
						// Removing inside this forward loop shifts the next entry into index i, so
						// that entry is checked on the following frame.
						triggerExecution.Remove(te);
					}
					break;
				}
				case TriggerReason.IdTrigger:
				{
					// An IdTrigger entry waits until the step with triggerId is neither a running
					// event nor still pending in this list.
					if(CommandManager.Instance.GetEventById(te.triggerId) == null && GetTriggerExByID(te.triggerId) == null)
					{
						te.CreateCommand();
						
						triggerExecution.Remove(te);
					}
					break;
				}
				default:
				{
					break;
				}
			}
		}
	}
	
	public void Destroy()
	{
		ShowOrHideDramaCamera(false);
		ShowOrHideUIRoot(true);
		
		DramaManager.Instance.DramaComplete();
		
		// add complete event
		if(Complete != null)
		{
			Complete(this, null);
		}
		
		Destroy(gameObject);
	}
	
	public void ShowOrHideDramaCamera(bool show)
	{
		Global.DramaCamera.gameObject.SetActive(show);
		// The main camera is disabled exactly while the drama camera is active.
		Global.MainCamera.enabled = !show;
	}
	
	public bool IsComplete()
	{
		if(triggerExecution.Count > 0 ||
		   CommandManager.Instance.EventsList.Count > 0)
		{
			return false;
		}
		
		return true;
	}
	
	// show or hide ui root
	public static void ShowOrHideUIRoot(bool isShow)
	{
		GlobalPlayZone.UIRoot.Visibility = isShow;
		NGUITools.SetActive(Global.Joystick.gameObject, isShow);
		NGUITools.SetActive(HUDTextRoot.go, isShow);
	}
}
