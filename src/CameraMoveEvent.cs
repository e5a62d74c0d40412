/*
 * Each frame, CommandManager's call to Execute advances the timer that Enter reset, and the
 * camera's local pose is blended by the elapsed fraction until it reaches the end pose and exits.
 */
using UnityEngine;

/// <summary>
/// Moves the drama camera from one local pose to another over a span of seconds.
/// </summary>
public class CameraMoveEvent : CommandBase
{
    readonly Transform cam;
    readonly float duration;
    readonly Vector3 posFrom, posTo;
    readonly Quaternion rotFrom, rotTo;

    public CameraMoveEvent(int commandId, Transform cam, float duration, Vector3 posFrom, Vector3 posTo, Vector3 rotFrom, Vector3 rotTo) : base(commandId)
    {
        this.cam = cam;
        this.duration = duration;
        this.posFrom = posFrom;
        this.posTo = posTo;
        // The Euler angles become quaternions once, so Slerp blends along the shortest arc.
        this.rotFrom = Quaternion.Euler(rotFrom);
        this.rotTo = Quaternion.Euler(rotTo);
    }

    public override void Execute()
    {
        base.Execute();
        m_fTimer += Time.deltaTime;
        // A duration of zero or less jumps to the end pose and exits on the first tick; with 2
        // seconds, 0.5 seconds in gives t = 0.25.
        float t = duration > 0 ? Mathf.Clamp01(m_fTimer / duration) : 1;
        cam.localPosition = Vector3.Lerp(posFrom, posTo, t);
        cam.localRotation = Quaternion.Slerp(rotFrom, rotTo, t);
        if (t >= 1)
        {
            Exit();
        }
    }
}
