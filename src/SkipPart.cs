using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The story's skip window: its button raises IDType 0, which skips the story.
/// </summary>
public class SkipPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddButton("SkipButton", 0, 0).gameObject.AddComponent<UILabel>().text = Global.GetLang("Skip the story");
    }
}
