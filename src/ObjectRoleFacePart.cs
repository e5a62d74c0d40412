using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The portrait of the locked player or fake role: name, level, photo, life and magic, and the
/// buttons that ask for its attributes (0), whisper to it (1), trade (2), join its team (3), invite
/// it into one's own (4) and open its stall (5, or 100 for a fake role).
/// </summary>
public class ObjectRoleFacePart : UserControl
{
    public GSpriteTypes ObjectFaceType;
    public int RoleID;
    public bool isTeam;

    /// <summary>
    /// The plain name, to whisper to; VSName is the name shown.
    /// </summary>
    public string ShowName = string.Empty;

    /// <summary>
    /// The name of its stall, empty when it is not selling.
    /// </summary>
    public string StallName = string.Empty;

    private UILabel nameLabel, levelLabel, lifeLabel, magicLabel;
    private UISprite photo;
    private GButton joinTeamButton, inviteButton;
    private double lifePercent, magicPercent;

    protected override void InitializeComponent()
    {
        nameLabel = AddChild<UILabel>("Name");
        levelLabel = AddChild<UILabel>("Level");
        lifeLabel = AddChild<UILabel>("Life");
        magicLabel = AddChild<UILabel>("Magic");
        photo = AddChild<UISprite>("Photo");
        AddButton("AttribBtn", 0);
        AddButton("ChatBtn", 1);
        AddButton("ExchangeBtn", 2);
        joinTeamButton = AddButton("JoinTeamBtn", 3);
        inviteButton = AddButton("InviteTeamBtn", 4);
        AddChild<GButton>("StallBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            Notify(ObjectFaceType == GSpriteTypes.FakeRole ? 100 : 5);
        };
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

    public string RolePhotoUrl
    {
        get { return photo.spriteName; }
        set { photo.spriteName = value; }
    }

    public double LifePercent
    {
        get { return lifePercent; }
        set { lifePercent = value; lifeLabel.text = StringUtil.substitute("{0}%", (int)(value * 100)); }
    }

    public double MagicPercent
    {
        get { return magicPercent; }
        set { magicPercent = value; magicLabel.text = StringUtil.substitute("{0}%", (int)(value * 100)); }
    }

    /// <summary>
    /// True when the role is in a team: it can be asked to take one in (3); otherwise it can be
    /// invited (4).
    /// </summary>
    public bool TeamMode
    {
        get { return joinTeamButton.gameObject.activeSelf; }
        set
        {
            joinTeamButton.gameObject.SetActive(value);
            inviteButton.gameObject.SetActive(!value);
        }
    }
}
