/*
 * Shows a list of reward rows, one per child of the Config element in a game resource XML, and
 * keeps each row's button in step with server data. InitializeComponent sends
 * SpriteReXiaoFanLiInfo(58) and then loads the config; initXmlDate parses the rows and hands off
 * to initItem, which creates one HuangJinZhenPinItem per row and fills its icons through
 * addGoodIcon. refreshSetServerDate then sets the time labels, each row's state and its progress
 * text, and refreshLiangquData updates single rows afterwards. Both refresh methods work on
 * huangJinZhenPinItemList, so they affect rows only once initItem has run.
 */
using AldaRix.GameFramework.Logic;
using UnityEngine;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using Server.Data;
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine;

public class HuangJinZhenPin : UserControl
{
    public UIPanel contentPanel;
    public ListBox listBox;
    private ObservableCollection listBoxObc;

    public UILabel startTime;
    public UILabel endTime;

    public UILabel ruleLabel;

    /// <summary>
    /// Parsed config rows in file order, rebuilt on every initXmlDate call.
    /// </summary>
    List<HuangJinZhenPinDate> huangJinZhenPinDateList = new List<HuangJinZhenPinDate>();
    /// <summary>
    /// One row control per config row, in the same order as huangJinZhenPinDateList; the refresh
    /// methods look rows up here by id.
    /// </summary>
    List<HuangJinZhenPinItem> huangJinZhenPinItemList = new List<HuangJinZhenPinItem>();

    public HuangJinZhenPin() : base()
    {
    }

    protected override void InitializeComponent()
    {
        AldaRix.GameEngine.Network.GameInstance.Game.SpriteReXiaoFanLiInfo(58);
        initXmlDate();
    }

    void initXmlDate()
    {
        XElement xmlConfig = Global.GetGameResXml(string.Format("Config/XianShiGifts/XianShiDanBiChongZhi.Xml"));
        if (xmlConfig == null)
            return;

        // Every child element of Config becomes one row, whatever its tag name.
        List<XElement> xml_list = Global.GetXElementList(Global.GetXElement(xmlConfig, "Config"), "*");
        if (xml_list == null)
            return;
        // Clearing first keeps a repeated call from appending duplicate rows.
        if (huangJinZhenPinDateList.Count != 0)
        {
            huangJinZhenPinDateList.Clear();
        }

        for (int i = 0; i < xml_list.Count; i++)
        {
            HuangJinZhenPinDate pindate = new HuangJinZhenPinDate();
            pindate.ID = Global.GetXElementAttributeInt(xml_list[i], "ID");
            pindate.ChongZhiZuanShi = Global.GetXElementAttributeInt(xml_list[i], "ChongZhiZuanShi");
            pindate.GoodsOne = Global.GetXElementAttributeStr(xml_list[i], "GoodsOne");
            pindate.GoodsTwo = Global.GetXElementAttributeStr(xml_list[i], "GoodsTwo");
            huangJinZhenPinDateList.Add(pindate);
        }

        initItem();
    }

    /// <summary>
    /// Clears both the visible list and the item list before rebuilding, so a second call does not
    /// double the rows. Each label starts with the threshold alone until refreshSetServerDate
    /// rewrites it with progress.
    /// </summary>
    public void initItem()
    {
        if (listBox != null)
        {
            listBox.Clear();
        }
        if (huangJinZhenPinItemList != null)
        {
            huangJinZhenPinItemList.Clear();
        }

        listBoxObc = listBox.ItemsSource;
        if (huangJinZhenPinDateList.Count != 0)
        {
            for (int i = 0; i < huangJinZhenPinDateList.Count; i++)
            {
                HuangJinZhenPinItem item = U3DUtils.NEW<HuangJinZhenPinItem>();
                item.id = huangJinZhenPinDateList[i].ID;
                item.tiaoJianlabel.text = string.Format(Global.GetLanguagesByName("HuangJinZhenPin_DanChong"), huangJinZhenPinDateList[i].ChongZhiZuanShi.ToString());
                item.money = huangJinZhenPinDateList[i].ChongZhiZuanShi;
                addGoodIcon(huangJinZhenPinDateList[i].GoodsOne, huangJinZhenPinDateList[i].GoodsTwo , item);
                listBoxObc.Add(item);
                huangJinZhenPinItemList.Add(item);
            }
        }
    }

    /// <summary>
    /// Fills the row's own icon list. Every '|'-separated entry of goodsID1 is shown, while
    /// goodsID2 contributes only the entry at the index of the player's Occupation, so its entries
    /// are ordered by occupation. Each entry is split on ',' and the parts are passed to
    /// Global.CreateGGoodIcon. An empty argument adds nothing.
    /// </summary>
    public void addGoodIcon(string goodsID1,string goodsID2, HuangJinZhenPinItem item)
    {
        if (item != null)
        {
            if (item.listBox != null)
            {
                item.listBox.Clear();                
            }
            item.ItemCollection = item.listBox.ItemsSource;
        }
        else
        {
            return;
        }
        List<string> strList = new List<string>();
        //添加道具
        if (goodsID1 != string.Empty)
        {
            string[] notitemWardList = goodsID1.Split('|');
            for (int i = 0; i < notitemWardList.Length; i++)
            {
                strList.Add(notitemWardList[i]);
            }
        }
        if (goodsID2 != string.Empty)
        {
            string[] notitemWardList = goodsID2.Split('|');
            // With goodsID2 of "a|b|c" and Occupation 1, only "b" is added.
            strList.Add(notitemWardList[Global.Data.roleData.Occupation]);           
        }
        
        //添加道具
        for (int i = 0; i < strList.Count; i++)
        {          
            string[] sa = strList[i].Split(',');
            GGoodIcon icon = Global.CreateGGoodIcon(sa);
            // Clicking an icon resets SelfBagOnly to false and then shows a goods tip for the
            // icon's ItemObject.
            icon.MouseLeftButtonUp = (s, e) =>
            {
                if (s != null)
                {
                    GGoodIcon i = s as GGoodIcon;
                    if (i != null)
                    {                 
                        GTipServiceEx.SelfBagOnly = false;
                        GTipServiceEx.ShowTip(null, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, i.ItemObject as GoodsData);
                    }
                }
            };
            item.ItemCollection.Add(icon);
        }
    }

    /// <summary>
    /// Dates get a fixed midnight suffix, so startTime and endTime are expected as date-only
    /// strings. The progress text caps the shown amount at the row's threshold: with money 500,
    /// toDayConsume 800 gives 500/500 and 300 gives 300/500; equal values take the else branch and
    /// show the same.
    /// </summary>
    public void refreshSetServerDate(string startTime, string endTime, Dictionary<int, int> ItemDic, int toDayConsume)
    { 
        this.startTime.text = string.Format("{0} 00:00:00", startTime);
        this.endTime.text = string.Format("{0} 00:00:00", endTime);

        // Each item takes its state from ItemDic by its own id. An id missing from ItemDic gets
        // the default state.
        int a = 0;
        // k advances only at the end of the body, so each row is visited once.
        for (int k = 0; k < huangJinZhenPinItemList.Count; )
        {
            a = huangJinZhenPinItemList[k].id;
            {
                int state;
                if (ItemDic.TryGetValue(a, out state))
                    setReceiveState(huangJinZhenPinItemList[k], state);
                else
                    setReceiveState(huangJinZhenPinItemList[k]);

                if (toDayConsume > huangJinZhenPinItemList[k].money)
                {
                    huangJinZhenPinItemList[k].tiaoJianlabel.text = string.Format(Global.GetLanguagesByName("HuangJinZhenPin_DanChong2"), Global.GetColorStringForNGUIText("00ff00", huangJinZhenPinItemList[k].money.ToString()), Global.GetColorStringForNGUIText("00ff00", "/"), Global.GetColorStringForNGUIText("00ff00", huangJinZhenPinItemList[k].money.ToString()));
                }
                else
                {
                    huangJinZhenPinItemList[k].tiaoJianlabel.text = string.Format(Global.GetLanguagesByName("HuangJinZhenPin_DanChong2"), Global.GetColorStringForNGUIText("00ff00", toDayConsume.ToString()), Global.GetColorStringForNGUIText("00ff00", "/"), Global.GetColorStringForNGUIText("00ff00", huangJinZhenPinItemList[k].money.ToString()));
                }

                k++;
            }
        }
    }

    /// <summary>
    /// State 0 shows a claim button. State 1 shows the claimed sprite and hides the button and
    /// condition label. Any other value, including the default 2 used for ids the server did not
    /// send, shows a pay button. States 0 and 2 replace the row's DPSelectedItem, so the button's
    /// click follows the latest of those states.
    /// </summary>
    public void setReceiveState(HuangJinZhenPinItem item, int state = 2)
    {
        if (item != null)
        {
            if (state == 0)
            {
                item.btnLingQu.gameObject.SetActive(true);
                item.btnLingQu.Label.text = Global.GetLanguagesByName("HuangJinZhenPin_NotGet");
                item.yiLingQuSprit.gameObject.SetActive(false);
                item.tiaoJianlabel.gameObject.SetActive(true);
                item.DPSelectedItem = (s, e) =>
                {
                    // Claiming needs more than one free bag slot; otherwise a hint is shown and
                    // nothing is sent.
                    if (Global.GetBaoGuoSpaceCount() > 1)
                    {
                        lingqu(e.ID);
                    }
                    else
                    {
                        Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("HuangJinZhenPin_GetFailed")), 10, 3);
                    }
                };
            }
            else if (state == 1)
            {
                item.btnLingQu.gameObject.SetActive(false);
                item.yiLingQuSprit.gameObject.SetActive(true);
                item.tiaoJianlabel.gameObject.SetActive(false);
            }
            else
            {
                item.btnLingQu.gameObject.SetActive(true);
                item.btnLingQu.Label.text = Global.GetLanguagesByName("HuangJinZhenPin_Pay");
                item.yiLingQuSprit.gameObject.SetActive(false);
                item.tiaoJianlabel.gameObject.SetActive(true);
                item.DPSelectedItem = (s, e) =>
                {
                    // Closes the window through CloseXianShiHudongWindow before opening
                    // ShowChongZhiWindow.
                    PlayZone.GlobalPlayZone.CloseXianShiHudongWindow();
                    PlayZone.GlobalPlayZone.ShowChongZhiWindow();
                };
            }
        }
    }

    /// <summary>
    /// Updates every row whose id matches; an id with no matching row changes nothing.
    /// </summary>
    public void refreshLiangquData(int id, int state)
    {
        for (int i = 0; i < huangJinZhenPinItemList.Count; i++)
        {
            if (huangJinZhenPinItemList[i].id == id)
            {
                setReceiveState(huangJinZhenPinItemList[i], state);
            }
        }
    }

    public void lingqu(int id)
    {
        // Sends the row id together with the same 58 passed to SpriteReXiaoFanLiInfo in
        // InitializeComponent.
        AldaRix.GameEngine.Network.GameInstance.Game.SpriteXianShiHuoDongLingQu(58, id);
    }
}
