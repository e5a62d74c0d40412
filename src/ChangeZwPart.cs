using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// Appoints a guild member: one button per rank the viewer may give (with its present holder);
/// a pick sends the change and raises DPSelectedItem with the rank, Close raises -1.
/// </summary>
public class ChangeZwPart : UserControl
{
    public string RoleName;
    public int RoleID;
    private int bhid;

    protected override void InitializeComponent()
    {
        AddButton("Close", -1);
    }

    /// <summary>
    /// The leader (1) may make a member deputy, a general or a plain member again; other ranks
    /// appoint nobody.
    /// </summary>
    public void RefreshPopupMenuByZhiwuID(int zhiWuID)
    {
        AddChild<UILabel>("RoleName").text = RoleName;
        if (zhiWuID != 1)
        {
            return;
        }
        foreach (int zhiWu in new int[] { 2, 3, 4, 0 })
        {
            int rank = zhiWu;
            GButton button = AddChild<GButton>("Zw" + rank);
            button.gameObject.AddComponent<UILabel>().text = Global.GetBHZhiWu(rank);
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                GameInstance.Game.SpriteUpdateBHMemberZhiWu(bhid, RoleID, rank);
                Notify(rank);
            };
        }
    }

    /// <summary>
    /// The guild whose rank is given; each rank button also names who holds it now.
    /// </summary>
    public void InitPartData(BangHuiDetailData bangHuiDetailData)
    {
        bhid = bangHuiDetailData.BHID;
        if (null == bangHuiDetailData.MgrItemList)
        {
            return;
        }
        foreach (BangHuiMemberData mgr in bangHuiDetailData.MgrItemList)
        {
            Transform button = transform.Find("Zw" + mgr.BHZhiwu);
            if (null != button)
            {
                button.GetComponent<UILabel>().text = Global.GetBHZhiWu(mgr.BHZhiwu) + " (" + mgr.RoleName + ")";
            }
        }
    }
}
