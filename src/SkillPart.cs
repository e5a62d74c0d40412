using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using Server.Tools;

/// <summary>
/// The skill page of the character sheet: the role's skills (name and level) as the list Skills.
/// </summary>
public class SkillPart : UserControl
{
    private bool loaded;

    public void InitPartData()
    {
        GetNewData(false);
    }

    /// <summary>
    /// Shows the skills as they are now; with onlyOnce, only when they were never shown.
    /// </summary>
    public void GetNewData(bool onlyOnce)
    {
        if (onlyOnce && loaded)
        {
            return;
        }
        loaded = true;
        List<string> texts = new List<string>();
        foreach (SkillData skill in Global.Data.roleData.SkillDataList ?? new List<SkillData>())
        {
            texts.Add(StringUtil.substitute("{0} Lv{1}", Global.GetSkillNameByID(skill.SkillID), skill.SkillLevel));
        }
        Global.ShowTextList(this, "Skills", texts);
    }
}
