using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The leader's experience bar: how full it is, the percent and "exp / needed" texts, and its tip.
/// Making it loads the experience table (Global.LoadLevelUpConfig) that the bar is measured by.
/// </summary>
public class LeaderExperiencePart : UserControl
{
    /// <summary>
    /// The tip shown while the bar is pointed at.
    /// </summary>
    public string ProgressTip;

    private UISprite expBar;
    private UILabel progressText, expValue;

    protected override void InitializeComponent()
    {
        Global.LoadLevelUpConfig();
        expBar = AddChild<UISprite>("ExpBar");
        progressText = AddChild<UILabel>("ProgressText");
        expValue = AddChild<UILabel>("ExpValue");
    }

    public double EXPPercent
    {
        get { return expBar.fillAmount; }
        set { expBar.fillAmount = (float)value; }
    }

    public string ProgressText
    {
        get { return progressText.text; }
        set { progressText.text = value; }
    }

    public string ExpValue
    {
        get { return expValue.text; }
        set { expValue.text = value; }
    }
}
