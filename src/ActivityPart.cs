using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The activity window: the page shown, the tower and experience instance pages.
/// </summary>
public class ActivityPart : UserControl
{
    public PaTaFuBenPart _PaTaFuBen;
    public UserControl _JingYanFuBen;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Page");
        AddButton("CloseBtn", 0);
    }

    public void ShowPage(int page)
    {
        transform.Find("Page").GetComponent<UILabel>().text = page.ToString();
    }
}
