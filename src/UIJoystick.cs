using UnityEngine;

/// <summary>
/// The on-screen joystick: position is the stick's offset from its centre, each axis -1..1, zero when released.
/// </summary>
public class UIJoystick : MonoBehaviour
{
    public Vector2 position;

    /// <summary>
    /// A hidden stick lets go of the finger.
    /// </summary>
    void OnDisable()
    {
        position = Vector2.zero;
    }
}
