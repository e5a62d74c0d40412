/*
 * Shows a holiday gift-pack activity panel driven by an XML string assigned to ThisXmlName.
 * Assigning it parses the activity dates, description and reward goods into the text blocks and
 * the goods list, works out whether the claim window is open, and then queries the server. The
 * server's reply is passed to setCompletedInfo, which shows either the claim button or the
 * already-claimed sprite. InitializeComponent must run first, because it binds ItemCollection to
 * the list that the goods loading clears and fills.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using ProtoBuf;
using System.Xml.Linq;
using UnityEngine;

public class GCDJieRipartLibao : UserControl
{
    public TextBlock huodongStartime;
    public TextBlock huodongEndtime;
    public TextBlock lingquStarttime;
    public TextBlock lingquEndtime;
    public ListBox goodlist;
    public TextBlock descText;
    public GButton lingquBtn;
    public UISprite SprYilingqu;

    private DateTime startTime;
    private DateTime endTime;
    private string startTimeStr;
    private string endTimeStr;
    private string awardStartStr;
    private string awardEndStr;
    /// <summary>
    /// Stays true until ThisXmlName is set, then holds whether the current time is inside the award
    /// start and end strings.
    /// </summary>
    private bool isInTime = true;
    /// <summary>
    /// Holds the goods list's ItemsSource, so icons added here appear in goodlist.
    /// </summary>
    private ObservableCollection _ItemCollection = null;
    private string thisXmlName = string.Empty;

    public GCDJieRipartLibao()
        : base()
    {

    }

    public ObservableCollection ItemCollection
    {
        get
        {
            return this._ItemCollection;
        }
        set
        {
            this._ItemCollection = value;
        }
    }
    protected override void InitializeComponent()
    {
        base.InitializeComponent();

        ItemCollection = goodlist.ItemsSource;
        lingquBtn.MouseLeftButtonUp = (s, e) =>
        {
            if (!lingquBtn.isEnabled)
                return;
            GameInstance.Game.SpriteFetchActivityAward((int)ActivityTypes.eActivity_JieRiDaLiBao, 0);
        };
    }

    public string ThisXmlName
    {
        get
        {
            return this.thisXmlName;
        }
        set
        {
            this.thisXmlName = value;
            //解析XML，初始化数据
            InitData(this.ThisXmlName);
            // This must follow InitData, because InitData fills the award start and end strings
            // that the range check reads.
            this.isInTime = Global.InLimitTimeRange(this.awardStartStr, this.awardEndStr);
            //发送请求
            GameInstance.Game.SpriteQueryJieriDaLiBao();
        }
    }

    //解析XML，初始化数据
    private void InitData(string strXML)
    {
        // The XML is read from ThisXmlName, which the setter assigns just before calling this.
        XElement _element = XElement.Parse(this.ThisXmlName);
        if (_element == null)
            return;
        //活动信息
        List<XElement> _activitys = Global.GetXElementList(_element, "Activities");
        // Only the first Activities element is used; any others are ignored.
        XElement _activityElement = _activitys[0];
        if (_activityElement == null)
            return;
        int actionType = Global.GetXElementAttributeInt(_activityElement, "ActivityType");
        string fromDate = Global.GetXElementAttributeStr(_activityElement, "FromDate");
        string toDate = Global.GetXElementAttributeStr(_activityElement, "ToDate");
        string awardStartData = Global.GetXElementAttributeStr(_activityElement, "AwardStartDate");
        string awardEndDate = Global.GetXElementAttributeStr(_activityElement, "AwardEndDate");

        //活动开始时间
        this.startTimeStr = fromDate;
        //活动结束时间
        this.endTimeStr = toDate;
        //领取开始时间
        this.awardStartStr = awardStartData;
        //领取结束时间
        this.awardEndStr = awardEndDate;
        //显示活动开始时间
        this.huodongStartime.text = Global.GetColorStringForNGUIText(
             "e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_hdsj"),
             "ffffff", this.startTimeStr);
        //显示活动结束时间
        this.huodongEndtime.text = Global.GetColorStringForNGUIText(
              "e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_zhi"),
              "ffffff", this.endTimeStr);
        //显示领取开始时间
        this.lingquStarttime.text = Global.GetColorStringForNGUIText(
         "e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_lqsj"),
         "ffffff", this.awardStartStr);
        //显示领取结束时间
        this.lingquEndtime.text = Global.GetColorStringForNGUIText(
              "e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_zhi"),
              "ffffff", this.awardEndStr);

        //活动内容
        List<XElement> _gifts = Global.GetXElementList(_element, "GiftList");
        XElement _giftsElement = _gifts[0];
        if (_giftsElement == null)
            return;
        string Description = Global.GetXElementAttributeStr(_giftsElement, "Description");
        //设置描述
        this.descText.text = Global.GetColorStringForNGUIText(
             "e3b36c", Global.GetLanguagesByName("GCDJieripartChongzhiKing_hdnr"),
             "ffffff", Description);

        //物品列表
        List<XElement> _awards = Global.GetXElementList(_element, "Award");
        XElement _awardElement = _awards[0];
        if (_awardElement == null)
            return;
        string goodsOne = Global.GetXElementAttributeStr(_awardElement, "GoodsOne");
        string goodsTwo = Global.GetXElementAttributeStr(_awardElement, "GoodsTwo");
        // When there is a second goods string it is joined after the first with '@', which
        // loadGoodsList splits on to load the second part with the occupation filter.
        string _goodlist = string.Empty;
        if (!string.IsNullOrEmpty(goodsTwo))
        {
            _goodlist = goodsOne + "@" + goodsTwo;
        }
        else
        {
            _goodlist = goodsOne;
        }
        this.loadGoodsList(_goodlist);
        //隐藏按钮
        this.lingquBtn.gameObject.SetActive(false);
    }

    public void setCompletedInfo(int result)
    {
        // Outside the claim window nothing changes, so the button that InitData hid stays hidden.
        if (!isInTime)
        {
            return;
        }
        // A positive result hides the button and shows the claimed sprite; zero or less enables
        // and shows the button.
        if (result > 0)
        {
            this.lingquBtn.gameObject.SetActive(false);
            this.SprYilingqu.gameObject.SetActive(true);
        }
        else
        {
            this.lingquBtn.isEnabled = true;
            this.lingquBtn.gameObject.SetActive(true);
            this.SprYilingqu.gameObject.SetActive(false);
        }
    }

    //加载物品列表
    private void loadGoodsList(string goodsIDs)
    {
        this.ItemCollection.Clear();
        if (string.Empty == goodsIDs)
            return;
        // The first segment is loaded for every role, and the second is filtered to the player's
        // base occupation. A string without '@' is loaded whole. Segments after the second are
        // ignored.
        string[] _list = goodsIDs.Split('@');
        if (_list.Length == 1)
        {
            loadOtherJiangLiGoodsList(goodsIDs);
        }
        else
        {
            loadOtherJiangLiGoodsList(_list[0]);
            loadOtherJiangLiGoodsList(_list[1], true);
        }
    }

    #region 加载物品

    private void loadOtherJiangLiGoodsList(string goodsStr, bool isOcc = false)
    {
        string tmpConfig = StringUtil.trim(goodsStr);
        if (string.IsNullOrEmpty(tmpConfig)) return;

        // Entries are separated by '|' and fields by ','. An entry such as "1001,2,0,0,0,0,1" has
        // seven fields and is built; "1001,2" is skipped.
        string[] goods = tmpConfig.Split('|');
        if (goods.Length <= 0) return;

        string[] tmpGoods = null;
        GoodsData gd = null;

        // The role's occupation is reduced to its original ID once, so it can be compared with
        // each item's occupation in the filtered segment.
        int tmpOcc = Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);

        for (int i = 0; i < goods.Length; ++i)
        {
            tmpGoods = goods[i].Split(',');
            if (tmpGoods.Length != 7) continue;
            // Field 0 is the goods ID, used both for the occupation check and as the first
            // argument below.
            if (isOcc && Global.GetGoodsOccByID(Convert.ToInt32(tmpGoods[0])) != tmpOcc) continue;

            // The seven fields are passed out of order: 0, 3, 4, 6, 5, 2, 1. The two date
            // arguments are fixed literals.
            gd = Global.GetDummyGoodsDataGCD(Convert.ToInt32(tmpGoods[0]), Convert.ToInt32(tmpGoods[3]), Convert.ToInt32(tmpGoods[4]),
                Convert.ToInt32(tmpGoods[6]), Convert.ToInt32(tmpGoods[5]), Convert.ToInt32(tmpGoods[2]), Convert.ToInt32(tmpGoods[1]), 0, null,
                "1900-01-01 12:00:00", "1900-01-01 12:00:00");

            addGoodsIcon(gd);
        }

        // Refresh is requested once per segment, after all of its icons have been added.
        this.ItemCollection.DelayUpdate();
    }

    private void addGoodsIcon(GoodsData gd, bool grayShow = false)
    {
        // Goods with no config entry add no icon and are silently dropped.
        GoodVO tmpGoodXml = ConfigGoods.GetGoodsXmlNodeByID(gd.GoodsID);
        if (tmpGoodXml != null)
        {
            string goodsImgUrl = Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(tmpGoodXml));
            string backImage = "bagGrid4_bak";

            GGoodIcon icon = U3DUtils.NEW<GGoodIcon>();
            icon.Width = 78;
            icon.Height = 78;
            icon.BackSpriteName0 = backImage;
            icon.TipType = (int)TipTypes.GoodsText;
            icon.ItemCategory = tmpGoodXml.Categoriy;
            icon.ItemCode = gd.GoodsID;
            icon.ItemObject = gd;
            icon.BoxTypes = -1;
            icon.MouseLeftButtonUp = (s, e) =>
            {
                GTipServiceEx.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, gd);
            };

            // grayShow is passed as the image URL's second flag; every call here uses the default
            // false.
            if (!grayShow)
            {
                icon.BodyURL = new AldaRix.GameEngine.SilverLight.ImageURL(goodsImgUrl, false);
            }
            else
            {
                icon.BodyURL = new AldaRix.GameEngine.SilverLight.ImageURL(goodsImgUrl, true);
            }

            bool bUsable = Global.CanUseGoods(gd.GoodsID, false, true);
            Super.InitGoodsGIcon(icon, gd, bUsable);

            this.ItemCollection.Add(icon);
            // Lets dragging on an icon scroll the containing panel.
            icon.gameObject.AddComponent<UIDragPanelContents>();
            // The "click" listener and the MouseLeftButtonUp delegate above both open the same
            // goods tip.
            icon.addEventListener("click", MouseLeftButtonUp);
        }
    }

    private void MouseLeftButtonUp(MouseEvent evt)
    {
        // The icon is resolved from the event target, and the tip is shown only when its
        // ItemObject holds GoodsData.
        GGoodIcon icon = evt.target.SafeGetComponent<GGoodIcon>();
        if (null == icon)
        {
            return;
        }
        GoodsData item = (icon.ItemObject as GoodsData);
        if (item == null)
        {
            return;
        }
        GTipServiceEx.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, item);

    }
    #endregion
}
