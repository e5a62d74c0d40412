/*
 * A list-entry control with public slots for an image, two text blocks, a background texture and
 * two type codes.
 */
using AldaRix.GameEngine.SilverLight;

public class GCDDuiHuanTypeItem : UserControl
{
    public ShowNetImage image;
    public TextBlock title;
    public TextBlock info;
    public int DuiHuanType = 0;
    public int SaleType = 0;
    public UITexture bak;
    public GCDDuiHuanTypeItem()
        : base()
    {

    }
    protected override void InitializeComponent()
    {
    }
 
}
