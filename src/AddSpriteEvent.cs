using UnityEngine;

/// <summary>
/// Puts a drama sprite (an actor by its id) into the scene at a local pose.
/// </summary>
public class AddSpriteEvent : CommandBase
{
    readonly int spriteId;
    readonly Vector3 pos, rot;

    public AddSpriteEvent(int commandId, int spriteId, Vector3 pos, Vector3 rot) : base(commandId)
    {
        this.spriteId = spriteId;
        this.pos = pos;
        this.rot = rot;
    }

    public override void Enter()
    {
        base.Enter();
        CommandManager.Instance.AddSprite(spriteId, spriteId.ToString(), 0, pos, rot);
        Exit();
    }
}
