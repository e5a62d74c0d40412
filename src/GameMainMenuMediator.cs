using System;

/// <summary>
/// The main menu's panel: the type of the part it shows (openPanelType), and whether it is up.
/// </summary>
public class GameMainMenuMediator
{
    public static Type openPanelType;

    public bool PanelShown;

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
