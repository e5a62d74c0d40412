/*
 * Shows a monster's name, level and life as label texts. The labels are looked up in
 * InitializeComponent, so the properties can only be set after it has run.
 */
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The portrait of the locked monster or flag: name, level and life.
/// </summary>
public class MonsterFacePart : UserControl
{
    public int RoleID;

    private UILabel nameLabel, levelLabel, lifeLabel;
    /// <summary>
    /// The exact fraction, which the getter returns, unlike the label's rounded text.
    /// </summary>
    private double lifePercent;

    protected override void InitializeComponent()
    {
        nameLabel = AddChild<UILabel>("Name");
        levelLabel = AddChild<UILabel>("Level");
        lifeLabel = AddChild<UILabel>("Life");
    }

    public string VSName
    {
        get { return nameLabel.text; }
        set { nameLabel.text = value; }
    }

    public string VLevel
    {
        get { return levelLabel.text; }
        set { levelLabel.text = value; }
    }

    public double LifePercent
    {
        get { return lifePercent; }
        // The percent is truncated toward zero: 0.999 shows "99%", and 1.0 shows "100%".
        set { lifePercent = value; lifeLabel.text = StringUtil.substitute("{0}%", (int)(value * 100)); }
    }
}
