using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The battle-soul page of the leader's attribute window; its effects stop while it is hidden.
/// </summary>
public class RoleZhanhunPart : UserControl
{
    public bool EffectsPaused;

    public void PauseAllEffect(bool pause)
    {
        EffectsPaused = pause;
    }
}
