using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// A row of the combat-power guide: the area's picture and name, how far the role is towards its
/// standard (a bar and "n%"), and a button that raises DPSelectedItem with the window to go to.
/// </summary>
public class TiShengZhanLiPartItem : UserControl
{
    public UISprite bakSpirt, icon;
    public UILabel nameText, percentText;
    public GImgProgressBar bar;
    public GButton goBtn;
    private int linkID;

    protected override void InitializeComponent()
    {
        goBtn.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs { ID = linkID });
        };
    }

    public void RefreshUI(float percent, int standardValue, string name, int linkID, string imageName, int itemType)
    {
        this.linkID = linkID;
        icon.spriteName = imageName;
        nameText.text = name;
        bar.Percent = percent;
        percentText.text = (int)(percent * 100) + "%";
    }
}
