using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using Server.Tools;

/// <summary>
/// Skill training: the role's skills with their levels (Global.Data.roleData.SkillDataList); Close
/// raises ID 0.
/// </summary>
public class SkillStudyPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddButton("Close", 0);
    }

    public void InitPartData()
    {
        GetNewData();
    }

    /// <summary>
    /// Shows the skills as the role has them now.
    /// </summary>
    public void GetNewData()
    {
        List<SkillData> skills = Global.Data.roleData.SkillDataList ?? new List<SkillData>();
        Global.ShowTextList(this, "Skills", skills.Select(skill => StringUtil.substitute("{0} Lv{1}", Global.GetSkillNameByID(skill.SkillID), skill.SkillLevel)));
    }
}
