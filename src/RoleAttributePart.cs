using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The attribute page of the character sheet; its effects stop while it is hidden.
/// </summary>
public class RoleAttributePart : UserControl
{
    public bool EffectsPaused;

    public void PauseAllEffect(bool pause)
    {
        EffectsPaused = pause;
    }
}
