/// <summary>
/// One step of a drama: entered once, executed each frame, dropped by CommandManager after Exit.
/// </summary>
public abstract class CommandBase
{
    public readonly int CommandId;
    protected EventsState m_eEventState = EventsState.None;
    protected float m_fTimer;

    public CommandBase(int commandId)
    {
        CommandId = commandId;
    }

    public EventsState State
    {
        get { return m_eEventState; }
    }

    public virtual void Enter()
    {
        m_eEventState = EventsState.Execute;
        m_fTimer = 0;
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// May come from a load callback; the manager drops the event on its next tick.
    /// </summary>
    public virtual void Exit()
    {
        m_eEventState = EventsState.Exit;
    }
}
