using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// The skill choice panel: a button per learned skill (in the auto-fight settings only the skills
/// auto fight can cast); a pick raises DPSelectedItem with the skill's ID and closes its window.
/// </summary>
public class SkillSelectPart : UserControl
{
    public static SkillSelectPart _Instance;

    /// <summary>
    /// Opened from the auto-fight settings.
    /// </summary>
    public bool isGuaJiModel;

    protected override void Awake()
    {
        _Instance = this;
        base.Awake();
    }

    public static SkillSelectPart GShow()
    {
        return U3DUtils.NEW<SkillSelectPart>();
    }

    /// <summary>
    /// Lists the skills, the selected one in green; index goes back as the pick's IDType.
    /// </summary>
    public void InitPartData(int index, int selectedSkillID, DPSelectedItemEventHandler handler)
    {
        DPSelectedItem = handler;
        if (null == Global.Data.roleData.SkillDataList)
        {
            return;
        }
        foreach (SkillData skill in Global.Data.roleData.SkillDataList)
        {
            if (isGuaJiModel && !Global.IsAutoFightSkill(skill.SkillID))
            {
                continue;
            }
            int skillID = skill.SkillID;
            GButton button = AddChild<GButton>("Skill" + skillID);
            string name = Global.GetSkillNameByID(skillID);
            button.Text = skillID == selectedSkillID ? Global.GetColorStringForNGUIText("00ff00", name) : name;
            button.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
            {
                Notify(skillID, index);
                GChildWindow window = GetComponentInParent<GChildWindow>();
                if (null != window)
                {
                    window.NotifyClose(-1);
                }
            };
        }
    }
}
