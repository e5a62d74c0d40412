/// <summary>
/// Where a drama event is: not entered yet, running, or finished.
/// </summary>
public enum EventsState
{
    None,
    Execute,
    Exit,
}
