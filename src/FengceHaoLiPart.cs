/*
 * Shows two closed-beta reward panels: a login reward read from LoginEvent.Xml and a level reward
 * read from LevelEvent.Xml, each with award icons, condition text, a claim button and a claimed
 * marker. The host calls initDate(type) to load a config, fill the icon list and ask the server
 * for status. It then feeds server data into setDate, which sets the button state, and claim
 * results into lingqu. Data of type 1 drives the second set of widgets (tiaojian2, goodsBox2,
 * lingquBtn2) and type 2 drives the first set, while initDate's type 1 fills the first set.
 */
using System;
using UnityEngine;
using AldaRix.GameEngine.Data;
using System.Collections.Generic;
using System.Xml.Linq;
using Server.Data;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// Both sections share the startTime/endTime labels, so whichever setDate call comes last sets the
/// shown times.
/// </summary>
public class FengceHaoLiPart:UserControl {

    public UILabel startTime;
    public UILabel endTime;
    /// <summary>
    /// tiaojian1 and tiaojian11 take the two comma-separated parts of a type-2 condition; tiaojian2
    /// takes a type-1 condition whole.
    /// </summary>
    public UILabel tiaojian1;
    public UILabel tiaojian11;
    public UILabel tiaojian2;

    public ListBox goodsBox1;
    public ListBox goodsBox2;

    public GButton lingquBtn1;
    public GButton lingquBtn2;

    /// <summary>
    /// A claimed marker that is shown in place of its claim button once the reward is taken.
    /// </summary>
    public UISprite lingquState1;
    public UISprite lingquState2;

    /// <summary>
    /// Holds the entries parsed by initDate; only element 0 is read, for its Award. Each initDate
    /// call appends again, because only InitializeComponent clears these lists.
    /// </summary>
    private List<fengcehuodongServerDate> hudongDate1 = new List<fengcehuodongServerDate>();
    private List<fengcehuodongServerDate> hudongDate2 = new List<fengcehuodongServerDate>();

    /// <summary>
    /// Section roots start hidden in InitializeComponent; initDate shows the one it loaded.
    /// </summary>
    public GameObject huodongTime;
    public GameObject huodongLevel;

	/// <summary>
	/// Set by initDate. The button handler reads this field when it is clicked, so assigning it
	/// after InitializeComponent still takes effect.
	/// </summary>
	public AldaRix.GameFramework.Logic.DPSelectedItemEventHandler DPSelectedItem1;
    /// <summary>
    /// Points at goodsBox1's ItemsSource; setDate relies on initDate having set it before its Clear
    /// call.
    /// </summary>
    private ObservableCollection m_ListWuPinObC1;

    public AldaRix.GameFramework.Logic.DPSelectedItemEventHandler DPSelectedItem2;
    private ObservableCollection m_ListWuPinObC2;

    /// <summary>
    /// Each button forwards its click to the matching DPSelectedItem delegate with ID 0. Both
    /// sections start hidden.
    /// </summary>
    protected override void InitializeComponent()
    {
        if (null != hudongDate1)
        {
            hudongDate1.Clear();
        }

        if (null != hudongDate2)
        {
            hudongDate2.Clear();
        }

        if (null != lingquBtn1)
        {
            lingquBtn1.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                this.DPSelectedItem1(this, new AldaRix.GameFramework.Logic.DPSelectedItemEventArgs { ID = 0 });

            };

        }

        if (null != lingquBtn2)
        {
            lingquBtn2.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                this.DPSelectedItem2(this, new AldaRix.GameFramework.Logic.DPSelectedItemEventArgs { ID = 0 });

            };
        }

        huodongTime.gameObject.SetActive(false);
        huodongLevel.gameObject.SetActive(false);
      
    }

    /// <summary>
    /// Type 1 loads the login config into the first widget set and queries activity 52. Type 2
    /// loads the level config into the second set and queries activity 53. Any other value does
    /// nothing. A missing XML file or Config list makes it return before anything is shown.
    /// </summary>
    public void initDate(int type)
    {
        if (type == 1)
        {
           

            XElement xml = AldaRix.GameEngine.Logic.Global.GetGameResXml("LoginEvent.Xml");
            if (null == xml)
            {
                return;
            }

            // Takes every child element of Config. For type 1 the condition comes from its
            // FromDate attribute, and state starts at "0".
            List<XElement> list = AldaRix.GameEngine.Logic.Global.GetXElementList(AldaRix.GameEngine.Logic.Global.GetXElement(xml, "Config"), "*");
            if (null == list)
            {
                return;
            }

            int m = list.Count;

            for (int n = 0; n < m; n++)
            {
                fengcehuodongServerDate hddate = new fengcehuodongServerDate();
                hddate.type = 1;//通过type 来标记是封测活动1 
                hddate.state = "0";

                hddate.condition = AldaRix.GameEngine.Logic.Global.GetXElementAttributeStr(list[n], "FromDate");

                hddate.Award = AldaRix.GameEngine.Logic.Global.GetXElementAttributeStr(list[n], "Award");

                hudongDate1.Add(hddate);
            }

           

            // Only the first config entry's Award is shown, so at least one entry is needed here.
            m_ListWuPinObC1 = goodsBox1.ItemsSource;
            AddIconToList(ref m_ListWuPinObC1, hudongDate1[0].Award, true);
           
            // A claim goes ahead only if free bag slots strictly exceed the number of icons shown.
            // For example, 3 icons need at least 4 free slots; otherwise a hint text is shown
            // instead.
            DPSelectedItem1 = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                if(AldaRix.GameEngine.Logic.Global.GetBaoGuoSpaceCount() > m_ListWuPinObC1.Count){
                    AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetActivityAwardCmd(52,0);
                
                    AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetHuodongTipsInfoCmd(25011);
                }else{
                    AldaRix.GameFramework.Logic.Super.HintMainText(AldaRix.GameEngine.Logic.Global.GetLang(AldaRix.GameEngine.Logic.Global.GetLanguagesByName("public_LQSBBBKJBZ")), 10, 3);
                }
            
            
                
            };

            // The button stays disabled until setDate reports state 2.
            lingquBtn1.GetComponent<GButton>().isEnabled = false;

            huodongTime.gameObject.SetActive(true);

            // Removes items from index Count-1 down to index 5, which keeps five icons. For
            // example, 7 icons lose indices 6 and 5. The claim check above uses the count left
            // after this trim.
            if(null != m_ListWuPinObC1 && m_ListWuPinObC1.Count > 4){//安全起见，删除超出的
                for (int i = m_ListWuPinObC1.Count - 1; i > 4; --i)  
                {
                    m_ListWuPinObC1.RemoveAt(i);
                }  
            }
            

            // The reply to this query is expected to reach setDate, which updates the button and
            // icons.
            AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetKaifuHuoDongInfoCmd(52);



        }
        else if (type == 2)
        {
           

            // Mirrors the type 1 branch for the second widget set. It reads the condition from the
            // Level attribute and uses activity 53.
            XElement xml = AldaRix.GameEngine.Logic.Global.GetGameResXml("LevelEvent.Xml");
            if (null == xml)
            {
                return;
            }

            List<XElement> list = AldaRix.GameEngine.Logic.Global.GetXElementList(AldaRix.GameEngine.Logic.Global.GetXElement(xml, "Config"), "*");
            if (null == list)
            {
                return;
            }

            int m = list.Count;

            for (int n = 0; n < m; n++)
            {
                fengcehuodongServerDate hddate = new fengcehuodongServerDate();
                hddate.type = 2;//通过type 来标记是封测活动2 
                hddate.state = "0";

                hddate.condition = AldaRix.GameEngine.Logic.Global.GetXElementAttributeStr(list[n], "Level");

                hddate.Award = AldaRix.GameEngine.Logic.Global.GetXElementAttributeStr(list[n], "Award");

                hudongDate2.Add(hddate);
            }

           
            m_ListWuPinObC2 = goodsBox2.ItemsSource;

            AddIconToList(ref m_ListWuPinObC2, hudongDate2[0].Award, true);


            lingquBtn2.GetComponent<GButton>().isEnabled = false;

            DPSelectedItem2 = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                // Uses the same bag-space rule as the first handler: free slots must exceed the
                // icon count.
                if(AldaRix.GameEngine.Logic.Global.GetBaoGuoSpaceCount() > m_ListWuPinObC2.Count){
                    AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetActivityAwardCmd(53,0);
                    AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetHuodongTipsInfoCmd(25011);
                }else{
                    AldaRix.GameFramework.Logic.Super.HintMainText(AldaRix.GameEngine.Logic.Global.GetLang(AldaRix.GameEngine.Logic.Global.GetLanguagesByName("public_LQSBBBKJBZ")), 10, 3);
                }
               
            };

            if(null != m_ListWuPinObC2 && m_ListWuPinObC2.Count > 4){//安全起见，删除超出的
                for (int i = m_ListWuPinObC2.Count - 1; i > 4; --i)  
                {
                    m_ListWuPinObC2.RemoveAt(i);
                }  
            }
            

            AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetKaifuHuoDongInfoCmd(53);
            huodongLevel.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// typ 2 acts on the first widget set and typ 1 on the second. state "1" swaps the button for
    /// the claimed marker, and "0" shows the cannot-claim hint. A state that is not numeric makes
    /// Convert.ToInt32 throw.
    /// </summary>
    public void lingqu(int typ, string state)
    {
        if (typ == 2 && Convert.ToInt32(state) == 1)
        {
            lingquBtn1.gameObject.SetActive(false);
            lingquState1.gameObject.SetActive(true);
        }
        else if (typ == 2 && Convert.ToInt32(state) == 0)
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(AldaRix.GameEngine.Logic.Global.GetLang(AldaRix.GameEngine.Logic.Global.GetLanguagesByName("public_TJWDCBKLQ")), 10, 3);
        }

        //封测领取成功1
        if (typ == 1 && Convert.ToInt32(state) == 1)
        {
            lingquBtn2.gameObject.SetActive(false);
            lingquState2.gameObject.SetActive(true);
        }
        else if (typ == 1 && Convert.ToInt32(state) == 0)
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(AldaRix.GameEngine.Logic.Global.GetLang(AldaRix.GameEngine.Logic.Global.GetLanguagesByName("public_TJWDCBKLQ")), 10, 3);
        }
    }

    /// <summary>
    /// Updates the first widget set for type 2 and the second set for type 1. State 0 shows a
    /// disabled button, 1 shows the claimed marker, and 2 enables the button. Any other state
    /// leaves the button and marker unchanged.
    /// </summary>
    public void setDate(fengcehuodongServerDate FDate)
    {
        if (FDate.type == 2)
        {
           
            if (null != FDate.condition)
            {
                // Needs at least one comma; "10,20" puts "10" in tiaojian1 and "20" in tiaojian11.
                string[] s = FDate.condition.Split(',');
                tiaojian1.text = s[0];
                tiaojian11.text = s[1];
            }


            if (Convert.ToInt32(FDate.state) == 0)
            {
                lingquBtn1.GetComponent<GButton>().isEnabled = false;
                lingquState1.gameObject.SetActive(false);
                lingquBtn1.gameObject.SetActive(true);
            }
            else if (Convert.ToInt32(FDate.state) == 1)
            {
                lingquState1.gameObject.SetActive(true);
                lingquBtn1.gameObject.SetActive(false);
            }
            else if (Convert.ToInt32(FDate.state) == 2)
            {
                lingquState1.gameObject.SetActive(false);
                lingquBtn1.gameObject.SetActive(true);
                lingquBtn1.GetComponent<GButton>().isEnabled = true;
            }

            //时间

            startTime.text = FDate.stareTime;
            endTime.text = FDate.endTime;

            //奖励
            m_ListWuPinObC1.Clear();
            // The list is cleared before the icons are rebuilt, so the server's Award replaces the
            // config award that initDate showed.
            m_ListWuPinObC1 = goodsBox1.ItemsSource;
            AddIconToList(ref m_ListWuPinObC1, FDate.Award, true);
            


        }

        // A type-1 condition is shown as is, without splitting.
        if (FDate.type == 1)
        {
            if (null != FDate.condition)
            {
                tiaojian2.text = FDate.condition;
            }

            //是否可领取
            if (Convert.ToInt32(FDate.state) == 0)
            {
                lingquBtn2.GetComponent<GButton>().isEnabled = false;
                lingquState2.gameObject.SetActive(false);
                lingquBtn2.gameObject.SetActive(true);
            }
            else if (Convert.ToInt32(FDate.state) == 1)
            {
                lingquState2.gameObject.SetActive(true);
                lingquBtn2.gameObject.SetActive(false);
            }
            else if (Convert.ToInt32(FDate.state) == 2)
            {
                lingquState2.gameObject.SetActive(false);
                lingquBtn2.gameObject.SetActive(true);
                lingquBtn2.GetComponent<GButton>().isEnabled = true;
            }


            //时间

            startTime.text = FDate.stareTime;
            endTime.text = FDate.endTime;

            //奖励
            m_ListWuPinObC2.Clear();
            m_ListWuPinObC2 = goodsBox2.ItemsSource;
            AddIconToList(ref m_ListWuPinObC2, FDate.Award, true);

        }


    }

    /// 添加图标到列表
    private void AddIconToList(ref ObservableCollection listOBC, string strGoods, bool bEnable, bool bOccupation = false)
    {
        // With no target list or an empty award string, nothing is added.
        if (listOBC == null || string.Empty == strGoods)
        {
            return;
        }

        // The award format is icon entries separated by '|', each made of comma-separated fields
        // with the goods ID first. For example, "A,...|B,..." gives two icons. A string without
        // '|' is treated as one entry, and empty segments are skipped.
        if (strGoods.IndexOf("|") != -1)
        {
            string[] strArray = strGoods.Split('|');
            foreach (string strData in strArray)
            {
                string strDataTemp = strData;
                if (string.Empty != strDataTemp)
                {
                    string[] s = strDataTemp.Split(',');
                    string strGoodsCode = s[0];

                    // Goods meant for another occupation are skipped, so the icon count can be
                    // lower than the number of entries.
                    if (false == IsGoodsToOccupation(System.Convert.ToInt32(strGoodsCode)))
                    {
                        continue;
                    }

                    // AddNoUpdate adds each icon, and a click on it opens its goods tip through
                    // MouseLeftButtonUp.
                    GGoodIcon goodIcon1 = GetGoodsItemIconEx(s, false, bEnable);
                    listOBC.AddNoUpdate(goodIcon1);
                    goodIcon1.addEventListener("click", (AldaRix.GameEngine.Logic.MouseEventHandler)(MouseLeftButtonUp));
                }
            }
        }
        else if (string.Empty != strGoods)
        {
            string[] s = strGoods.Split(',');
            string strGoodsCode = s[0];

            if (false == IsGoodsToOccupation(System.Convert.ToInt32(strGoodsCode)))
            {
                return;
            }

            GGoodIcon goodIcon1 = GetGoodsItemIconEx(s, false, bEnable);
            listOBC.AddNoUpdate(goodIcon1);
            goodIcon1.addEventListener("click", (AldaRix.GameEngine.Logic.MouseEventHandler)(MouseLeftButtonUp));
        }
    }

    /// 指定物品是否可以给该玩家使用
    private bool IsGoodsToOccupation(int nGoodsID)
    {
        // IDs of zero or below are never shown.
        if (nGoodsID <= 0)
        {
            return false;
        }

        GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(nGoodsID);
        int iToOccupation = vo.ToOccupation;

        if (-1 == iToOccupation)
        {//任意职业
            return true;
        }

        // The role's occupation is reduced to its original ID before it is compared with the
        // goods' ToOccupation.
        int iOccupation = AldaRix.GameEngine.Logic.Global.CalcOriginalOccupationID(AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation);
        if (iOccupation == iToOccupation)
        {
            return true;
        }

        return false;
    }



    /// <summary>
    /// Needs exactly 7 fields, or it returns null. The fields go to GetDummyGoodsDataGCD in the
    /// order 0, 3, 4, 6, 5, 2, 1.
    /// </summary>
    private GGoodIcon GetGoodsItemIconEx(string[] goods, bool isDrag = false, bool bEnable = true)
    {
        if (goods.Length != 7)
        {
            return null;
        }

        GoodsData goodsData = AldaRix.GameEngine.Logic.Global.GetDummyGoodsDataGCD(System.Convert.ToInt32(goods[0]), System.Convert.ToInt32(goods[3]), System.Convert.ToInt32(goods[4]),
                    System.Convert.ToInt32(goods[6]), System.Convert.ToInt32(goods[5]), System.Convert.ToInt32(goods[2]), System.Convert.ToInt32(goods[1]), 0, null, "1900-01-01 12:00:00",
                    "1900-01-01 12:00:00");
        GGoodIcon goodImageIcon = null;
        if (goodsData != null)
        {
            GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(goodsData.GoodsID);
            int iItemCate = vo.Categoriy;
            string strIconPath = AldaRix.GameFramework.Logic.Super.GetGoodsImageURLFromIconCode(AldaRix.GameFramework.Logic.Super.GetIconCode(vo), string.Empty);

            goodImageIcon = AldaRix.GameEngine.Logic.U3DUtils.NEW<GGoodIcon>();
            // A real goods entry gets a 78×78 icon with an image from NetImages/GameRes and a
            // hidden background sprite. If GetDummyGoodsDataGCD returns null, a bare 64×64 slot is
            // used instead.
            goodImageIcon.Width = 78;
            goodImageIcon.Height = 78;
            goodImageIcon.BackSpriteName0 = "bagGrid2_bak";
            goodImageIcon.ItemCategory = iItemCate;
            goodImageIcon.ItemCode = goodsData.GoodsID;
            goodImageIcon.ItemObject = goodsData;
            goodImageIcon.isAutoSize = true;
            goodImageIcon.BodyURL = new ImageURL(string.Format("NetImages/GameRes/{0}", strIconPath), false, 0);

            // Only the z of the bound sprite changes to -3; x and y stay the same.
            goodImageIcon.BindingSprite.transform.localPosition = new Vector3(goodImageIcon.BindingSprite.transform.localPosition.x, goodImageIcon.BindingSprite.transform.localPosition.y, -3);
            goodImageIcon.BackgroundSprite0.gameObject.SetActive(false);

            // InitGoodsGIcon receives whether the player can use the goods, along with the
            // IconTextTypes.Qianghua text type.
            bool bFlag = AldaRix.GameEngine.Logic.Global.CanUseGoods(goodsData.GoodsID, false, true);
            AldaRix.GameFramework.Logic.Super.InitGoodsGIcon(goodImageIcon, goodsData, bFlag, AldaRix.GameFramework.Logic.IconTextTypes.Qianghua);

            if (isDrag)
            {
                goodImageIcon.gameObject.AddComponent("UIDragPanelContents");
            }
        }
        else
        {
            goodImageIcon = AldaRix.GameEngine.Logic.U3DUtils.NEW<GGoodIcon>();
            goodImageIcon.Width = 64;
            goodImageIcon.Height = 64;
            goodImageIcon.BackSpriteName0 = "bagGrid2_bak";
        }

        // Turns off the press offset on the icon's button, if it has one.
        UIButtonOffset offset = goodImageIcon.GetComponentInChildren<UIButtonOffset>();
        if (null != offset)
        {
            offset.enabled = false;
        }

        // Adds UIDragPanelContents to every icon whatever isDrag is, so an icon with isDrag set
        // gets it twice.
        goodImageIcon.gameObject.AddComponent<UIDragPanelContents>();

        return goodImageIcon;
    }

    /// <summary>
    /// Shows a goods tip for the clicked icon. It needs a GGoodIcon on the event target, an
    /// ItemCode above 1, and a GoodsData in ItemObject.
    /// </summary>
    private void MouseLeftButtonUp(AldaRix.GameEngine.SilverLight.MouseEvent evt)
    {
        GGoodIcon goodImageIcon = U3DExt.SafeGetComponent<GGoodIcon>(evt.target);

        if (null == goodImageIcon)
        {
            return;
        }

        string strGoodsCode = Convert.ToString(goodImageIcon.ItemCode);
        if (string.Empty == strGoodsCode)
        {
            return;
        }

        int iCode = Convert.ToInt32(strGoodsCode);

        if (iCode > 1)
        {
            GoodsData data = goodImageIcon.ItemObject as GoodsData;
            // SelfBagOnly is reset before any tip is shown, including when no GoodsData is found.
            GTipServiceEx.SelfBagOnly = false;
            if (null != data)
            {
                GTipServiceEx.ShowTip(goodImageIcon, AldaRix.GameFramework.Logic.TipTypes.GoodsText, AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts, data);
            }
        }
    }



}
