/*
 * Shows one holiday recharge-ranking activity. setBtnState takes the server's ranking result and
 * stores it, rebuilds the reward rows from the XML string held in ThisXmlName, then sets each
 * row's button state. InitData reads the activity and claim time ranges, the description, and one
 * GCDJieripartChongzhiKingItem per Award element. It fills both the bound ItemCollection and
 * listItem, so the two stay index-aligned. Row i is matched to ranking place i + 1, both for the
 * holder's name and for the player's own claim state, and ThisXmlName must be set before
 * setBtnState parses it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using System.Collections.ObjectModel;
using AldaRix.GameFramework.Logic;
using Server.Tools;

public class GCDJieripartChongzhiKing : UserControl
{
    public TextBlock huodongStartime = null;
    public TextBlock huodongEndtime = null;
    public TextBlock lingquStarttime = null;
    public TextBlock lingquEndtime = null;
    public TextBlock descText = null;
    public ListBox rewardList = null;
    #region 自定义成员变量

    private DateTime startTime;
    private DateTime endTime;
    private string startTimeStr;
    private string endTimeStr;
    private string awardStartStr;
    private string awardEndStr;
    /// <summary>
    /// Last ranking result passed to setBtnState; read by GetKingNameByPaiHang, IsMeByPaiHang and
    /// setState.
    /// </summary>
    private JieriCZKingData state;
    /// <summary>
    /// Index of the player's entry in state.ListPaiHang, written by IsMeByPaiHang; it is a list
    /// index, not the ranking place.
    /// </summary>
    private int rank = 0;
    private bool isInActivity = false;
    private bool isInLingqu = false;
    /// <summary>
    /// Same collection as rewardList.ItemsSource (assigned in InitializeComponent), so adding to or
    /// clearing it changes the rows shown.
    /// </summary>
    private ObservableCollection _ItemCollection = null;
    /// <summary>
    /// Rows in Award order; index i is the row for ranking place i + 1.
    /// </summary>
    private List<GCDJieripartChongzhiKingItem> listItem = new List<GCDJieripartChongzhiKingItem>();
    private List<InputKingPaiHangData> listKingPaiHang = new List<InputKingPaiHangData>();
    private string thisXmlName = string.Empty;

    public ObservableCollection ItemCollection
    {
        set
        {
            _ItemCollection = value;
        }
        get
        {
            return _ItemCollection;
        }
    }

    public string ThisXmlName
    {
        set
        {
            thisXmlName = value;
            // The setter also sends the ranking query to the server.
            GameInstance.Game.SpriteQueryJieriCZKing();//查询充值王的排行
        }
        get { return thisXmlName; }
    }
    #endregion

    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        ItemCollection = rewardList.ItemsSource;
    }

    /// <summary>
    /// 初始化活动界面
    private void InitData(string strXML)
    {
        #region 界面更新
        // Both lists are cleared together so indexes into listItem keep matching the displayed
        // rows.
        ItemCollection.Clear();
        listItem.Clear();
        #region 获取奖励字符串
        // XElement.Parse throws on malformed or empty text instead of returning null.
        XElement xmlFile = XElement.Parse(strXML);
        if (xmlFile == null)
        {
            return;
        }
        // Only the first Activities element is read; its attributes hold the activity window and
        // the claim window.
        List<XElement> xmlEquipPropList = Global.GetXElementList(xmlFile, "Activities");
        XElement xmlItem = xmlEquipPropList[0];
        if (xmlItem == null)
        {
            return;
        }
        int ProcessOpenType = Global.GetXElementAttributeInt(xmlItem, "ActivityType");
        string fromDate = Global.GetXElementAttributeStr(xmlItem, "FromDate");
        string toDate = Global.GetXElementAttributeStr(xmlItem, "ToDate");
        string awardStart = Global.GetXElementAttributeStr(xmlItem, "AwardStartDate");
        string awardEnd = Global.GetXElementAttributeStr(xmlItem, "AwardEndDate");
        startTimeStr = fromDate;
        endTimeStr = toDate;
        awardStartStr = awardStart;
        awardEndStr = awardEnd;
        if (Global.InLimitTimeRange(startTimeStr, endTimeStr))
        {
            isInActivity = true;
        }
        else
        {
            isInActivity = false;
        }
        // The claim-window flag is copied into every row below and decides whether a row's claim
        // button sends a request.
        if (Global.InLimitTimeRange(awardStartStr, awardEndStr))
        {
            isInLingqu = true;
        }
        else
        {
            isInLingqu = false;
        }
        huodongStartime.text = Global.GetColorStringForNGUIText("e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_hdsj"), "ffffff", startTimeStr);
        huodongEndtime.text = Global.GetColorStringForNGUIText("e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_zhi"), "ffffff", endTimeStr);
        lingquStarttime.text = Global.GetColorStringForNGUIText("e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_lqsj"), "ffffff", awardStartStr);
        lingquEndtime.text = Global.GetColorStringForNGUIText("e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_zhi"), "ffffff", awardEndStr);
        List<XElement> giftList = Global.GetXElementList(xmlFile, "GiftList");
        XElement giftItem = giftList[0];
        if (giftItem == null)
        {
            return;
        }
        string description = Global.GetXElementAttributeStr(giftItem, "Description");
        descText.text = Global.GetColorStringForNGUIText("e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_hdnr"), "ffffff", description);
        // Each Award element becomes one row; a null node stops the loop and keeps the rows
        // created so far.
        List<XElement> awardList = Global.GetXElementList(xmlFile, "Award");
        for (int i = 0; i < awardList.Count; i++)
        {
            XElement itemNode = awardList[i];
            if (itemNode == null)
            {
                return;
            }
            GCDJieripartChongzhiKingItem temp = U3DUtils.NEW<GCDJieripartChongzhiKingItem>();
            ItemCollection.Add(temp);
            listItem.Add(temp);
            int id = Global.GetXElementAttributeInt(itemNode, "ID");
            string goodsByProperty1 = Global.GetXElementAttributeStr(itemNode, "GoodsOne");
            string goodsByProperty2 = Global.GetXElementAttributeStr(itemNode, "GoodsTwo");
            int need = Global.GetXElementAttributeInt(itemNode, "MinYuanBao");
            string itemGoodsIDs = string.Empty;
            // GoodsTwo, when present, is joined after '@'. The row's GoodsIDs setter splits it
            // back and shows that second part only for goods matching the player's occupation.
            // Example: GoodsOne "a" and GoodsTwo "b" give "a@b".
            if (!string.IsNullOrEmpty(goodsByProperty2))
            {
                itemGoodsIDs = goodsByProperty1 + "@" + goodsByProperty2;
            }
            else
            {
                itemGoodsIDs = goodsByProperty1;
            }
            temp.GoodsIDs = itemGoodsIDs;

            temp.Id = id;
            temp.Need = need;
            // Row index i shows the name of ranking place i + 1, or the Public_None text when no
            // entry has that place.
            temp.RoleName = GetKingNameByPaiHang(i + 1);
            temp.IsInLingqu = isInLingqu;
            UIPanel root = temp.GetComponent<UIPanel>();
            // Unity's object truth test makes Destroy run only when the new row actually has a
            // UIPanel.
            if (root)
            {
                UnityEngine.Object.Destroy(root);
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// state is replaced before InitData so row names use the new ranking. With a null result,
    /// state is left as it was, so names come from the earlier state, and every row is set to
    /// CanNotGain.
    /// </summary>
    public void setBtnState(JieriCZKingData result)
    {
        if (result != null)
        {
            state = result;
            InitData(ThisXmlName);
            setState();//根据玩家的状态设置按钮的状态
        }
        else
        {
            InitData(ThisXmlName);
            setNullState();
        }
    }

    /// <summary>
    /// 根据排行得到角色的名字
    private string GetKingNameByPaiHang(int paiHang)
    {
        // paiHang is the 1-based place; the first entry with that place supplies the name,
        // formatted from its zone ID and role name.
        string result = Global.GetLanguagesByName("Public_None");
        if (state == null)
        {
            return result;
        }
        List<InputKingPaiHangData> list = state.ListPaiHang;
        if (list == null)
        {
            return result;
        }
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i] != null && paiHang == list[i].PaiHang)
            {
                result = Global.FormatRoleName(list[i].MaxLevelRoleZoneID, list[i].MaxLevelRoleName);
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Points listKingPaiHang at state.ListPaiHang for setState. The loop does not stop at a match,
    /// so rank ends as the index of the last entry whose UserID equals the player's.
    /// </summary>
    private bool IsMeByPaiHang()
    {
        bool result = false;
        if (state == null)
        {
            return result;
        }
        listKingPaiHang = state.ListPaiHang;
        if (listKingPaiHang == null)
        {
            return result;
        }
        //循环判断角色是否在排行列表中存在
        for (var i = 0; i < listKingPaiHang.Count; i++)
        {
            if (listKingPaiHang[i] != null && (Global.Data.UserID == listKingPaiHang[i].UserID))
            {
                result = true;
                rank = i;
            }
        }
        return result;
    }
    /// <summary>
    /// 根据玩家的状态设置按钮的状态
    private void setState()
    {
        GCDJieripartChongzhiKingItem tmpItem = null;
        bool haveMe = IsMeByPaiHang();
        if (!haveMe)
        {
            setNullState();
            return;
        }
        // The entry's PaiHang place maps to row myRank - 1. Example: PaiHang 3 selects
        // listItem[2].
        int myRank = listKingPaiHang[rank].PaiHang;
        tmpItem = listItem[myRank - 1];
        tmpItem.AwardGiftGainState = JieriAwardGiftGainState.CanNotGain;
        // Only the player's row can change from CanNotGain: it becomes Gained when state.State is
        // above zero and CanGain when it is zero or below; every other row is set to CanNotGain.
        for (int i = 0; i < listItem.Count; i++)
        {
            if (haveMe && i == myRank - 1)
            {
                if (state.State > 0) //已经领取过奖励
                {
                    tmpItem = listItem[myRank - 1];
                    tmpItem.AwardGiftGainState = JieriAwardGiftGainState.Gained;
                }
                if (state.State <= 0) //没有领取
                {
                    tmpItem = listItem[myRank - 1];
                    tmpItem.AwardGiftGainState = JieriAwardGiftGainState.CanGain;
                }
            }

            if (i != myRank - 1)
            {
                tmpItem = listItem[i];
                tmpItem.AwardGiftGainState = JieriAwardGiftGainState.CanNotGain;
            }
        }
    }
    /// <summary>
    /// 玩家没有充值时
    private void setNullState()
    {
        GCDJieripartChongzhiKingItem tmpItem = null;
        for (int i = 0; i < listItem.Count; i++)
        {
            tmpItem = listItem[i];
            tmpItem.AwardGiftGainState = JieriAwardGiftGainState.CanNotGain;
        }
    }

    //领取成功后
    public void setCompletedInfo(int result, int position)
    {
        // position is the 1-based place of the claimed reward. A negative result leaves the row
        // unchanged; otherwise that row shows as Gained.
        if (result < 0) 
        {
            return;
        }
        GCDJieripartChongzhiKingItem tmpItem = listItem[position - 1];
        tmpItem.AwardGiftGainState = JieriAwardGiftGainState.Gained;
    }
}
