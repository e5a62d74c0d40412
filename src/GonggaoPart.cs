using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The notice window: the notice text it is given; the close button raises IDType -10.
/// </summary>
public class GonggaoPart : UserControl
{
    private UILabel notice;

    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Title").text = Global.GetLanguagesByName("Public_Prompt");
        notice = AddChild<UILabel>("Notice");
        AddButton("CloseButton", 0, -10);
    }

    public void InitPartData(string noticeContent)
    {
        notice.text = noticeContent;
    }
}
