using UnityEngine;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The HUD's instance box; its timer counts while TimerEnabled.
/// </summary>
public class GameFubenBoxMiniPart : UserControl
{
    public bool TimerEnabled;

    /// <summary>
    /// The cleared effect shows on the box and its timer stops.
    /// </summary>
    public void PlayPassTeXiao()
    {
        TimerEnabled = false;
        new GameObject("PassTeXiao").AddComponent<UISprite>().transform.parent = transform;
    }
}
