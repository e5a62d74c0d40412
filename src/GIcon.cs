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

    /// <summary>
    /// Whether the icon shows its hint (a glow) to be clicked.
    /// </summary>
    public bool EnableHint;

    /// <summary>
    /// What the icon stands for (its goods or its item), and the hint mark shown on it (-1 none).
    /// </summary>
    public object Tag, ItemObject;
    public int HintDecoType = -1;

    /// <summary>
    /// Whether a click takes the icon, and its image while it does not.
    /// </summary>
    public bool EnableIcon = true;
    public ImageBrush DisableBodySource;

    public SolidColorBrush TextColor;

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

    /// <summary>
    /// The words under the icon.
    /// </summary>
    public string Text
    {
        get { return TextLabel.text; }
        set { TextLabel.text = value; }
    }

    private UILabel TextLabel
    {
        get
        {
            UnityEngine.Transform t = transform.Find("Text");
            return null == t ? AddChild<UILabel>("Text") : t.GetComponent<UILabel>();
        }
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
