using UnityEngine;

/// <summary>
/// The HUD's control bar: IsPress tells whether it is held down now.
/// </summary>
public class UICtrlBar : MonoBehaviour
{
    private static bool pressed;

    void OnPress(bool isDown)
    {
        pressed = isDown;
    }

    public static bool IsPress()
    {
        return pressed;
    }
}
