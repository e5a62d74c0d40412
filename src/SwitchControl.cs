using System;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// A switch that shows or hides a part of the HUD: each click of its "Switch" button flips
/// ShowControl, shows the tip of the new state and raises SwitchNotify.
/// </summary>
public class SwitchControl : UserControl
{
    public EventHandler SwitchNotify;

    public bool ShowControl;

    private bool firstState;
    private string firstTip, secondTip;
    private UILabel tip;

    public void Init()
    {
        tip = AddChild<UILabel>("Tip");
        AddChild<GButton>("Switch").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            ShowControl = !ShowControl;
            ShowTip();
            if (null != SwitchNotify)
            {
                SwitchNotify(this, EventArgs.Empty);
            }
        };
    }

    /// <summary>
    /// The state the switch starts in.
    /// </summary>
    public void SwitchType(bool showControl)
    {
        ShowControl = firstState = showControl;
        ShowTip();
    }

    /// <summary>
    /// The tips while the switch is in its first state and after it is flipped.
    /// </summary>
    public void SetSwitchTip(string first, string second)
    {
        firstTip = first;
        secondTip = second;
        ShowTip();
    }

    private void ShowTip()
    {
        tip.text = ShowControl == firstState ? firstTip : secondTip;
    }
}
