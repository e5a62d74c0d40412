using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// The exchange shop, the festival activities and the VIP panel: their HUD icons, windows and replies.
/// </summary>
public partial class PlayZone
{
    protected GChildWindow MuDuiHuanWindow, JieRiWindow, VipWindow;
    protected GCDDuiHuanPart muDuiHuanPart;
    protected JieRiHuoDongPart jieRiPart;
    protected VipPart vipPart;
    private bool jieRiIcons;

    /// <summary>
    /// Puts the festival, VIP and exchange icons in the top-right row, once.
    /// </summary>
    protected void ProcessJieRiIcons()
    {
        if (jieRiIcons || !RightUpIconMgr.Instance().IsShowAll) return;
        jieRiIcons = true;
        JieRiIcon(7, "节日活动", ShowJieRiHuoDongWindow);
        JieRiIcon(8, "VIP", ShowVipWindow);
        JieRiIcon(9, "兑换", () => ShowMuDuiHuanWindow(0));
    }

    private void JieRiIcon(int slot, string tip, System.Action open)
    {
        GIcon icon = U3DUtils.NEW<GIcon>();
        icon.Tip = Global.GetLang(tip);
        Root.Children.Add(icon);
        icon.MouseLeftButtonUp = (s, e) => open();
        RightUpIconMgr.Instance().AddAtPosition(icon, slot);
    }

    /// <summary>
    /// Opens the exchange shop of that exchange type, or closes it when it is open.
    /// </summary>
    protected void ShowMuDuiHuanWindow(int page)
    {
        if (null != MuDuiHuanWindow)
        {
            CloseMuDuiHuanWindow();
            return;
        }
        muDuiHuanPart = U3DUtils.NEW<GCDDuiHuanPart>();
        muDuiHuanPart.DPSelectedItem = (s, e) => { CloseMuDuiHuanWindow(); return true; };
        MuDuiHuanWindow = OpenPartWindow("兑换", muDuiHuanPart, CloseMuDuiHuanWindow);
        muDuiHuanPart.InitPartData(page);
    }

    protected void CloseMuDuiHuanWindow() { ClosePartWindow(ref MuDuiHuanWindow); muDuiHuanPart = null; }

    /// <summary>
    /// Opens the festival activities, or closes them when they are open.
    /// </summary>
    public void ShowJieRiHuoDongWindow()
    {
        if (null != JieRiWindow)
        {
            CloseJieRiHuoDongWindow();
            return;
        }
        jieRiPart = U3DUtils.NEW<JieRiHuoDongPart>();
        JieRiWindow = OpenPartWindow("节日活动", jieRiPart, CloseJieRiHuoDongWindow);
        jieRiPart.InitPartData();
    }

    protected void CloseJieRiHuoDongWindow() { ClosePartWindow(ref JieRiWindow); jieRiPart = null; }

    /// <summary>
    /// Opens the VIP panel, or closes it when it is open.
    /// </summary>
    public void ShowVipWindow()
    {
        if (null != VipWindow)
        {
            CloseVipWindow();
            return;
        }
        vipPart = U3DUtils.NEW<VipPart>();
        VipWindow = OpenPartWindow("VIP", vipPart, CloseVipWindow);
        vipPart.InitPartData();
    }

    protected void CloseVipWindow() { ClosePartWindow(ref VipWindow); vipPart = null; }

    /// <summary>
    /// The exchange shop's counts of today came: itemID, used, itemID, used…
    /// </summary>
    public void OnDuiHuanInfo(string[] fields)
    {
        Dictionary<int, int> used = new Dictionary<int, int>();
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            used[int.Parse(fields[i])] = int.Parse(fields[i + 1]);
        }
        if (null != muDuiHuanPart)
        {
            muDuiHuanPart.RefreshDate(used);
        }
    }

    /// <summary>
    /// An exchange was made (result 0 or more): the role's crystals are now jingYuan.
    /// </summary>
    public void OnDuiHuanExchange(int result, int jingYuan)
    {
        if (result < 0)
        {
            return;
        }
        List<int> values = Global.Data.roleData.RoleCommonUseIntPamams;
        if (null != values && values.Count > (int)RoleCommonUseIntParamsIndexs.TianDiJingYuan)
        {
            values[(int)RoleCommonUseIntParamsIndexs.TianDiJingYuan] = jingYuan;
        }
        if (null != muDuiHuanPart)
        {
            muDuiHuanPart.UpdateMojingZhi();
        }
    }

    public void OnJieRiDaLiBao(int state)
    {
        if (null != jieRiPart)
        {
            jieRiPart.libao.setCompletedInfo(state);
        }
    }

    public void OnJieRiCZKing(JieriCZKingData data)
    {
        if (null != jieRiPart)
        {
            jieRiPart.czKing.setBtnState(data);
        }
    }

    public void OnJieRiMeiRiChongZhi(int yuanBao, string gained)
    {
        if (null != jieRiPart)
        {
            jieRiPart.RefreshMeiRiChongZhi(yuanBao, gained);
        }
    }

    /// <summary>
    /// A festival award was claimed (result 0 or more) or refused: the row it was for shows it.
    /// </summary>
    public void OnJieRiAward(int result, int activityType, int extTag)
    {
        if (null == jieRiPart)
        {
            return;
        }
        if (activityType == (int)ActivityTypes.eActivity_JieRiDaLiBao)
        {
            jieRiPart.libao.setCompletedInfo(result >= 0 ? 1 : 0);
        }
        else if (activityType == JieRiHuoDongPart.CZKingType)
        {
            jieRiPart.czKing.setCompletedInfo(result, extTag);
        }
        else if (activityType == JieRiHuoDongPart.MeiRiType && result >= 0)
        {
            jieRiPart.SetMeiRiGained(extTag);
        }
    }

    public void OnJieRiQiangGou(string[] fields)
    {
        if (null != jieRiPart)
        {
            jieRiPart.RefreshQiangGou(fields);
        }
    }

    public void OnVipDailyData(string gained)
    {
        if (null != vipPart)
        {
            vipPart.RefreshCells(gained);
        }
    }
}
