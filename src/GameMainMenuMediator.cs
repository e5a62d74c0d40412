using System;

/// <summary>
/// The main menu's panel: the type of the part it shows (openPanelType), and whether it is up.
/// </summary>
public class GameMainMenuMediator
{
    public static Type openPanelType;

    public bool PanelShown;

    /// <summary>
    /// The step the guide points at in the panel (-1 none), and how many times it shows.
    /// </summary>
    public int HelpStep = -1, HelpTimes;

    public void ShowHelpAnim(int step, int param)
    {
        HelpStep = step;
        HelpTimes = param;
    }

    /// <summary>
    /// The panel comes back after the window opened from it closed.
    /// </summary>
    public void showGameMainPanel()
    {
        PanelShown = true;
    }

    public void closeGameMainPanel()
    {
        PanelShown = false;
        openPanelType = null;
    }
}
