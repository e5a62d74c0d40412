/// <summary>
/// What a drama step does (TriggerExecution.type).
/// </summary>
public enum ExecutionType
{
    AddLeader,
    CameraViewKeep,
    AddSprite,
    CameraBlack,
    CameraViewMove,
    Dialog,
    RemoveLeader,
    RemoveSprite,
    SpriteAnimation,
    LeaderAnimation,
    SpriteEffect,
    SpriteMove,
    LeaderMove,
    TimeScale,
}
