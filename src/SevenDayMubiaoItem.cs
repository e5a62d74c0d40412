using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// A row of the seven-day panel: the goal's text, its reward icons and its claim button, which
/// raises DPSelectedItem with the goal id.
/// </summary>
public class SevenDayMubiaoItem : UserControl
{
    public UISprite bak, yilingqu;
    public UILabel mubiaotiaojianText;
    public GButton lingqubtn;
    public ListBox goodsList;
    public ObservableCollection m_ListWuPinObC;
    public int id, type;
    public string awardDate;

    protected override void InitializeComponent()
    {
        m_ListWuPinObC = goodsList.ItemsSource;
        yilingqu.gameObject.SetActive(false);
        lingqubtn.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs { ID = id });
        };
    }
}
