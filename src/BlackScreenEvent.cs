using UnityEngine;
using static BasePlayZone;

/// <summary>
/// Covers (FadeIn) or uncovers (FadeOut) the screen with the story black, and ends after the fade.
/// </summary>
public class BlackScreenEvent : CommandBase
{
    readonly BlackScreen.ScreenStatus status;
    readonly float duration;

    public BlackScreenEvent(int commandId, BlackScreen.ScreenStatus status, float duration) : base(commandId)
    {
        this.status = status;
        this.duration = duration;
    }

    public override void Enter()
    {
        base.Enter();
        GlobalPlayZone.ShowOrHideStoryBlack(status == BlackScreen.ScreenStatus.FadeIn, duration);
    }

    public override void Execute()
    {
        base.Execute();
        m_fTimer += Time.deltaTime;
        if (m_fTimer >= duration)
        {
            Exit();
        }
    }
}
