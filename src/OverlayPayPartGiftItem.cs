/*
 * Defines the three claim states of a reward row and the row control itself, which shows a
 * condition text, a claim or recharge button, a claimed marker and a strip of goods icons. Setting
 * GiftGainState switches which widgets are visible and what the button says. The button handler
 * reads the same state to choose between opening the recharge window and sending a claim request.
 * The icon strip is parsed from GoodsList, and each icon's goods data is kept in m_LstGoodsData so
 * a click on the icon can find it again and show a tooltip.
 */
using AldaRix.GameEngine.Data;
using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Tools;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;

/// <summary>
/// Member order gives the values 0, 1 and 2, which do not match the server codes the panel maps: 0
/// becomes CanGain and 1 becomes Gained.
/// </summary>
public enum OverlayPayGiftGainState
{ 
    CanGain,//能领取
    CanNotGain,//能充值
    Gained,//已领取
}
public class OverlayPayPartGiftItem : UserControl
{ 
    public GTextBlockOutLine m_TiaoJian = null;
    
    public GButton m_BtnLingJiang = null;
    
    public UISprite m_SpriteState = null;

    public ListBox m_ListWuPin = new ListBox();
    /// <summary>
    /// Items source of m_ListWuPin, captured in InitializeComponent; LoadGoodsList clears it
    /// without a check, so m_ListWuPin must be set before goods are loaded.
    /// </summary>
    public ObservableCollection _ItemCollection = null;
   
    public int ID = -1;
    
    public UISprite Bak = null;
    
    private OverlayPayGiftGainState m_GiftGainState = OverlayPayGiftGainState.CanNotGain;
    
    /// <summary>
    /// Goods data behind the icons, appended in AddGoodsIcon and searched by GetGoodsDataByID when
    /// an icon is clicked.
    /// </summary>
    private List<GoodsData> m_LstGoodsData = new List<GoodsData>();
    
    public DPSelectedItemEventHandler DPSelectedItem;
    
    public UILabel m_LabButtonName = null;

    public int m_nEventID = 0;

    private int TiaoJianValueInstance = 0;

    public int mojing;

    public int bindMoney;
    
    public OverlayPayPartGiftItem()
    {
    }

    /// <summary>
    /// Wires the claim button, which records the row ID even when disabled. In CanNotGain it closes
    /// this window and opens recharge; otherwise it sends a claim for ID with 61 only when more
    /// than one bag slot is free, and shows a bag-full hint if not. Gained never gets that far,
    /// since that state disables the button. Setting CanNotGain at the end applies the initial
    /// widget layout.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        
        if(null != m_ListWuPin)
        {
            _ItemCollection = m_ListWuPin.ItemsSource;
        }
        
        if(null != m_BtnLingJiang)
        {
            m_BtnLingJiang.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((s, e) =>
            {
                m_nEventID = this.ID;
                GCDDebug.Log("m_BtnLingJiang:" + m_nEventID);
                if (!this.m_BtnLingJiang.isEnabled)
                {
                    return;
                }
                if (this.m_GiftGainState == OverlayPayGiftGainState.CanNotGain)
                {
                    PlayZone.GlobalPlayZone.CloseXianShiHudongWindow();
                    PlayZone.GlobalPlayZone.ShowChongZhiWindow();
                }
                else
                {
                    if (Global.GetBaoGuoSpaceCount() > 1)
                    {
                        GameInstance.Game.SpriteXianShiHuoDongLingQu(61, ID);
                    }
                    else
                    {
                        Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("Public_ReceiveFailBagInsufficientSpace")), 10, 3);
                    }
                }
            });
        }

        this.GiftGainState = OverlayPayGiftGainState.CanNotGain;
    }
    
    public OverlayPayGiftGainState GiftGainState
    {
        get { return m_GiftGainState; }
        // Needs m_BtnLingJiang, m_SpriteState and m_TiaoJian assigned, as they are used without
        // null checks; only the caption label is optional. CanGain and CanNotGain show the same
        // widgets and differ only in caption, while Gained hides the button and condition and
        // shows the state sprite.
        set
        {
           
            m_GiftGainState = value;
            switch (m_GiftGainState)
            {
                case OverlayPayGiftGainState.CanGain:
                    this.m_BtnLingJiang.isEnabled = true;
                    this.m_BtnLingJiang.gameObject.SetActive(true);
                    this.m_SpriteState.gameObject.SetActive(false);
                    this.m_TiaoJian.gameObject.SetActive(true);
                    if (m_LabButtonName != null)
                    {
                        m_LabButtonName.text = Global.GetLanguagesByName("Public_Receive");
                    }
                    
                    break;
                case OverlayPayGiftGainState.CanNotGain:
                    this.m_BtnLingJiang.isEnabled = true;
                    this.m_BtnLingJiang.gameObject.SetActive(true);
                    this.m_SpriteState.gameObject.SetActive(false);
                    this.m_TiaoJian.gameObject.SetActive(true);

                    if (m_LabButtonName != null)
                    {
                        m_LabButtonName.text = Global.GetLanguagesByName("Public_Recharge");
                    }

                    break;
                case OverlayPayGiftGainState.Gained:
                    this.m_BtnLingJiang.isEnabled = false;
                    this.m_BtnLingJiang.gameObject.SetActive(false);
                    this.m_SpriteState.gameObject.SetActive(true);
                    this.m_TiaoJian.gameObject.SetActive(false);

                    if (m_LabButtonName != null)
                    {
                        m_LabButtonName.text = Global.GetLanguagesByName("Public_AlreadyGet");
                    }

                    break;
                default:
                    break;
            }

        }
    }

    public string TiaoJian
    {
        get
        {
            return this.m_TiaoJian.text;
        }
        set
        {
            // Null or empty hides the condition widget rather than showing a blank text.
            if (value == null || value == string.Empty)
            {
                this.m_TiaoJian.Visibility = false;
                this.m_TiaoJian.text = string.Empty;
            }
            else
            {
                this.m_TiaoJian.Visibility = true;
                this.m_TiaoJian.text = value;
            }
        }
    }

    public int TiaoJianValue
    {
        get
        {
            return TiaoJianValueInstance;
        }
        set
        {
           TiaoJianValueInstance = value;
        }
    }
    
    public ObservableCollection ItemCollection
    {
        get { return _ItemCollection; }
        set { _ItemCollection = value; }
    }
    private string _GoodsList = string.Empty;
    
    public string GoodsList
    {
        get { return _GoodsList; }
        set { _GoodsList = value; }
    }
    
    #region 设置物品信息
    
    /// <summary>
    /// Clears the icons, then rebuilds them from the GoodsList property, so set GoodsList before
    /// calling.
    /// </summary>
    public void LoadGoodsList(string goodsList, int moJing, int bindMoney)
    {
        this.ItemCollection.Clear();
        LoadOtherJiangLiGoodsList(moJing, bindMoney);
    }
    
    private void LoadOtherJiangLiGoodsList(int moJing, int bindMoney)
    {
        string str = StringUtil.trim(_GoodsList);
        
        if (string.IsNullOrEmpty(str))
            return;
        string[] attrStr = str.Split('|');
        if (attrStr.Length <= 0)
            return;
        string[] array2 = null;
        for (int i = 0; i < attrStr.Length; i++)
        {
            // Entries are separated by '|', and each needs exactly seven comma fields in the order
            // of AddGoodsIcon's parameters; other entries are skipped, and a non-numeric field
            // makes Convert.ToInt32 throw. Example: "1001,2,1,0,0,0,0" adds goods 1001 with count
            // 2 and binding 1.
            array2 = attrStr[i].Split(',');
            if (array2.Length != 7)
                continue;
            this.AddGoodsIcon(
                Convert.ToInt32(array2[0]),
                Convert.ToInt32(array2[1]),
                Convert.ToInt32(array2[2]),
                Convert.ToInt32(array2[3]),
                Convert.ToInt32(array2[4]),
                Convert.ToInt32(array2[5]),
                Convert.ToInt32(array2[6])
                );
        }
        // Icons are added with AddNoUpdate, so this single DelayUpdate refreshes the list once
        // after the loop; a blank GoodsList returns before reaching it.
        this.ItemCollection.DelayUpdate();
    }
    
    /// <summary>
    /// Linear search that returns the first match; IDs of zero or below always give null.
    /// </summary>
    private GoodsData GetGoodsDataByID(int nID)
    {
        if (0 < nID && m_LstGoodsData != null)
        {
            for (int i = 0; i <m_LstGoodsData.Count; i++)
            {
                if (nID == m_LstGoodsData[i].GoodsID)
                {
                    return m_LstGoodsData[i];
                }
            }
        }
        return null;
    }
    
    private void AddGoodsIcon(int goodsID, int gcount, int binding,
        int forgeLevel, int zhuijiaLevel = 0,
        int lucky = 0, int zhuoyueIndex = 0)
    {
      
        // Goods without a config entry add no icon and no data.
        GoodVO good = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
        GGoodIcon icon = null;
        if (good != null)

        {
            GoodsData info = Global.GetDummyGoodsDataGCD(goodsID, forgeLevel,
                zhuijiaLevel, zhuoyueIndex, lucky, binding,
                gcount, 0, null, "1900-01-01 12:00:00", "1900-01-01 12:00:00");
            int category = good.Categoriy;
            string imageURL = Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(good), string.Empty);
            //职业道具只能够本职业玩家看到
            int occ = Global.GetGoodsOccByID(goodsID);
            if ((occ != -1) && ((occ) != Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation)))
            {
                return;
            }
            if (info != null)
            {
                icon = U3DUtils.NEW<GGoodIcon>();
                icon.GoodsID = info.GoodsID;
                icon.Width = 78;
                icon.Height = 78;
                icon.ItemCategory = category;
                icon.ItemObject = info;
                icon.isAutoSize = true;
                icon.BackSpriteName0 = "bagGrid2_bak";
                icon.BodyURL = new ImageURL(StringUtil.substitute("NetImages/GameRes/{0}", imageURL), false);

                // Only the depth of the binding marker changes, to -2.1; x and y stay where they
                // were.
                icon.BindingSprite.transform.localPosition = new Vector3(icon.BindingSprite.transform.localPosition.x, icon.BindingSprite.transform.localPosition.y, -2.1f);
                //品质图片去掉
                icon.BackgroundSprite0.gameObject.SetActive(false);

                icon.Tip = Global.GetGoodsNameByID(info.GoodsID, false);


                bool canBeUsed = false;
                if (Global.CanUseGoods(info.GoodsID, false, true))
                {
                    canBeUsed = true;
                }
                Super.InitGoodsGIcon(icon, info, canBeUsed, IconTextTypes.Qianghua);
            }
            else
            {
                // Without goods data the entry still gets an empty framed icon, so it keeps its
                // slot in the strip.
                icon = U3DUtils.NEW<GGoodIcon>();
                icon.Width = 78;
                icon.Height = 78;
                icon.BackSpriteName0 = "bagGrid2_bak";
            }


            this.ItemCollection.AddNoUpdate(icon);
            icon.gameObject.AddComponent<UIDragPanelContents>();

            // Appended even when info is null, in the same order as the icons.
            m_LstGoodsData.Add(info);

            // A click on the icon opens its goods tooltip through MouseLeftButtonUp.
            icon.addEventListener("click", new MouseEventHandler(MouseLeftButtonUp));
        }
    }
    
    private void MouseLeftButtonUp(MouseEvent evt)
    {
        GGoodIcon gg = U3DExt.SafeGetComponent<GGoodIcon>(evt.target);
        if (null == gg)
        {
            return;
        }
      
        string nId = Convert.ToString(gg.GoodsID);

        if (string.Empty == nId)
        {
            return;
        }

        int nTapIndex = Convert.ToInt32(nId);

        // Only goods IDs greater than 1 open a tooltip. The data shown is the record kept when the
        // icon was built, found by goods ID, so two entries with the same goods ID in one row both
        // show the first one's data.
        if (1 < nTapIndex)
        {
            GoodsData goodsData = GetGoodsDataByID(nTapIndex);

            // Cleared before every tip, which is shown with the SysGifts owner type.
            GTipServiceEx.SelfBagOnly = false;
            if (goodsData != null)
            {
                GTipServiceEx.ShowTip(gg, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, goodsData);
            }
        }
    }
    
    /// <summary>
    /// Builds a count-only icon from an icon code, with the count as second text moved to depth
    /// -0.1. It gets no click listener and no goods data.
    /// </summary>
    private void AddMoJingOrBindMoneyIcon(int count, string iconCode)
    {
        GGoodIcon icon = U3DUtils.NEW<GGoodIcon>();
        icon.Width = 78;
        icon.Height = 78;
        icon.isAutoSize = true;
        icon.BackSpriteName0 = "bagGrid2_bak";
        string imageURL = Super.GetGoodsImageURLFromIconCode(iconCode, string.Empty);
        icon.BodyURL = new ImageURL(StringUtil.substitute("NetImages/GameRes/{0}", imageURL), false);
        icon.SText = count.ToString();
        var v = icon.SecondText.transform.localPosition;
        icon.SecondText.transform.localPosition = new Vector3(v.x, v.y, -0.1f);
        icon.BackSpriteName1 = "iconState_zuoyueNone";
        icon.BackgroundSprite0.gameObject.SetActive(false);
        this.ItemCollection.AddNoUpdate(icon);
        icon.gameObject.AddComponent<UIDragPanelContents>();
    }
    #endregion
}
