using AldaRix.GameEngine.SilverLight;

/// <summary>
/// An icon of the HUD: its image (BodySource, NewSource while pointed at) and tip; a click raises
/// MouseLeftButtonDown then MouseLeftButtonUp.
/// </summary>
public class GIcon : UserControl
{
    public MouseLeftButtonUpEventHandler MouseLeftButtonDown, MouseLeftButtonUp;
    public ImageBrush NewSource;
    public int TipType;
    public string Tip;

    private ImageBrush bodySource;
    private UISprite body;

    protected override void InitializeComponent()
    {
        body = AddChild<UISprite>("Body");
    }

    public ImageBrush BodySource
    {
        get { return bodySource; }
        set { bodySource = value; body.spriteName = value.ImageSource; }
    }

    private void OnClick()
    {
        MouseEvent e = new MouseEvent();
        if (null != MouseLeftButtonDown)
        {
            MouseLeftButtonDown(this, e);
        }
        if (null != MouseLeftButtonUp)
        {
            MouseLeftButtonUp(this, e);
        }
    }
}
