using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using Server.Tools;

/// <summary>
/// The guild's event log, one line per event: time, role and what happened. Close raises
/// DPSelectedItem and the part goes.
/// </summary>
public class LeagueEventPart : UserControl
{
    /// <summary>
    /// Shown as a window over the guild window.
    /// </summary>
    public bool IsWindow;
    private UIGrid grid;

    protected override void InitializeComponent()
    {
        grid = AddChild<UIGrid>("Events");
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 30f;
        grid.maxPerLine = 1;
        AddChild<GButton>("Close").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            Notify(-1);
            Destroy();
        };
    }

    public void refresh(List<ZhanMengShiJianData> list)
    {
        foreach (UnityEngine.Transform t in grid.transform)
        {
            UnityEngine.Object.Destroy(t.gameObject);
        }
        grid.transform.DetachChildren();
        for (int i = 0; i < list.Count; i++)
        {
            UILabel line = new UnityEngine.GameObject("Event" + i).AddComponent<UILabel>();
            line.transform.parent = grid.transform;
            line.text = list[i].CreateTime + " " + list[i].RoleName + " " + StringUtil.substitute(Global.GetLanguagesByName("ZhanMengShiJian_" + list[i].ShiJianType), list[i].SubValue);
        }
        grid.Reposition();
    }
}
