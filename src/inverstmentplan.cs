using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The investment plan: a row per day of bound diamonds back, each claimed once its day has come.
/// </summary>
public class inverstmentplan : UserControl
{
    public enum InverstmentItemState
    {
        IIS_CANTGET,
        IIS_CANGET,
        IIS_ALREADYGET,
    }

    public ListBox m_List;
    private readonly List<InverstmentItem> items = new List<InverstmentItem>();

    protected override void InitializeComponent()
    {
        GameInstance.Game.SpriteQueryInverstmentPlan();
    }

    /// <summary>
    /// The server's rows: "id,day,count,state" joined by '|'.
    /// </summary>
    public void InitData(string rows)
    {
        m_List.Clear();
        items.Clear();
        foreach (string row in rows.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] f = row.Split(',');
            InverstmentItem item = U3DUtils.NEW<InverstmentItem>();
            m_List.ItemsSource.Add(item);
            item.Init(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]), (InverstmentItemState)int.Parse(f[3]), items.Count % 2 == 0);
            items.Add(item);
        }
    }

    /// <summary>
    /// A claim's reply: the row of that id and day takes its new state.
    /// </summary>
    public void OnGetAward(int id, int day, int state)
    {
        foreach (InverstmentItem item in items)
        {
            item.ChangeItemState(id, day, (InverstmentItemState)state);
        }
    }
}
