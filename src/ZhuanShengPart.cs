using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The rebirth window: the role's rebirths and the page shown; CloseBtn raises ID 0.
/// </summary>
public class ZhuanShengPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddChild<UILabel>("ChangeLifeCount").text = Global.Data.roleData.ChangeLifeCount.ToString();
        AddChild<UILabel>("Page");
        AddButton("CloseBtn", 0);
    }

    public void ShowPage(int page)
    {
        transform.Find("Page").GetComponent<UILabel>().text = page.ToString();
    }
}
