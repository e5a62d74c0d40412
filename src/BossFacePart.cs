using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using Server.Tools;

/// <summary>
/// The portrait of the locked boss: name, level, and its life as a stack of equal bars, the count
/// of bars left ("x3") and how full the top one is.
/// </summary>
public class BossFacePart : UserControl
{
    public int RoleID;

    /// <summary>
    /// The boss's kind (Monsters.xml) whose bars are laid out.
    /// </summary>
    public int MonsterID;

    private UILabel nameLabel, levelLabel, lifeLabel, barsLabel;
    private double barLife = 1;

    protected override void InitializeComponent()
    {
        nameLabel = AddChild<UILabel>("Name");
        levelLabel = AddChild<UILabel>("Level");
        lifeLabel = AddChild<UILabel>("Life");
        barsLabel = AddChild<UILabel>("Bars");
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

    /// <summary>
    /// Splits the boss's whole life into that many bars.
    /// </summary>
    public void SetLifeInfo(double maxLife, int bars, int level)
    {
        barLife = maxLife / bars;
        levelLabel.text = level.ToString();
        MonsterData monster;
        if (Global.Data.SystemMonsters.TryGetValue(RoleID, out monster))
        {
            MonsterID = monster.ExtensionID;
        }
    }

    public void UpdateLife(double life)
    {
        int bars = Math.Max(0, (int)Math.Ceiling(life / barLife));
        barsLabel.text = StringUtil.substitute("x{0}", bars);
        lifeLabel.text = StringUtil.substitute("{0}%", bars == 0 ? 0 : (int)((life - (bars - 1) * barLife) / barLife * 100));
    }
}
