using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The leader's own portrait: life and magic bars with their "now/max" texts, level and VIP level.
/// </summary>
public class LeaderRoleFacePart : UserControl
{
    private UISprite lifeBar, magicBar;
    private UILabel lifeText, magicText, levelLabel, vipLabel;
    private int vipLev;

    /// <summary>
    /// The leader's PK mode.
    /// </summary>
    public UILabel PKMode;

    protected override void InitializeComponent()
    {
        PKMode = PKMode ?? AddChild<UILabel>("PKMode");
        PKMode.text = AldaRix.GameEngine.Logic.Global.Data.roleData.PKMode.ToString();
        lifeBar = AddChild<UISprite>("LifeBar");
        lifeText = AddChild<UILabel>("LifeText");
        magicBar = AddChild<UISprite>("MagicBar");
        magicText = AddChild<UILabel>("MagicText");
        levelLabel = AddChild<UILabel>("Level");
        vipLabel = AddChild<UILabel>("Vip");
    }

    public double LifePercent
    {
        get { return lifeBar.fillAmount; }
        set { lifeBar.fillAmount = (float)value; }
    }

    public string LifeText
    {
        get { return lifeText.text; }
        set { lifeText.text = value; }
    }

    public double MagicPercent
    {
        get { return magicBar.fillAmount; }
        set { magicBar.fillAmount = (float)value; }
    }

    public string MagicText
    {
        get { return magicText.text; }
        set { magicText.text = value; }
    }

    public int VipLev
    {
        get { return vipLev; }
        set { vipLev = value; vipLabel.text = StringUtil.substitute("VIP{0}", value); }
    }

    /// <summary>
    /// Shows the level, after the rebirth count once the leader is reborn.
    /// </summary>
    public void SetLevelAndChange(int level, int changeLifeCount)
    {
        levelLabel.text = changeLifeCount > 0 ? StringUtil.substitute(Global.GetLang("{0}转{1}级"), changeLifeCount, level) : StringUtil.substitute(Global.GetLang("{0}级"), level);
    }
}
