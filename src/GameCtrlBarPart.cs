using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The HUD's control bar: whether the leader is in a safe zone, the treasure box icon, the
/// skills the guide lends for a while, and the extra icons that show or hide together.
/// </summary>
public class GameCtrlBarPart : UserControl
{
    public bool IsSafeRegion;
    public GIcon BaoxiangIcon;
    public GameObject MoreIcons;

    /// <summary>
    /// Puts skill number skillIndex in the bar for the guide, for count uses.
    /// </summary>
    public void AddTempSkill(int skillIndex, int count)
    {
        Transform old = transform.Find("TempSkill" + skillIndex);
        UILabel skill = null == old ? AddChild<UILabel>("TempSkill" + skillIndex) : old.GetComponent<UILabel>();
        skill.text = count.ToString();
    }

    public void FreshPlayerHideMoreIcon(bool show)
    {
        MoreIcons.SetActive(show);
    }
}
