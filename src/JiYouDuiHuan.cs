/*
 * Fills a scrolling list of exchange items from an XML config, then updates each item from server
 * data. InitializeComponent takes the list's item collection, builds one item per config row, and
 * wires the recharge button to open the recharge window and close this one. It then asks the game
 * for exchange data with the argument 60. setServerDate and setLeftTimes find items by ID, store
 * the remaining count, and disable the claim button when that count is zero.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using static BasePlayZone;
using Server;
using Server.Data;
using UnityEngine;

public class JiYouDuiHuan : UserControl
{
    public ListBox m_ListXianShiDuiHuan = new ListBox();
    public UILabel m_LblXianShiHuoDongStart;
    public UILabel m_LblXianShiHuoDongEnd;
    public UILabel m_LblXianShiHuoDongInfo;
    public GButton m_BtnChongZhi;

    ObservableCollection m_ListXianShiDuiHuanObC;

    protected override void InitializeComponent()
    {
        base.InitializeComponent();

        if (null != m_ListXianShiDuiHuan)
        {
            m_ListXianShiDuiHuanObC = m_ListXianShiDuiHuan.ItemsSource;
        }

        //数据
        LoadConfigFromXML();

        m_BtnChongZhi.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler(delegate(object s, AldaRix.GameEngine.SilverLight.MouseEvent e)
        {
            GlobalPlayZone.ShowChongZhiWindow();
            GlobalPlayZone.CloseXianShiHudongWindow();
        });

        GameInstance.Game.SpriteGetXianShiDuiHuan(60);
    }

    //设置限购剩余次数
    public void setLeftTimes(int ID, int NUM)
    {
        // This is a linear search by ID that stops at the first match. With duplicate IDs only the
        // first item is updated, and an unknown ID changes nothing.
        for (int i = 0, max = m_ListXianShiDuiHuanObC.Length; i < max; i++)
        {
            JiYouDuiHuanItem item = U3DUtils.AS<JiYouDuiHuanItem>(m_ListXianShiDuiHuanObC.GetAt(i));

            if (item.ID == ID)
            {
                item.leftTimes = NUM;

                // Only a count of exactly zero disables the claim button; any other value,
                // negative included, enables it.
                if (NUM == 0)
                {
                    item.m_BtnLingJiang.isEnabled = false;
                }
                else
                {
                    item.m_BtnLingJiang.isEnabled = true;
                }
                
                break;
            }            
        }
    }

    /// <summary>
    /// 设置服务器端的数据
    /// </summary>
    /// <param name="xianShiDuiHuanData">限时兑换数据</param>
    public void setServerDate(XianShiDuiHuanServerData xianShiDuiHuanData)
    {
        // The server value is shown with a fixed midnight time appended.
        m_LblXianShiHuoDongStart.text = string.Format("{0} 00:00:00", xianShiDuiHuanData.startTime);
        m_LblXianShiHuoDongEnd.text = string.Format("{0} 00:00:00", xianShiDuiHuanData.endTime);
        // For each server entry, the matching item is searched for by ID, and entries with no
        // matching item are skipped.
        for (int i = 0; i < xianShiDuiHuanData.GoodsList.Count; i++)
        {
            XianShiDuiHuanData dataTemp = xianShiDuiHuanData.GoodsList[i];
            for (int j = 0, max = m_ListXianShiDuiHuanObC.Length; j < max; j++)
            {
                JiYouDuiHuanItem item = U3DUtils.AS<JiYouDuiHuanItem>(m_ListXianShiDuiHuanObC.GetAt(j));

                if (item.ID == dataTemp.id)
                {
                    item.leftTimes = dataTemp.PurNum;

                    // The item's goods are replaced only when the server sends goods data, so a
                    // null keeps the config goods.
                    if (dataTemp.goodsData != null)
                    {
                        item.setServerGoodsData(dataTemp.goodsData);
                    }                    

                    if (dataTemp.PurNum == 0)
                    {
                        item.m_BtnLingJiang.isEnabled = false;
                    }
                    else
                    {
                        item.m_BtnLingJiang.isEnabled = true;
                    }                    

                    break;
                }
            }
        }
    }

    //设置界面数据
    void LoadConfigFromXML()
    {
        XElement xml = Global.GetGameResXml("Config/XianShiGifts/XianShiJiYou.xml");

        // When the config file is missing, the list keeps whatever items it already held.
        if (null == xml)
        {
            GCDDebug.Log("null == xml");
            return;
        }

        List<XElement> reclist = Global.GetXElementList(xml, "JiYou");
        LoadJiangLiInfo(reclist);                             //奖励档位信息
    }

    //档位级档位可获得奖励
    void LoadJiangLiInfo(List<XElement> xml)
    {
        // Clearing comes before the null check, so a null row list still empties the items built
        // earlier.
        m_ListXianShiDuiHuanObC.Clear();
        if (null == xml) return;

        int ID = 0;

        XElement xe = null;
        for (int i = 0; i < xml.Count; i++)
        {
            xe = xml[i];

            JiYouDuiHuanItem item = U3DUtils.NEW<JiYouDuiHuanItem>();    //需要的档位信息            

            // Odd indices hide the background, so rows alternate: index 0 keeps it, 1 hides it, 2
            // keeps it.
            if (i % 2 != 0)
            {
                item.bak.gameObject.SetActive(false);
            }

            ID          = Global.GetXElementAttributeInt(xe, "ID");
            string goodsStr    = Global.GetXElementAttributeStr(xe, "Goods");
            string awardStr = Global.GetXElementAttributeStr(xe, "Award");

            item.setData(ID, goodsStr,awardStr);

            // Items are added in file order, which sets both the display order and that background
            // pattern.
            m_ListXianShiDuiHuanObC.Add(item);
        }
    }

    public void QueryServerInfo()
    {
    }

    public void InitDataFromServerInfo(List<int> activeData)
    {
        return;
    }

    public void RefreshDataFromGainedInfo(int ID)
    {
        return;
    }

    protected virtual void OnEnable()
    {

    }

    void OnDestroy()
    {

    }
}
