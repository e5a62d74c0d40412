using UnityEngine;

/// <summary>
/// Sets the drama camera to a local pose.
/// </summary>
public class CameraKeepEvent : CommandBase
{
    readonly Transform cam;
    readonly Vector3 pos, rot;

    public CameraKeepEvent(int commandId, Transform cam, Vector3 pos, Vector3 rot) : base(commandId)
    {
        this.cam = cam;
        this.pos = pos;
        this.rot = rot;
    }

    public override void Enter()
    {
        base.Enter();
        cam.localPosition = pos;
        cam.localEulerAngles = rot;
        Exit();
    }
}
