using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;

/// <summary>
/// The character sheet: the role's name, level, life, magic and occupation, on the page asked for.
/// Close raises ID -1; Synthesize, MuDuiHuan and JingLing raise ID -1 with IDType 1, 2, 3 (the
/// screen to go on to); each FUNCTION_TYPE button raises ID -2 with that function as IDType.
/// </summary>
public class GamePayerRolePart : UserControl
{
    public new DPSelectedItemBoolEventHandler DPSelectedItem;

    /// <summary>
    /// The sheet's pages: attributes, equipment, selling and skills.
    /// </summary>
    public RoleAttributePart roleAttributePart;
    public UserControl zhuangbeiPart;
    public UserControl chushou;
    public SkillPart skillPart;

    protected override void InitializeComponent()
    {
        Button("Close", -1, 0);
        Button("Synthesize", -1, 1);
        Button("MuDuiHuan", -1, 2);
        Button("JingLing", -1, 3);
        foreach (FUNCTION_TYPE function in Enum.GetValues(typeof(FUNCTION_TYPE)))
        {
            Button(function.ToString(), -2, (int)function);
        }
        foreach (string name in new[] { "Tab", "RoleName", "Level", "Life", "Magic", "Occupation" })
        {
            AddChild<UILabel>(name);
        }
    }

    private void Button(string name, int id, int idType)
    {
        AddChild<GButton>(name).MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            if (null != DPSelectedItem)
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs { ID = id, IDType = idType });
            }
        };
    }

    private void SetText(string name, string text)
    {
        transform.Find(name).GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// Shows the role as it is now, on the page of that ID.
    /// </summary>
    public void InitPartData(GamePayerRolePart_PartID partID)
    {
        RoleData role = Global.Data.roleData;
        SetText("Tab", partID.ToString());
        SetText("RoleName", role.RoleName);
        SetText("Level", StringUtil.substitute("Lv{0}", role.Level));
        SetText("Life", StringUtil.substitute("{0}/{1}", role.LifeV, role.MaxLifeV));
        SetText("Magic", StringUtil.substitute("{0}/{1}", role.MagicV, role.MaxMagicV));
        SetText("Occupation", Global.GetLanguagesByName("Occupation_" + role.Occupation));
    }
}
