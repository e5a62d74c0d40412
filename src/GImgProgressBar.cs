using AldaRix.GameEngine.SilverLight;

/// <summary>
/// A bar shown as an image filled to Percent (0 to 1).
/// </summary>
public class GImgProgressBar : UserControl
{
    private UISprite bar;

    protected override void InitializeComponent()
    {
        bar = AddChild<UISprite>("Bar");
    }

    public float Percent
    {
        get { return bar.fillAmount; }
        set { bar.fillAmount = value; }
    }
}
