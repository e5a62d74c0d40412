using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The panel of function icons: meditation (ID 0), mail (1), system settings (3) and auto play (4).
/// </summary>
public class GongnengIconPart : UserControl
{
    protected override void InitializeComponent()
    {
        InitPartSize(240, 80);
        AddButton("MingXiangBtn", 0);
        AddButton("EmailBtn", 1);
        AddButton("SettingBtn", 3);
        AddButton("AutoPlayBtn", 4);
    }
}
