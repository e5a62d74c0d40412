using System;

/// <summary>
/// The main menu's panel: the type of the part it shows now, null while it is closed.
/// </summary>
public class GameMainMenuMediator
{
    public static Type openPanelType;

    public void closeGameMainPanel()
    {
        openPanelType = null;
    }
}
