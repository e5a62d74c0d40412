using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The user agreement of the register window; its close button raises RegWndClose.
/// </summary>
public class XDProto : UserControl
{
    public UILabel ProtoText;
    public GButton CloseBtn;
    public EventHandler RegWndClose;

    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        ProtoText.text = Global.GetLanguagesByName("XDProto_Text");
        CloseBtn.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
        {
            if (RegWndClose != null)
            {
                RegWndClose(this, EventArgs.Empty);
            }
        };
    }
}
