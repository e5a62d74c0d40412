/*
 * Fills a recharge-reward panel with one gift row per reward tier and keeps each row's claim state
 * in step with server data. On init, the rows are built from the XML config and a request carrying
 * 61 is sent to the game. InitDataFromServerInfo later clears and rebuilds the rows from server
 * templates, sets the date labels, and applies per-row progress text and claim states.
 * setLingQuData then updates rows by ID. Each row goes into both the bound list collection, which
 * drives display, and CurrentItems, which the state updates walk, so the two are always cleared
 * and filled together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Tools;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using System.Xml.Linq;

public class OverlayPayPart : UserControl
{
    public ListBox m_ListGiftItem = null;
    
    /// <summary>
    /// Stays null when m_ListGiftItem is unset, and every loader calls Clear on it without a check,
    /// so the list must be assigned before InitializeComponent runs.
    /// </summary>
    private ObservableCollection m_ListGiftItemObC = null;
    
    public UILabel startLable;
    
    public UILabel endLable;

    /// <summary>
    /// Holds the same rows in the same order as m_ListGiftItemObC, kept as typed references so
    /// server states can be applied by position or by ID.
    /// </summary>
    List<OverlayPayPartGiftItem> CurrentItems = new List<OverlayPayPartGiftItem>(); 

    public OverlayPayPart()
    {
    }
    
    /// <summary>
    /// The collection is captured first because LoadConfigFromXML adds rows to it; the config rows
    /// are then shown until InitDataFromServerInfo clears and rebuilds them.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        
        if(null != m_ListGiftItem)
        {
            m_ListGiftItemObC = m_ListGiftItem.ItemsSource;
        }

        LoadConfigFromXML();
        GameInstance.Game.SpriteReXiaoFLeiJiChongZhiInfo(61);
    }


    #region 设置配置表
    private void LoadConfigFromXML()
    {
        XElement xml = Global.GetGameResXml("Config/XianShiGifts/XianShiLeiJiChongZhi.xml");
        // A missing file only logs, leaving any rows in place, whereas a null award list empties
        // the panel.
        if (null == xml)
        {
            GCDDebug.Log("null == xml");
            return;
        }

        List<XElement> listXianShiGiftsXieZiAward = Global.GetXElementList(xml, "Award");
        LoadJiangLiInfo(listXianShiGiftsXieZiAward); 
    }

   
    /// <summary>
    /// Rebuilds the rows from the Award elements in order. Both lists are cleared before the null
    /// check, so a null list leaves the panel empty. Null elements are skipped, but i still
    /// advances, so the background alternation follows element position.
    /// </summary>
    private void LoadJiangLiInfo(List<XElement> xml)
    {
        m_ListGiftItemObC.Clear();
        CurrentItems.Clear();
        if (xml == null)
            return;
        
        XElement child = null;
        for (int i = 0; i < xml.Count; i++)
        {
            child = xml[i];
            if (child != null)
            {
                OverlayPayPartGiftItem item = U3DUtils.NEW<OverlayPayPartGiftItem>();
                
                // 因显示图上有交替的背景色，故如果格式中出现背景图，则将配置表中的背景色去除一个
                if (i % 2 != 0 && item.Bak != null)
                {
                    item.Bak.gameObject.SetActive(false);
                }
           
                // Every row starts as not claimable; only InitDataFromServerInfo and setLingQuData
                // move it to another state.
                item.GiftGainState = OverlayPayGiftGainState.CanNotGain;
                item.ID = Global.GetXElementAttributeInt(child, "ID");
                
                InitDataFromConfig(item, child);
                
                string str = Global.GetXElementAttributeStr(child, "GoodsOne");
                string str2 = Global.GetXElementAttributeStr(child, "GoodsTwo");
                if (!string.IsNullOrEmpty(str2))
                { 
                    // GoodsTwo holds one entry per occupation and is used only when it splits into
                    // exactly three parts. The part at the player's occupation index is appended:
                    // GoodsOne "A", GoodsTwo "X|Y|Z" and occupation 1 give "A|Y".
                    string[] tempStr = str2.Split('|');
                    if (tempStr != null && tempStr.Length == 3)
                    {
                        str = str + "|" + tempStr[Global.Data.roleData.Occupation];
                    }
                }
                
                // GoodsList must be set first, because the icon parser reads this property.
                item.GoodsList = str;
                item.LoadGoodsList(str, 0, 0);
                m_ListGiftItemObC.Add(item);
                CurrentItems.Add(item);
            }
        }

    }

    /// <summary>
    /// The condition text is the localized prefix followed by the raw amount, for example prefix +
    /// "500". The number is also kept in TiaoJianValue for the progress comparison made with server
    /// data.
    /// </summary>
    void InitDataFromConfig(OverlayPayPartGiftItem item, XElement args)
    {
        int tiaojian = Global.GetXElementAttributeInt(args, "MinYuanBao");
        item.TiaoJian = Global.GetLanguagesByName("Public_CumulativeRecharge") + tiaojian;
        item.TiaoJianValue = tiaojian;
    }
 
    #endregion
      
    /// <summary>
    /// Rebuilds the rows from server templates, then sets the date labels and applies money
    /// progress and claim states. activeData is read by the same index as the rebuilt rows, so it
    /// needs an entry for each row. A null DataList returns right after clearing, leaving the
    /// labels unchanged.
    /// </summary>
    public void InitDataFromServerInfo(string startTime,string endTime , List<int> activeData , int money , List<XianShiLeiJiTemplateData> DataList)
    {
        m_ListGiftItemObC.Clear();
        CurrentItems.Clear();

        if (DataList == null)
            return;

        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i] != null)
            {
                OverlayPayPartGiftItem item = U3DUtils.NEW<OverlayPayPartGiftItem>();

                // 因显示图上有交替的背景色，故如果格式中出现背景图，则将配置表中的背景色去除一个
                if (i % 2 != 0 && item.Bak != null)
                {
                    item.Bak.gameObject.SetActive(false);
                }

                item.GiftGainState = OverlayPayGiftGainState.CanNotGain;
                item.ID = DataList[i].ID;
  
                // Unlike the config path, TiaoJian text is not set here; the second loop writes it
                // for every row.
                item.TiaoJianValue = DataList[i].MinYuanBao;

                string str = DataList[i].GoodsOne;
                string str2 = DataList[i].GoodsTwo;
                if (!string.IsNullOrEmpty(str2))
                {
                    // GoodsTwo is used only when it holds an entry at the player's occupation
                    // index.
                    string[] tempStr = str2.Split('|');
                    if (tempStr != null && tempStr.Length > Global.Data.roleData.Occupation)
                    {
                        str = str + "|" + tempStr[Global.Data.roleData.Occupation];
                    }
                }

                item.GoodsList = str;
                item.LoadGoodsList(str, 0, 0);
                m_ListGiftItemObC.Add(item);
                CurrentItems.Add(item);

            }
        }

        // The time of day is always shown as midnight, whatever date string is passed.
        startLable.text = string.Format("{0} 00:00:00", startTime); ;
        endLable.text = string.Format("{0} 00:00:00", endTime); ;

   

        int TemCount = CurrentItems.Count;

        OverlayPayPartGiftItem temItem = null;
        int state = -1;

        for (int i = 0; i < TemCount; i++)
        {
            temItem = CurrentItems[i];
            // activeData[i] is the state for the i-th row: 0 means claimable, 1 means claimed, and
            // any other value means not yet reached.
            state = activeData[i];

            // Progress is capped at the requirement. With a requirement of 500, money 300 shows
            // 300/500 and money 800 shows 500/500. Money equal to 500 takes the else branch and
            // also shows 500/500.
            if (temItem.TiaoJianValue < Convert.ToInt32(money))
            {
                temItem.TiaoJian = string.Format(Global.GetLanguagesByName("Public_CumulativeRechargeDiamonds"),
                    Global.GetColorStringForNGUIText("00ff00", temItem.TiaoJianValue.ToString()),
                    Global.GetColorStringForNGUIText("00ff00", "/"),
                    Global.GetColorStringForNGUIText("00ff00", temItem.TiaoJianValue.ToString()));
            }
            else
            {
                temItem.TiaoJian = string.Format(Global.GetLanguagesByName("Public_CumulativeRechargeDiamonds"),
                    Global.GetColorStringForNGUIText("00ff00", money.ToString()), 
                    Global.GetColorStringForNGUIText("00ff00", "/"), 
                   Global.GetColorStringForNGUIText("00ff00", temItem.TiaoJianValue.ToString()));
            }

            if (state == 0)//可领取
            {
                temItem.GiftGainState = OverlayPayGiftGainState.CanGain;
            }
            else if (state == 1)
            {
                temItem.GiftGainState = OverlayPayGiftGainState.Gained;
            }
            else
            { 
                temItem.GiftGainState = OverlayPayGiftGainState.CanNotGain;
            }
        }        
    }

    /// <summary>
    /// Applies one state update by gift ID with the same 0/1/other mapping; every row with that ID
    /// is updated, and an unknown ID changes nothing.
    /// </summary>
    public void setLingQuData(int id ,int state)
    {
        for (int i = 0; i < CurrentItems.Count; i++ )
        {
            if (CurrentItems[i].ID == id)
            {
                if (state == 0)//可领取
                {
                    CurrentItems[i].GiftGainState = OverlayPayGiftGainState.CanGain;
                }
                else if (state == 1)
                {
                    CurrentItems[i].GiftGainState = OverlayPayGiftGainState.Gained;
                }
                else
                {
                    CurrentItems[i].GiftGainState = OverlayPayGiftGainState.CanNotGain;
                }
            }
        }
    }
}
