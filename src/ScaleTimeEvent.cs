using UnityEngine;

/// <summary>
/// Sets the global Time.timeScale for a span of real time. When it finishes it resets the scale to
/// 1, not to the earlier value.
/// </summary>
public class ScaleTimeEvent : CommandBase 
{
	private float m_fTimeScale = -1;
	private float m_fDuration = -1;
	
	public ScaleTimeEvent(int commandId, float timeScale, float duration) : base(commandId)
	{
		m_fTimeScale = timeScale;
		m_fDuration = duration;
	}
	
	public override void Enter()
	{
		base.Enter();
		
		Time.timeScale = m_fTimeScale;
	}
	
	public override void Execute()
	{
		base.Execute();
		
		if (m_eEventState != EventsState.Execute)
		{
			return;
		}
		
		// Time.unscaledDeltaTime is real time, so the timer counts real seconds at any scale. With
		// scale 0.5 and duration 2, the event ends after 2 real seconds.
		m_fTimer += Time.unscaledDeltaTime;
		
		float t = m_fTimer;
		if(t > m_fDuration)
		{
			Time.timeScale = 1;
			Exit();
		}	
	}
	
	public override void Exit()
	{
		base.Exit();
	}
}
