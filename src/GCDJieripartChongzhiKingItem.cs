/*
 * One reward row of the recharge ranking panel: a rank label, the holder's name, the
 * required-recharge text, a list of goods icons, and claim and recharge buttons. Each property
 * setter writes its label or icons at once. ItemCollection is taken from goodList in
 * InitializeComponent, so GoodsIDs can only be set after that has run. GoodsIDs turns a goods
 * string into GGoodIcon entries, and clicking an icon opens its goods tip. AwardGiftGainState
 * decides which buttons, the gained sprite and the requirement text are visible.
 */
using System;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using System.Collections.ObjectModel;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;


public class GCDJieripartChongzhiKingItem : UserControl
{
    public TextBlock labRank = null;
    public TextBlock labName = null;
    public ListBox goodList = null;
    public GButton btnLingqu = null;
    public GButton btnChongzhi = null;
    public TextBlock labNeed = null;
    public UISprite StateSpriteGained = null;
    /// <summary>
    /// Same collection as goodList.ItemsSource; it is cleared and refilled each time GoodsIDs is
    /// set.
    /// </summary>
    private ObservableCollection _ItemCollection = null;
    private int _id = 0;
    private int _need = 0;
    #region 自定义成员变量
    /// <summary>
    /// Copied from the panel and checked when the claim button is clicked.
    /// </summary>
    private bool isInLingqu = true;
    private JieriAwardGiftGainState m_AwardGiftGainState = JieriAwardGiftGainState.CanNotGain;
    private string roleName = string.Empty;
    private string _GoodsIDs = string.Empty;
    #endregion
    public GCDJieripartChongzhiKingItem()
    {
    }
    /// <summary>
    /// Wires the buttons. Recharge opens the recharge window. Claim shows an error message outside
    /// the claim window; otherwise it sends the fetch request with 16 and this row's Id.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        InitTextInPrefabs(); //修改prefabs中Text
        ItemCollection = goodList.ItemsSource;

        btnChongzhi.MouseLeftButtonUp = (s, e) =>
        {
            PlayZone.GlobalPlayZone.ShowChongZhiWindow();       //跳转到充值界面
            GCDDebug.Log("充值界面");
        };

        btnLingqu.MouseLeftButtonUp = (s, e) =>
        {
            if (!IsInLingqu)                    //不在领取时间内
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox,
                    Server.Tools.StringUtil.substitute(Global.GetLang("不在领取时间")), 0, -1, -1, 0);
            }
            else
            {
                GameInstance.Game.SpriteFetchActivityAward(16, this.Id);       //领取奖励
            }
        };
    }

    private void InitTextInPrefabs()
    {
        btnLingqu.Label.text = Global.GetLanguagesByName("GCDJieripartChongzhiKingItem_lq");
        btnChongzhi.Label.text = Global.GetLanguagesByName("GCDJieripartChongzhiKingItem_cz");
    }

    #region 属性
    public bool IsInLingqu
    {
        set
        {
            isInLingqu = value;
        }
        get
        {
            return isInLingqu;
        }
    }
    /// <summary>
    /// Each state sets the visibility of four widgets. CanGain shows the claim button and the
    /// requirement text. CanNotGain swaps the claim button for the recharge button. Gained shows
    /// only the gained sprite. OverTime shows the claim button but disabled.
    /// </summary>
    public JieriAwardGiftGainState AwardGiftGainState
    {
        set
        {
            m_AwardGiftGainState = value;
            switch (m_AwardGiftGainState)
            {
                case JieriAwardGiftGainState.CanGain:
                    btnLingqu.gameObject.SetActive(true);
                    btnChongzhi.gameObject.SetActive(false);
                    StateSpriteGained.gameObject.SetActive(false);
                    labNeed.gameObject.SetActive(true);
                    break;
                case JieriAwardGiftGainState.CanNotGain:
                    btnLingqu.gameObject.SetActive(false);
                    btnChongzhi.gameObject.SetActive(true);
                    StateSpriteGained.gameObject.SetActive(false);
                    labNeed.gameObject.SetActive(true);
                    break;
                case JieriAwardGiftGainState.Gained:
                    btnLingqu.gameObject.SetActive(false);
                    btnChongzhi.gameObject.SetActive(false);
                    StateSpriteGained.gameObject.SetActive(true);
                    labNeed.gameObject.SetActive(false);
                    break;
                case JieriAwardGiftGainState.OverTime:
                    btnLingqu.gameObject.SetActive(true);
                    btnLingqu.isEnabled = false;
                    btnChongzhi.gameObject.SetActive(false);
                    StateSpriteGained.gameObject.SetActive(false);
                    labNeed.gameObject.SetActive(true);
                    break;
            }
        }
        get
        {
            return m_AwardGiftGainState;
        }
    }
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
    /// <summary>
    /// The Id from the Award entry is also displayed as the row's rank number.
    /// </summary>
    public int Id
    {
        set
        {
            _id = value;
            labRank.text = Global.GetColorStringForNGUIText("ffd801", Id.ToString());
        }
        get
        {
            return _id;
        }
    }

    public int Need
    {
        set
        {
            _need = value;
            // The localized GCDJieripartChongzhiKingItem_zdczzs text is used as a format string
            // with Need as its argument.
            labNeed.text = Global.GetColorStringForNGUIText("f2e1bd", string.Format(Global.GetLanguagesByName("GCDJieripartChongzhiKingItem_zdczzs"), Need));
        }
        get
        {
            return _need;
        }
    }
    public string RoleName
    {
        set
        {
            roleName = value;
            labName.text = Global.GetColorStringForNGUIText("6d8599", RoleName);
        }
        get
        {
            return roleName;
        }
    }
    public string GoodsIDs
    {
        set
        {
            _GoodsIDs = value;
            // Setting the property reloads the icons from the new string.
            loadGoodsList(GoodsIDs);
        }
        get
        {
            return _GoodsIDs;
        }
    }
    #endregion
    #region 物品加载

    /// <summary>
    /// 物品列表加载
    /// </summary>
    /// <param name="goodsIDs"></param>
    private void loadGoodsList(string goodsIDs)
    {
        // Icons are cleared first, so an exactly empty string leaves the list empty.
        ItemCollection.Clear();
        if (string.Empty == goodsIDs)
        {
            return;
        }
        else
        {
            // Example: "a" loads a in full; "a@b" loads a in full and b filtered by occupation.
            // Parts after a second '@' are not loaded.
            string[] message = goodsIDs.Split('@');
            if (message.Length == 1)
            {
                loadOtherJiangLiGoodsList(goodsIDs);
            }
            else
            {
                loadOtherJiangLiGoodsList(message[0]);
                loadOtherJiangLiGoodsList(message[1], true);
            }
        }
    }

    /// <summary>
    /// 加载物品信息
    /// </summary>
    /// <param name="goodsStr">以'|'分隔的物品字符串，每个物品含7个以','分隔的字段</param>
    private void loadOtherJiangLiGoodsList(string goodsStr, bool isOcc=false)
    {
        // Each '|'-separated entry must have exactly seven ','-separated fields or it is skipped.
        // Convert.ToInt32 throws FormatException on a non-numeric field.
        string szGiftStr = Server.Tools.StringUtil.trim(goodsStr);
        if (string.IsNullOrEmpty(szGiftStr))
            return;
        string[] str1Array = szGiftStr.Split('|');	//将物品字段分开
        if (str1Array.Length <= 0)
            return;
        string[] str2Array = null;
        GoodsData goods = null;
        // With isOcc set, entries whose goods occupation differs from the player's original
        // occupation are skipped.
        int occ = Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
        for (int k = 0; k < str1Array.Length; k++)
        {
            str2Array = str1Array[k].Split(',');	//将物品字段中包含的属性分开
            if (str2Array.Length != 7)
            {
                continue;
            }
            if (isOcc && Global.GetGoodsOccByID(Convert.ToInt32(str2Array[0])) != occ)
            {
                continue;
            }
            // Field 0 is the goods ID. The other fields are passed in the order 3, 4, 6, 5, 2, 1,
            // with 6 as the enhancement level and 5 as the star count per the inline notes.
            goods = Global.GetDummyGoodsDataGCD(
                   Convert.ToInt32(str2Array[0]),
                   Convert.ToInt32(str2Array[3]),
                   Convert.ToInt32(str2Array[4]),
                   Convert.ToInt32(str2Array[6]),//qianghualevel
                   Convert.ToInt32(str2Array[5]),//zhanxingstar
                   Convert.ToInt32(str2Array[2]),
                   Convert.ToInt32(str2Array[1]),
                   0,
                   null,
                   "1900-01-01 12:00:00",
                   "1900-01-01 12:00:00");
            addGoodsIcon(goods);
        }
        // The collection is asked to refresh once, after all entries are added.
        ItemCollection.DelayUpdate();
    }

    /// <summary>
    /// Goods with no ConfigGoods entry get no icon. grayShow only changes the second ImageURL
    /// argument; no caller here passes it, so it stays false.
    /// </summary>
    private void addGoodsIcon(GoodsData gd, bool grayShow = false)
    {
        GoodVO goodsXml = ConfigGoods.GetGoodsXmlNodeByID(gd.GoodsID);

        if (goodsXml != null)
        {
            string imgurl = AldaRix.GameFramework.Logic.Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(goodsXml), "NetImages/GameRes/");
            string szBackName = "bagGrid4_bak";
            GGoodIcon icon = U3DUtils.NEW<GGoodIcon>();
            icon.Width = 78;
            icon.Height = 78;
            icon.BackSpriteName0 = szBackName;
            icon.TipType = 1;
            icon.ItemCategory = goodsXml.Categoriy;
            icon.ItemCode = gd.GoodsID;
            icon.ItemObject = gd;
            icon.BoxTypes = -1;
            if (!grayShow)
            {
                icon.BodyURL = new ImageURL(imgurl, false, 0);
            }
            else
            {
                icon.BodyURL = new ImageURL(imgurl, true, 0);
            }
            bool canUse = Global.CanUseGoods(gd.GoodsID, false, true);
            Super.InitGoodsGIcon(icon, gd, canUse, IconTextTypes.Qianghua);
            ItemCollection.Add(icon);
            icon.gameObject.AddComponent<UIDragPanelContents>();
            // Each icon's click goes to MouseLeftButtonUp below, which finds the icon and its
            // GoodsData and opens the goods tip.
            icon.addEventListener("click", this.MouseLeftButtonUp);
        }
    }
    /// <summary>
    /// Ignores clicks whose target has no GGoodIcon or whose ItemObject is not GoodsData.
    /// </summary>
    private void MouseLeftButtonUp(MouseEvent evt)
    {
        GGoodIcon sender = U3DExt.SafeGetComponent<GGoodIcon>(evt.target);
        if (null == sender)
        {
            return;
        }
        GoodsData gd = sender.ItemObject as GoodsData;
        if (gd == null)
        {
            return;
        }

        GTipServiceEx.ShowTip(sender, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, gd);
    }
    #endregion
    /// <summary>
    /// ShowModalDialog and CloseModalDialog show and hide the shared network-waiting indicator as a
    /// pair.
    /// </summary>
    public void ShowModalDialog()
    {
        Super.ShowNetWaiting(string.Empty);
    }
	public void CloseModalDialog()
	{
        Super.HideNetWaiting();
	}
}
