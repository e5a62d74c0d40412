using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Sprite;
using UnityEngine;

/// <summary>
/// Puts a copy of the leader (same name and occupation) into the drama as sprite
/// TriggerExecution.LEADER_CLONE.
/// </summary>
public class CloneLeaderEvent : CommandBase
{
    readonly Vector3 pos, rot;

    public CloneLeaderEvent(int commandId, Vector3 pos, Vector3 rot) : base(commandId)
    {
        this.pos = pos;
        this.rot = rot;
    }

    public override void Enter()
    {
        base.Enter();
        GSprite leader = Global.Data.GameScene.GetLeader();
        CommandManager.Instance.AddSprite(TriggerExecution.LEADER_CLONE, leader.ShowName, leader.Occupation, pos, rot);
        Exit();
    }
}
