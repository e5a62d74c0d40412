using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The HUD's top icons: the prayer and welfare icons, the icons' body that folds, and the safe
/// zone mark.
/// </summary>
public class GameTopIconBoxPart : UserControl
{
    public GIcon QiFuIcon, FuliIcon;
    public GameObject Body;
    public UISprite SafeDown;

    public bool BodyVisible
    {
        get { return Body.activeSelf; }
        set { Body.SetActive(value); }
    }

    public void updateSafeDownState(bool inSafeRegion)
    {
        SafeDown.spriteName = inSafeRegion ? "safe" : "unsafe";
    }
}
