using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;

/// <summary>
/// Another player's attributes, as the server answered SpriteGetOtherAttrib (DataFields:
/// roleID, roleName, level, changeLifeCount, occupation, bhName, lifeV, maxLifeV), kept as
/// Super.GData.OtherRoleData. Its buttons raise, with the player's name as Tag: -1 close, 1 with
/// Type 6 trade, 2 whisper, 3 with Type the FriendDataType to set, 5 invite into a team.
/// </summary>
public class OtherAttributePart : UserControl
{
    public string[] DataFields;

    private UILabel nameLabel, levelLabel, changeLifeLabel, occupationLabel, factionLabel, lifeLabel;

    protected override void InitializeComponent()
    {
        nameLabel = AddChild<UILabel>("Name");
        levelLabel = AddChild<UILabel>("Level");
        changeLifeLabel = AddChild<UILabel>("ChangeLife");
        occupationLabel = AddChild<UILabel>("Occupation");
        factionLabel = AddChild<UILabel>("Faction");
        lifeLabel = AddChild<UILabel>("Life");
        AddSelectButton("CloseBtn", -1, -1);
        AddSelectButton("ExchangeBtn", 1, 6);
        AddSelectButton("ChatBtn", 2, -1);
        AddSelectButton("FriendBtn", 3, (int)FriendDataType.Friend);
        AddSelectButton("BlockBtn", 3, (int)FriendDataType.Block);
        AddSelectButton("EnemyBtn", 3, (int)FriendDataType.Enemy);
        AddSelectButton("TeamBtn", 5, -1);
    }

    private void AddSelectButton(string name, int id, int type)
    {
        AddChild<GButton>(name).MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            if (null != DPSelectedItem)
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs { ID = id, Type = type, Tag = nameLabel.text });
            }
        };
    }

    /// <summary>
    /// Takes the player from DataFields and shows him.
    /// </summary>
    public void GetNewData()
    {
        RoleData role = new RoleData
        {
            RoleID = Global.SafeConvertToInt32(DataFields[0]),
            RoleName = DataFields[1],
            Level = Global.SafeConvertToInt32(DataFields[2]),
            ChangeLifeCount = Global.SafeConvertToInt32(DataFields[3]),
            Occupation = Global.SafeConvertToInt32(DataFields[4]),
            BHName = DataFields[5],
            LifeV = Global.SafeConvertToInt32(DataFields[6]),
            MaxLifeV = Global.SafeConvertToInt32(DataFields[7]),
        };
        Super.GData.OtherRoleData = role;
        nameLabel.text = Global.FormatRoleName(role);
        levelLabel.text = role.Level.ToString();
        changeLifeLabel.text = role.ChangeLifeCount.ToString();
        occupationLabel.text = role.Occupation.ToString();
        factionLabel.text = role.BHName;
        lifeLabel.text = StringUtil.substitute("{0}/{1}", role.LifeV, role.MaxLifeV);
    }
}
