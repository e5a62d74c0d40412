/// <summary>
/// When a drama step starts: after its delay, or after the step it names has ended.
/// </summary>
public enum TriggerReason
{
    TimeTrigger,
    IdTrigger,
}
