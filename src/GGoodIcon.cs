using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The icon of a goods: its image (BodyURL on BindingSprite) over two back images, a count text,
/// and what it shows the tip of (ItemCode, ItemCategory, GoodsID). BoxTypes -1 is an icon outside
/// any bag.
/// </summary>
public class GGoodIcon : GIcon
{
    public int ItemCode, ItemCategory, GoodsID, BoxTypes;
    public bool isAutoSize;
    /// <summary>The count text's size and shadow colour (ARGB).</summary>
    public int TextSize;
    public uint TextShadowColor;
    public UISprite BindingSprite, BackgroundSprite0, BackgroundSprite1;
    public UILabel SecondText;
    public ShowNetImage GoodImg;
    public GIconText ContentText;
    private ImageURL bodyURL;
    private MouseEventHandler click;

    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        BackgroundSprite0 = AddChild<UISprite>("Back0");
        BackgroundSprite1 = AddChild<UISprite>("Back1");
        BindingSprite = AddChild<UISprite>("Goods");
        SecondText = AddChild<UILabel>("Count");
        MouseLeftButtonUp = delegate(object sender, MouseEvent e)
        {
            e.target = gameObject;
            if (null != click)
            {
                click(e);
            }
        };
    }

    public ImageURL BodyURL
    {
        get { return bodyURL; }
        set { bodyURL = value; BindingSprite.spriteName = value.URL; }
    }

    public string BackSpriteName0
    {
        set { BackgroundSprite0.spriteName = value; }
    }

    public string BackSpriteName1
    {
        set { BackgroundSprite1.spriteName = value; }
    }

    public string SText
    {
        set { SecondText.text = value; }
    }

    /// <summary>
    /// Listens to the icon's "click".
    /// </summary>
    public void addEventListener(string type, MouseEventHandler handler)
    {
        click += handler;
    }
}
