using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The VIP panel: one cell per daily VIP award of Config/VipDailyAwards, claimable once from its VIP
/// level.
/// </summary>
public class VipPart : UserControl
{
    public ListBox cellList;
    private readonly Dictionary<GCDVipItem, int> needLevels = new Dictionary<GCDVipItem, int>();

    public void InitPartData()
    {
        foreach (XElement award in Global.LoadXml("Config/VipDailyAwards").Elements("Item"))
        {
            GCDVipItem cell = U3DUtils.NEW<GCDVipItem>();
            cellList.ItemsSource.Add(cell);
            int id = Global.GetXElementAttributeInt(award, "ID");
            needLevels[cell] = Global.GetXElementAttributeInt(award, "NeedVip");
            cell.awardID = id;
            cell.needLev = needLevels[cell].ToString();
            cell.lingquBtn.MouseLeftButtonUp = (s, e) => GameInstance.Game.SpriteFetchVipDailyAward(id);
        }
        GameInstance.Game.SpriteQueryVipDailyDataList();
    }

    /// <summary>
    /// The awards claimed ("id,id"): a cell offers its claim while the role's VIP level reaches it
    /// and it is not claimed.
    /// </summary>
    public void RefreshCells(string gained)
    {
        foreach (KeyValuePair<GCDVipItem, int> cell in needLevels)
        {
            cell.Key.blstat = Global.Data.roleData.VIPLevel >= cell.Value && System.Array.IndexOf(gained.Split(','), cell.Key.awardID.ToString()) < 0;
        }
    }
}
