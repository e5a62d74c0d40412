/*
 * Shows progress toward configured power-up goals on three tabs: at or below half, between half
 * and complete, and complete. InitializeComponent loads the BianQiang and Standard XML tables,
 * builds the three tab buttons, shows the network-wait indicator and sends a query.
 * RecvServerCommd takes the reply, sums its values into OPNE_XIN_HUN_COUNT, hides the indicator
 * and opens tab 0. Each tab change goes through SetUIState to SetTabBtnIndex, which restyles the
 * buttons, gets that tab's entries from GetDataList and hands them to RefrshByData, which builds
 * one row per entry. GetItemVO computes each entry's percent: it finds the Standard node covering
 * the role's level and divides a role value by that node's target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using UnityEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameFramework.Logic;
using Server.Data;

using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;



public class TiShengZhanLiPart : UserControl
{
    #region 变量
    /// <summary>
    /// Sum of all values in the last non-null server reply. It is static, so every instance reads
    /// the same total, and GetItemVO uses it for type 11.
    /// </summary>
    public static int OPNE_XIN_HUN_COUNT;

    public GameObject m_Btn;
    public GameObject m_PnlGift;
    
    
    private ObservableCollection m_TabBtnOBC;
    private ObservableCollection m_GiftItemOBC;
    
    public ListBox m_ListTabBtn = new ListBox();
    
    public ListBox m_ListGiftItems = new ListBox();
    
    public GButton m_BtnLastSelect;
    public GButton m_BtnCurrentSelect;
    public UISprite m_SpriteZhanWu;

    public int m_nTabBtnIndex;
    private Dictionary<int, int> m_DicActiveStar = new Dictionary<int, int>(); // 活动一览进度 key活动id，value:进度

   
    /// <summary>
    /// Every row's selection event is forwarded to this handler.
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;
    List<string> TabFileList;
    XElement BianQiangXML;
    List<XElement> BianQiangList;
    XElement BianQiangStandardXML;
    List<XElement> BianQiangStandardList;

    /// <summary>
    /// Per-tab caches that GetDataList fills the first time each tab opens. Nothing in this class
    /// clears them, so later opens show the values computed at that time.
    /// </summary>
    List<TiShengZhanLiItemVO> JiXuListData;
    List<TiShengZhanLiItemVO> YouDaiListData;
    List<TiShengZhanLiItemVO> WanMeiListData;
    #endregion
    #region 功能点
    /// <summary>
    /// The three titles are added in the order GetDataList expects for indexes 0, 1 and 2.
    /// m_GiftItemOBC is set here, before the server reply can reach RefrshByData.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();


        BianQiangXML = Global.GetGameResXml("BianQiang");
        BianQiangList = Global.GetXElementList(BianQiangXML, "BianQiang");
        BianQiangStandardXML = Global.GetGameResXml("Standard");
        BianQiangStandardList = Global.GetXElementList(BianQiangStandardXML, "BianQiang");
        TabFileList = new List<string>();
        TabFileList.Add(Global.GetLang(Global.GetLanguagesByName("TiShengZhanLiPart_UrgentNeedToUpgrade")));
        TabFileList.Add(Global.GetLang(Global.GetLanguagesByName("TiShengZhanLiPart_NeedToImprove")));
        TabFileList.Add(Global.GetLang(Global.GetLanguagesByName("TiShengZhanLiPart_Flawless")));
        InitBtnProc();
        
        m_GiftItemOBC = m_ListGiftItems.ItemsSource;

        Super.ShowNetWaiting();
        GameInstance.Game.SpriteQueryStarConstelltionInfoCmd();
    }

    /// <summary>
    /// A null reply keeps the previous map and total, but the indicator is still hidden and tab 0
    /// is still shown.
    /// </summary>
    public void RecvServerCommd(Dictionary<int, int> dic)
    {
        if (dic != null)
        {
            m_DicActiveStar = dic;
            OPNE_XIN_HUN_COUNT = 0;
            foreach (var kv in m_DicActiveStar)
            {
                OPNE_XIN_HUN_COUNT += kv.Value;
            }
        }
        
        Super.HideNetWaiting();
        SetUIState(0);
    }
    #endregion

    #region Item按钮刷新处理

    /// <summary>
    /// Negative selection indexes are ignored.
    /// </summary>
    private void TabBtnSelectChange(object sender, object e)
    {
        if (m_ListTabBtn.SelectedIndex >= 0)
        {
            SetUIState(m_ListTabBtn.SelectedIndex);
        }
    }
    private void InitBtnProc()
    {

        m_TabBtnOBC = m_ListTabBtn.ItemsSource;


        int nCount = TabFileList.Count;

        for (int i = 0; i < nCount; ++i)
        {
            int id = i;
            string title = TabFileList[id];
            BtnObjForBianQiang obj = U3DUtils.NEW<BtnObjForBianQiang>();
            obj.m_BtnItem.Label.text = title;
            m_TabBtnOBC.AddNoUpdate(obj);
        }
        m_TabBtnOBC.DelayUpdate();

        m_ListTabBtn.SelectionChanged = TabBtnSelectChange;
    }


    /// <summary>
    /// Puts the gift panel back to its fixed position and clip range on every tab change, before
    /// the tab's contents load.
    /// </summary>
    public void SetUIState(int nIndex)
    {
        m_PnlGift.transform.localPosition = new Vector3(123f, 84f, 0f);
        UIPanel panel = m_PnlGift.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipRange = new Vector4(-27f, -132f, 919f, 475f);
        }

        SetTabBtnIndex(nIndex);
    }
    
    
    /// <summary>
    /// A repeat click on the current button returns early. Otherwise the new button gets the
    /// selected sprite and the previous one the normal sprite. Only normalSprite changes here.
    /// </summary>
    public void SetBtnActieve(GButton btn)
    {
        if (null != btn)
        {
            if (btn == m_BtnCurrentSelect) // 点击同一个按钮时返回
            {
                return;
            }
            if (null != m_BtnCurrentSelect)
            {
                m_BtnLastSelect = m_BtnCurrentSelect;
                m_BtnCurrentSelect = btn;
            }
            m_BtnCurrentSelect = btn;
            
            if (null != m_BtnCurrentSelect)
            {
                m_BtnCurrentSelect.normalSprite = "btn_left_selected";
                m_BtnCurrentSelect.Refresh();
            }
            if (null != m_BtnLastSelect)
            {
                m_BtnLastSelect.normalSprite = "btn_left_normal";
                m_BtnLastSelect.Refresh();
            }
        }
    }
    
    /// <summary>
    /// nIndex must be 0, 1 or 2, and m_TabBtnOBC must hold at least three buttons, because every
    /// call restyles all three. Their star widths go 66, 44, 22 from the first tab to the third,
    /// each 22 high.
    /// </summary>
    void SetTabBtnIndex(int nIndex)
    {
        m_nTabBtnIndex = nIndex;

        GameObject obj = m_TabBtnOBC.GetAt(nIndex);
        BtnObjForBianQiang btnObj = obj.GetComponent<BtnObjForBianQiang>();
        SetBtnActieve(btnObj.m_BtnItem);


        obj = m_TabBtnOBC.GetAt(0);
        btnObj = obj.GetComponent<BtnObjForBianQiang>();
        SetBtnColor(btnObj,nIndex == 0);
        btnObj.star.GetComponent<Transform>().localScale = new Vector3(66, 22, 0);
        btnObj.star.gameObject.SetActive(true);


        obj = m_TabBtnOBC.GetAt(1);
        btnObj = obj.GetComponent<BtnObjForBianQiang>();
        SetBtnColor(btnObj, nIndex == 1);
        btnObj.star.GetComponent<Transform>().localScale = new Vector3(44, 22, 0);
        btnObj.star.gameObject.SetActive(true);


        obj = m_TabBtnOBC.GetAt(2);
        btnObj = obj.GetComponent<BtnObjForBianQiang>();
        SetBtnColor(btnObj, nIndex == 2);
        btnObj.star.GetComponent<Transform>().localScale = new Vector3(22, 22, 0);
        btnObj.star.gameObject.SetActive(true);


        // Entries below 1.0 are passed on to the list, and on the Flawless tab the complete ones.
        List<TiShengZhanLiItemVO> list = GetDataList(nIndex);
        List<TiShengZhanLiItemVO> listtemp = new List<TiShengZhanLiItemVO>();
        for (int i = 0; i < list.Count; i++)
        {
            TiShengZhanLiItemVO vo = list[i];
            if (vo.percent < 1.0f || nIndex == 2)
            {
                listtemp.Add(vo);
            }
        }
        

        RefrshByData(listtemp);

    }

    /// <summary>
    /// A selected tab gets a white label and the hover sprite; the others get the second label
    /// colour and the normal sprite.
    /// </summary>
    void SetBtnColor(BtnObjForBianQiang btn, bool IsSelect)
    {
        if (IsSelect)
        {
            btn.m_BtnItem.Label.color = NGUIMath.HexToColorEx(0XFFFFFF, 00);
            btn.m_BtnItem.target.spriteName = "roleTab_hover";
        }
        else
        {
            btn.m_BtnItem.Label.color = NGUIMath.HexToColorEx(0XE5D5BC, 00);
            btn.m_BtnItem.target.spriteName = "roleTab_normal";
        }

    }

    /// <summary>
    /// Builds a tab's list once and returns the cached list on later calls; any index other than 0,
    /// 1 or 2 returns null. Each BianQiang node must first pass its unlock check. Its entry then
    /// joins the tab whose range holds its percent: tab 0 up to 0.5, tab 1 above 0.5 and below 1,
    /// tab 2 exactly 1. Nodes with any other PlaceType are skipped.
    /// </summary>
    List<TiShengZhanLiItemVO> GetDataList(int index)
    {
        List<TiShengZhanLiItemVO> list = null;
        if (index == 0)
        {
            if (JiXuListData == null)
            {
                JiXuListData = new List<TiShengZhanLiItemVO>();
                list = JiXuListData;
            }
            else
            {
                return JiXuListData;
            }

        }
        else if (index == 1)
        {
            if (YouDaiListData == null)
            {
                YouDaiListData = new List<TiShengZhanLiItemVO>();
                list = YouDaiListData;
            }
            else
            {
                return YouDaiListData;
            }

        }
        else if (index == 2)
        {
            if (WanMeiListData == null)
            {
                WanMeiListData = new List<TiShengZhanLiItemVO>();
                list = WanMeiListData;
            }
            else
            {
                return WanMeiListData;
            }
        }

        int nCount = BianQiangList.Count;
        XElement tempNode = null;
        for (int i = 0; i < nCount; ++i)
        {
            tempNode = BianQiangList[i];
            int ID = Global.GetXElementAttributeInt(tempNode, "ID");
           
            int placeType = Global.GetXElementAttributeInt(tempNode, "PlaceType");


            if (placeType == 1)
            {
                int level = Global.Data.roleData.Level;

                int zhuanshengCount = Global.Data.roleData.ChangeLifeCount;

                int needZhuanSheng = Global.GetXElementAttributeInt(tempNode, "NeedZhuanSheng");
                int needlevel = Global.GetXElementAttributeInt(tempNode, "NeedLevel");
                // Rebirth count and level combine as count*100+level. One rebirth at level 80
                // gives 180, which passes a node needing rebirth 1 at level 50 (150).
                if (zhuanshengCount * 100 + level < needZhuanSheng * 100 + needlevel)
                {
                    continue;
                }

                // A null result means no Standard node covers the role's current range, and the
                // node is dropped.
                TiShengZhanLiItemVO vo = GetItemVO(ID , tempNode);
                if (vo != null)
                {
                    if (index == 0)
                    {
                        if (vo.percent <= 0.5f)
                        {
                            list.Add(vo);
                        }
                    }
                    else if (index == 1)
                    {
                        if (vo.percent > 0.5f && vo.percent < 1f)
                        {
                            list.Add(vo);
                        }
                    }
                    else if (index == 2)
                    {
                        // Exactly 1 can occur because GetItemVO clamps percent to at most 1.
                        if (vo.percent == 1)
                        {
                            list.Add(vo);
                        }
                    }
                }
            }
            else if (placeType == 2)
            {
                int needtask = Global.GetXElementAttributeInt(tempNode, "NeedTask");
                int nowtask = Global.Data.roleData.CompletedMainTaskID;
                // Type 2 nodes unlock once the completed main task ID reaches NeedTask.
                if (nowtask < needtask)
                {
                    continue;
                }

                TiShengZhanLiItemVO vo = GetItemVO(ID , tempNode);
                if (vo != null)
                {
                    if (index == 0)
                    {
                        if (vo.percent <= 0.5f)
                        {
                            list.Add(vo);
                        }
                    }
                    else if (index == 1)
                    {
                        if (vo.percent > 0.5f && vo.percent < 1f)
                        {
                            list.Add(vo);
                        }
                    }
                    else if (index == 2)
                    {
                        if (vo.percent == 1)
                        {
                            list.Add(vo);
                        }
                    }
                }
            }
        }
        return list;        
    }

    /// <summary>
    /// Reads the image and link from the BianQiang node, then the name, target and type from the
    /// Standard node. percent is the role's current value for that type divided by the target,
    /// clamped to 0..1. For example, VIP level 3 against a Value of 6 gives 0.5, which lands on tab
    /// 0. A type with no branch keeps percent at 0.
    /// </summary>
    TiShengZhanLiItemVO GetItemVO(int ID, XElement item)
    {
        TiShengZhanLiItemVO vo = new TiShengZhanLiItemVO();
        XElement standerNode = GetBianQiangStandardItemXML(ID);
        vo.ID = ID;
        vo.ImageName = Global.GetXElementAttributeStr(item, "Image");
        vo.LinkID = Global.GetXElementAttributeInt(item, "Link");
        
        if (standerNode == null)
        {
            // Returning null here makes GetDataList skip the node.
            return null;
        }
        vo.Name = Global.GetXElementAttributeStr(standerNode, "Name");
        vo.StandardValue = Global.GetXElementAttributeInt(standerNode, "Value");
        vo.ItemType = Global.GetXElementAttributeInt(standerNode, "Type");
        
        float percent = 0f;
        if (vo.ItemType == 1)
        {
            WingData data = Global.Data.roleData.MyWingData;
            // The cast makes this a float division, so a forge level of 3 against a target of 4
            // gives 0.75.
            float per = (float)data.ForgeLevel / vo.StandardValue;
            percent = per;
        }
        else if (vo.ItemType == 2)
        {
            int wingid = Global.Data.roleData.MyWingData.WingID;
            float per = (float)wingid / vo.StandardValue;
            percent = per;
        }
        else if (vo.ItemType == 3)
        {
            float level = GetAverageSkillLevel();

            percent = level / vo.StandardValue;
        }
        else if (vo.ItemType == 4)
        {
            float level = GetAvergeEquipJieShu();

            percent = level / vo.StandardValue;
        }
        else if (vo.ItemType == 5)
        {
            float level = GetAvergeEquipQiangHuaLevel();

            percent = level / vo.StandardValue;
        }
        else if (vo.ItemType == 6)
        {
            float level = GetAvergeEquipZhuiJia();

            percent = level / vo.StandardValue;
        }
        else if (vo.ItemType == 7)
        {
            float level = GetHuShengFuLevel();
            percent = level / vo.StandardValue;
        }
        else if (vo.ItemType == 8)// vip
        {
            int vip = Global.Data.roleData.VIPLevel;
            float per = (float)vip / vo.StandardValue;
            percent = per;
        }
        else if (vo.ItemType == 9)// 成就
        {
            int chengjiu = Global.GetChengJiuLevel(0);
            float per = (float)chengjiu / vo.StandardValue;
            percent = per;
        }
        else if (vo.ItemType == 10)// 军衔等级
        {
            int value = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWangLevel);
            float per = (float)value / vo.StandardValue;
            percent = per;
        }
        else if (vo.ItemType == 11)// 开孔数
        {
            int value = TiShengZhanLiPart.OPNE_XIN_HUN_COUNT;
            float per = (float)value / vo.StandardValue;
            percent = per;
        }
        else if (vo.ItemType == 12)// 转生
        {
            int value = Global.Data.roleData.ChangeLifeCount;
            float per = (float)value / vo.StandardValue;
            percent = per;
        }
        else if (vo.ItemType == 13)// 洗练
        {
            int value = Global.GetSumOfAllEquipXilianValue();
            float per = (float)value / vo.StandardValue;
            percent = per;
        }

        // With a Value of 0, a positive value divides to infinity and is clamped to 1. Zero over
        // zero gives NaN, which fails every comparison here and in GetDataList, so that entry
        // joins no tab.
        if (percent < 0)
        {
            percent = 0;
        }
        else if (percent > 1)
        {
            percent = 1;
        }
        vo.percent = percent;
        return vo;
    }

    /// <summary>
    /// Averages SuitID over equipped items that are not in the Fashion category, and returns 0 when
    /// none qualify. The equipped list is loaded first if it is empty.
    /// </summary>
    float GetAvergeEquipJieShu()
    {
        int jieshu = 0;
        int num = 0;

        if (Super.GData.RoleUsingGoodsDataList.Count <= 0)
        {
            Global.GetUsingGoodsDataList();
        }
        Dictionary<int, GoodsData> Gooddic = Super.GData.RoleUsingGoodsDataList;

        foreach (KeyValuePair<int, GoodsData> pair in Gooddic)
        {
            GoodsData gooddata = pair.Value;
            GoodVO goodnode = ConfigGoods.GetGoodsXmlNodeByID(gooddata.GoodsID);
            if (goodnode != null && goodnode.Categoriy != (int)GoodsSystemType.Fashion)
            {
                jieshu += goodnode.SuitID;
                num++;
            }
        }

        float avergeLevel = 0;

        if (num > 0)
        {
            avergeLevel = jieshu / num;
        }
        return avergeLevel;
    }

    /// <summary>
    /// Same loop as GetAvergeEquipJieShu, averaging Forge_level instead.
    /// </summary>
    float GetAvergeEquipQiangHuaLevel()
    {
        int qiangzhi = 0;
        int num = 0;

        if (Super.GData.RoleUsingGoodsDataList.Count <= 0)
        {
            Global.GetUsingGoodsDataList();
        }
        Dictionary<int, GoodsData> Gooddic = Super.GData.RoleUsingGoodsDataList;

        foreach (KeyValuePair<int, GoodsData> pair in Gooddic)
        {
            GoodsData gooddata = pair.Value;
            GoodVO goodnode = ConfigGoods.GetGoodsXmlNodeByID(gooddata.GoodsID);
            if (goodnode != null && goodnode.Categoriy != (int)GoodsSystemType.Fashion)
            {
                qiangzhi += gooddata.Forge_level;
                num++;
            }
        }

        float avergeLevel = 0;

        if (num > 0)
        {
            avergeLevel = qiangzhi / num;
        }
        return avergeLevel;
    }

    /// <summary>
    /// Same loop again, averaging AppendPropLev.
    /// </summary>
    float GetAvergeEquipZhuiJia()
    {
        int qiangzhi = 0;
        int num = 0; 
        if (Super.GData.RoleUsingGoodsDataList.Count <= 0)
        {
            Global.GetUsingGoodsDataList();
        }
        Dictionary<int, GoodsData> Gooddic = Super.GData.RoleUsingGoodsDataList;

        foreach (KeyValuePair<int, GoodsData> pair in Gooddic)
        {
            GoodsData gooddata = pair.Value;
            GoodVO goodnode = ConfigGoods.GetGoodsXmlNodeByID(gooddata.GoodsID);
            if (goodnode != null && goodnode.Categoriy != (int)GoodsSystemType.Fashion)
            {
                qiangzhi += gooddata.AppendPropLev;
                num++;
            }
        }

        float avergeLevel = 0;

        if (num > 0)
        {
            avergeLevel = qiangzhi / num;
        }
        return avergeLevel;
    }

    
    /// <summary>
    /// Returns the SuitID of the first equipped Fashion-category item found, or 0 if there is none.
    /// </summary>
    int GetHuShengFuLevel()
    {
        int shenti = 0;

        if (Super.GData.RoleUsingGoodsDataList.Count <= 0)
        {
            Global.GetUsingGoodsDataList();
        }
        Dictionary<int, GoodsData> Gooddic = Super.GData.RoleUsingGoodsDataList;
        
        foreach (KeyValuePair<int, GoodsData> pair in Gooddic)
        {
            GoodsData gooddata =  pair.Value;
            GoodVO goodnode = ConfigGoods.GetGoodsXmlNodeByID(gooddata.GoodsID);
            if (goodnode != null && goodnode.Categoriy == (int)GoodsSystemType.Fashion)
            {
                shenti = goodnode.SuitID;
                break;
            }
        }

        return shenti;
    }

    /// <summary>
    /// Averages the levels of the occupation's learned skills (level above 0), leaving out nodes
    /// whose ActionIndex is 1000 or more. Returns 0 when there is no skill data or no learned
    /// skill.
    /// </summary>
    float GetAverageSkillLevel()
    {
        if (Global.Data.roleData.SkillDataList == null)
        {
            return 0;
        }

        int total = 0;
        int num = 0;

        List<XElement> skillNodeList = Global.GetSkillListByOccupation(
            Global.Data.roleData.Occupation);

        for (int i = 0; i < skillNodeList.Count; i++)
        {
            XElement node = skillNodeList[i];
            int id = Global.GetXElementAttributeInt(node, "ID");
            int icon = Global.GetXElementAttributeInt(node, "MagicIcon");
            int ActionIndex = Global.GetXElementAttributeInt(node, "ActionIndex");

            if (ActionIndex >= 1000)
            {
                // 除去被动技能的行为标准
                continue;
            }

            SkillData data = Global.GetSkillDataByID(id);

            if (data != null && data.SkillLevel > 0)
            {
                total += data.SkillLevel;
                num++;
            }
        }

        float averageLevel = 0;

        if (num > 0)
        {
            averageLevel = total / num;
        }

        return averageLevel;
    }

    /// <summary>
    /// Returns the first Standard node with this ID whose range holds the role, both ends
    /// inclusive, using count*100+level. For example, MinZhuanShengLevel 1 with MinLevel 0 (100) up
    /// to MaxZhuanShengLevel 1 with MaxLevel 99 (199) covers a role at rebirth 1, level 50 (150).
    /// Returns null if no node matches.
    /// </summary>
    XElement GetBianQiangStandardItemXML(int id)
    {
        XElement standerNode = null;
        int nCount = BianQiangStandardList.Count;
        XElement tempNode = null;
        for (int i = 0; i < nCount; ++i)
        {
            tempNode = BianQiangStandardList[i];
            int ID = Global.GetXElementAttributeInt(tempNode, "ID");
            if (ID == id)
            {
                int level = Global.Data.roleData.Level;

                int zhuanshengCount = Global.Data.roleData.ChangeLifeCount;


                int minZhuanShengLevel = Global.GetXElementAttributeInt(tempNode, "MinZhuanShengLevel");
                int minLevel = Global.GetXElementAttributeInt(tempNode, "MinLevel");

                int maxZhuanShengLevel = Global.GetXElementAttributeInt(tempNode, "MaxZhuanShengLevel");
                int maxLevel = Global.GetXElementAttributeInt(tempNode, "MaxLevel");

                if ((minZhuanShengLevel * 100 + minLevel <= zhuanshengCount * 100 + level) && (zhuanshengCount * 100 + level <= maxZhuanShengLevel * 100 + maxLevel))
                {
                    standerNode = tempNode;
                    break;
                }
            }
        }
        return standerNode;
    }
    #endregion
    #region 刷新活动条目

    /// <summary>
    /// Clears the rows and rebuilds them. A null list leaves them empty, and an empty result shows
    /// m_SpriteZhanWu.
    /// </summary>
    public void RefrshByData(List<TiShengZhanLiItemVO> dataList)
    {

        m_GiftItemOBC.Clear();
        
        if (dataList != null)
        {
            int length = dataList.Count;
            TiShengZhanLiItemVO vo = null;
            // Incremented before the test, so the first row sees 3 and hides bakSpirt. Rows 1, 3
            // and 5 hide it; rows 2 and 4 keep it.
            int tempIndex = 2;
            for (int i = 0; i < length; i++)
            {
                TiShengZhanLiPartItem item = U3DUtils.NEW<TiShengZhanLiPartItem>();
                // The panel's DPSelectedItem is read when a row fires, so a handler set after the
                // rows are built still receives the event.
                item.DPSelectedItem = (sender, args) =>
                {
                    if (DPSelectedItem != null)
                    {
                        DPSelectedItem(sender, args);
                    }
                };
                tempIndex++;

                if (tempIndex % 2 > 0)
                {
                    item.bakSpirt.gameObject.SetActive(false);
                }

                vo = dataList[i];
                item.RefreshUI(vo.percent, vo.StandardValue, vo.Name, vo.LinkID, vo.ImageName, vo.ItemType);
              
                m_GiftItemOBC.AddNoUpdate(item);
            }

        }
        if (m_GiftItemOBC.Count == 0)
        {
            m_SpriteZhanWu.gameObject.SetActive(true);
        }
        else
        {
            m_SpriteZhanWu.gameObject.SetActive(false);
        }
    }

    #endregion
}

/// <summary>
/// Row data built by GetItemVO. percent is clamped to 0..1, or is NaN when both value and target
/// are 0, and it decides which tab the entry joins.
/// </summary>
public class TiShengZhanLiItemVO
{
	public int ID;
	public string Name;
	public string ImageName;
	public int LinkID;
	public int StandardValue;
	public int ItemType;
	public float percent;
}
