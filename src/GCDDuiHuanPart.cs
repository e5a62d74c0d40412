/*
 * Runs an exchange panel that works in one of four modes. InitPartData chooses the mode, fills the
 * header and balance, and asks the server for exchange info. RefreshDate takes the per-item daily
 * exchange counts and builds the left type list from DuiHuanType.xml. Choosing a type runs
 * listBox_SelectionChanged, which calls ShowIteminfo to build the right-hand rows from
 * DuiHuanItems.xml. A row's button sends the exchange request, and UpdateMojingZhi then records it
 * in dayDuiHuanNumDict and rebuilds the rows. UpdateJifenZhi and RefreshExChangeDate check the
 * rows against the balance again; that balance lives as text in valueText and is parsed as an
 * integer, so it must stay numeric.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using Server.Tools;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

public class GCDDuiHuanPart : UserControl
{
    public ListBox _TypeList;
    public ListBox _ItemList;
    public GButton _Close;

    public UISprite title;

    public TextBlock valueText;
    public TextBlock typeText;
    public TextBlock hintText;
    public TextBlock petHintText;

    /// <summary>
    /// Raised with ID -1 when the close button is released, so the owner can react to the panel
    /// closing.
    /// </summary>
    public DPSelectedItemBoolEventHandler DPSelectedItem;

    /// <summary>
    /// Spring panel whose target is reset to a fixed point each time a type is selected, scrolling
    /// the view back to its start position.
    /// </summary>
    public SpringPanel UIDragPl;

    public UILabel lab_title;
    public UISprite spr_money;

    GoodsData gd;
    private LianluEquipItem SelectedTypeItem;
    /// <summary>
    /// Taken from _TypeList.ItemsSource in InitializeComponent, so clearing or adding here changes
    /// the visible type list; InitializeComponent must run before RefreshDate.
    /// </summary>
    private ObservableCollection ItemCollectionType;
    /// <summary>
    /// Taken from _ItemList.ItemsSource, so ShowIteminfo's Clear and Add calls rebuild the visible
    /// rows directly.
    /// </summary>
    private ObservableCollection ItemCollectionItemList;
    private int duHuanType;//0兑换精元   1兑换祈福积分  2兑换精灵和精灵蛋积分 3兑换帮贡
    /// <summary>
    /// Maps an exchange item ID to how many times it was exchanged today. RefreshDate replaces it
    /// with the server's dictionary, UpdateMojingZhi adds to it locally, and it may be null until
    /// one of them runs.
    /// </summary>
    Dictionary<int, int> dayDuiHuanNumDict;

    /// <summary>
    /// Compared with each row's NeedZhanMengLevel in ShowIteminfo when SaleType is 3; it stays 0
    /// until RefreshBangHuiExChangeDate sets it, so any positive requirement disables the row until
    /// then.
    /// </summary>
    int m_BangHuiLevel = 0;

    /// <summary>
    /// Last type entry chosen in the type list; RefreshExChangeDate does nothing while it is null,
    /// and UpdateMojingZhi rebuilds rows from its DuiHuanType and SaleType.
    /// </summary>
    private GCDDuiHuanTypeItem tempitem;
    /// <summary>
    /// Row whose exchange button was last pressed; UpdateMojingZhi reads it without a null check,
    /// so it has to be set by a button press first.
    /// </summary>
    private DuiHuanItem tempDuiHuanItem;

    // 显示帮助
    public void ShowHelpAnim(int id, int state = 0)
    {
        // A positive state highlights a target and zero or below removes the mask. Ids under 1000
        // are row indexes, so id 2 masks the third row's button; 10000 masks the close button, and
        // any other id changes nothing.
        if (state > 0)
        {
            if (id < 1000)
            {
                // The cast result is checked for null, so the id has to point at a row of
                // DuiHuanItem type for a mask to appear.
                DuiHuanItem item = U3DUtils.AS<DuiHuanItem>(_ItemList.ItemsSource.GetAt(id));
                if (null != item)
                {
                    SystemHelpPart.SetMask(item.duihuanBtn, new Vector4());
                }
            }
            else if (id == 10000)
            {
                SystemHelpPart.SetMask(_Close, new Vector4());
            }
        }
        else
        {
            SystemHelpPart.HideMask();
        }
    }

    /// <summary>
    /// Caches both lists' item collections and wires the type-selection and close handlers; the
    /// close handler fires the owner event before telling the help system the panel is inactive.
    /// </summary>
    protected override void InitializeComponent()
    {
        ItemCollectionType = _TypeList.ItemsSource;
        ItemCollectionItemList = _ItemList.ItemsSource;

        _TypeList.SelectionChanged = this.listBox_SelectionChanged;
        _Close.MouseLeftButtonUp = (object s, MouseEvent e) =>
        {
            if (DPSelectedItem != null)
            {
                // 操作事件
                DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = -1 });
            }
            SystemHelpMgr.OnAction(UIObjIDs.MUDuiHuanPart, HelpStateEvents.Inactived);
        };
    }

    /// <summary>
    /// Each mode 0 to 3 sets the title, the balance label and the currency sprite, and shows at
    /// most one of the two hint texts; any other value leaves the header untouched but still sends
    /// the exchange-info request at the end.
    /// </summary>
    public void InitPartData(int Type)
    {
        duHuanType = Type;
        if (duHuanType == 0)
        {
            lab_title.text = Global.GetLanguagesByName("GCDDuiHuanPart_jjdh");
            title.spriteName = "yubiduihuan";
            typeText.Text = Global.GetLanguagesByName("GCDDuiHuanPart_jjz");
            // Mode 0 and mode 3 read the balance from local role data, so valueText is filled at
            // once.
            valueText.Text = AldaRix.GameEngine.Logic.Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.TianDiJingYuan).ToString();
            hintText.gameObject.SetActive(false);
            petHintText.gameObject.SetActive(false);
            spr_money.spriteName = "mojing";
        }
        else if (duHuanType == 1)
        {
            lab_title.text = Global.GetLanguagesByName("GCDDuiHuanPart_qfjfdh");
            // The balance for this mode is requested from the server; valueText is set to "0"
            // meanwhile and changes only when UpdateJifenZhi writes it.
            GameInstance.Game.SpriteGetZaJinDanJiFen();
            title.spriteName = "jifenduihuan";
            typeText.Text = Global.GetLanguagesByName("GCDDuiHuanPart_jfz");
            // With "0" as the balance, every row that costs more than zero comes up greyed and
            // disabled in ShowIteminfo until the real value arrives.
            valueText.Text = "0";
            petHintText.gameObject.SetActive(false);
            hintText.gameObject.SetActive(true);
            spr_money.spriteName = "qifujifen";
        }
        else if (duHuanType == 2)
        {
            lab_title.text = Global.GetLanguagesByName("GCDDuiHuanPart_cwjfdh");
            GameInstance.Game.SpriteGetJingLingZhaoHuanJiFen();
            title.spriteName = "jifenduihuan";
            typeText.Text = Global.GetLanguagesByName("GCDDuiHuanPart_jfz");
            valueText.Text = "0";
            hintText.gameObject.SetActive(false);
            petHintText.gameObject.SetActive(true);
            spr_money.spriteName = "moneyJifen";
        }
        else if (duHuanType == 3)
        {
            lab_title.text = Global.GetLanguagesByName("GCDDuiHuanPart_zgdh");
            title.spriteName = "jifenduihuan";
            typeText.Text = Global.GetLanguagesByName("GCDDuiHuanPart_zgz");
            valueText.Text = Global.Data.roleData.BangGong.ToString();
            hintText.gameObject.SetActive(false);
            petHintText.gameObject.SetActive(false);
            spr_money.spriteName = "zg";
        }
        //发送兑换协议
        GameInstance.Game.SpriteGetBindDiamondExchangeInfoCmd();
    }

    /// <summary>
    /// Saves the daily counts first, so they are kept even when the XML is missing, then rebuilds
    /// the type list from scratch.
    /// </summary>
    public void RefreshDate(Dictionary<int, int> dict)
    {
        dayDuiHuanNumDict = dict;
        XElement xml = Global.GetGameResXml("DuiHuanType.xml");
        // Without the XML the old type list stays as it was, and the help system is not notified.
        if (xml == null)
        {
            return;
        }
        XElement xmlnode = Global.GetXElement(xml, "DuiHuan");
        List<XElement> xmlList = Global.GetXElementList(xmlnode, "*");
        ItemCollectionType.Clear();

        for (int i = 0; i < xmlList.Count; i++)
        {
            XElement node = xmlList[i];

            if (node == null) { continue; }

            // Only entries whose SaleType matches the current mode are shown, which ties each
            // type's SaleType to duHuanType for the later cost lookups.
            if (duHuanType != Global.GetXElementAttributeInt(node, "SaleType"))
            {
                continue;
            }

            // An OccupCondition of -1 lets every occupation see the entry; any other value must
            // equal the role's base occupation as computed by CalcOriginalOccupationID.
            if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != Global.GetXElementAttributeInt(node, "OccupCondition") && Global.GetXElementAttributeInt(node, "OccupCondition") != -1)
            {
                continue;
            }
            string StartTime = Global.GetXElementAttributeStr(node, "PubStartTime");
            string EndTime = Global.GetXElementAttributeStr(node, "PubEndTime");
            // Entries whose PubStartTime to PubEndTime window does not include the present are
            // left out.
            if (Global.InLimitTimeRange(StartTime, EndTime) == false)
            {
                continue;
            }

            GCDDuiHuanTypeItem item = U3DUtils.NEW<GCDDuiHuanTypeItem>();
            // The Image attribute is the file name inserted into the hybrid image path.
            item.image.URL = StringUtil.substitute("NetImages/GameRes/Images/Hybrid/{0}.png", Global.GetXElementAttributeStr(node, "Image"));
            item.image.transform.localScale = new Vector3(330, 100, 0);
            item.image.transform.localPosition = new Vector3(12, 0, -0.01f);
            item.title.Text = Global.GetXElementAttributeStr(node, "Name");
            item.info.Text = Global.GetXElementAttributeStr(node, "Description");
            // The entry's ID becomes DuiHuanType, which ShowIteminfo matches against each row's
            // DuiHuanType attribute.
            item.DuiHuanType = Global.GetXElementAttributeInt(node, "ID");
            item.SaleType = Global.GetXElementAttributeInt(node, "SaleType");

            // The background plate is picked from a fixed set by entry ID; IDs not listed keep the
            // prefab's own background.
            switch (item.DuiHuanType)
            {
                case 3000:
                case 3001:
                case 3002:
                    item.bak.gameObject.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/Images/Plate/lianluEquipItem_duihuan_bak3.png";
                    break;
                case 3010:
                case 3011:
                case 3012:
                case 301:
                    item.bak.gameObject.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/Images/Plate/lianluEquipItem_duihuan_bak4.png";
                    break;
                case 200:
                case 201:
                case 4000:
                    item.bak.gameObject.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/Images/Plate/lianluEquipItem_duihuan_bak.png";
                    break;
                case 4001:
                case 3020:
                case 5000:
                case 6000:
                    item.bak.gameObject.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/Images/Plate/lianluEquipItem_duihuan_bak2.png";
                    break;
                default:
                    break;
            }

            item.bak.transform.localScale = new Vector3(322, 90, 0);
            ItemCollectionType.Add(item);
        }
        // Points the selection at the first entry; the rows themselves are built by ShowIteminfo,
        // which is reached through listBox_SelectionChanged.
        _TypeList.SelectedIndex = 0;

        UIDraggablePanel pl = _TypeList.transform.parent.GetComponent<UIDraggablePanel>();
        // With more than four entries the list can be dragged; with four or fewer the scroll panel
        // stays off.
        if (_TypeList.transform.childCount > 4)
        {
            pl.enabled = true;
        }
        else
        {
            pl.enabled = false;
        }

        SystemHelpMgr.OnAction(UIObjIDs.MUDuiHuanPart, HelpStateEvents.Actived);
    }

    /// <summary>
    /// A result below 1 is a failure: -7 and -6 get their own messages, and any other code is shown
    /// inside a generic message. Every outcome, success included, goes out as an Error-type message
    /// in a box.
    /// </summary>
    public void OnDuiHuanResult(int result, int goodsDbID, int jingYuan, double experience)
    {
        if (result < 1)
        {
            if (result == -7)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang("该装备不能兑换到任何精元和经验")));
            }
            else if (result == -6)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang("装备等级不够")));
            }
            else
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang("精元置换时发生错误:{0}"), result));
            }
        }
        else
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang("精元置换成功")));
        }
    }
    #region 事件
    /// <summary>
    /// Shows the chosen entry's image, hides the image of every other entry, remembers the choice
    /// and builds its rows.
    /// </summary>
    private void listBox_SelectionChanged(object sender, EventArgs e)
    {
        GCDDuiHuanTypeItem item = U3DUtils.AS<GCDDuiHuanTypeItem>(_TypeList.SelectedItem);
        if (null == item)
        {
            return;
        }
        if (null == item)
        {
            return;
        }
        item.image.gameObject.SetActive(true);
        int len = _TypeList.transform.childCount;
        // Children are compared by DuiHuanType, so two entries with the same ID would both keep
        // their image visible. Every child must carry a GCDDuiHuanTypeItem component.
        for (int i = 0; i < len; i++)
        {
            GameObject child = _TypeList.getChildAt(i);
            GCDDuiHuanTypeItem temp = child.GetComponent<GCDDuiHuanTypeItem>();
            if (temp.DuiHuanType != item.DuiHuanType)
            {
                temp.image.gameObject.SetActive(false);
            }
        }

        // Stored so that UpdateMojingZhi and RefreshExChangeDate can later work on the same type.
        tempitem = item;
        UIDragPl.target.x = 161;
        UIDragPl.target.y = 32;
        UIDragPl.enabled = true;

        ShowIteminfo(item.DuiHuanType, item.SaleType);
    }

    /// <summary>
    /// Clears and rebuilds every row for one exchange type. For each matching node it sets the cost
    /// slot, the daily limit, the reward icon and the optional required-goods slot, disables rows
    /// the player cannot pay for, and wires a button that sends the exchange request.
    /// </summary>
    private void ShowIteminfo(int type, int SaleType)
    {
        XElement xml = Global.GetGameResXml("DuiHuanItems.xml");
        if (xml == null)
        {
            return;
        }
        XElement xmlnode = Global.GetXElement(xml, "Items");
        List<XElement> xmlList = Global.GetXElementList(xmlnode, "*");
        ItemCollectionItemList.Clear();
        int index = 0;
        for (int i = 0, len = xmlList.Count; i < len; i++)
        {
            XElement node = xmlList[i];

            if (node == null) { continue; }

            // Nodes whose DuiHuanType is not the selected type's ID are skipped.
            if (type != Global.GetXElementAttributeInt(node, "DuiHuanType"))
            {
                continue;
            }

            string needitems = Global.GetXElementAttributeStr(node, "NeedGoods");

            // For type 200 in mode 0, a row with no NeedGoods is hidden once the role's goods list
            // holds any item whose config category is 22. The config lookup is assumed to return
            // non-null for every owned goods ID.
            if (type == 200 && SaleType == 0 && string.IsNullOrEmpty(needitems))
            {
                if (null != Global.Data.roleData.GoodsDataList)
                {
                    bool hasEquip = false;
                    for (int j = 0, jlen = Global.Data.roleData.GoodsDataList.Count; j < jlen; j++)
                    {
                        GoodsData goodsData = Global.Data.roleData.GoodsDataList[j];
                        if (null == goodsData)
                        {
                            continue;
                        }
                        GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(goodsData.GoodsID);
                        if (vo.Categoriy == 22)
                        {
                            hasEquip = true;
                            break;
                        }
                    }
                    if (hasEquip)
                    {
                        continue;
                    }
                }
            }

            // Builds and positions the row; it is added to the list before its fields are filled.
            DuiHuanItem item = U3DUtils.NEW<DuiHuanItem>();
            item.TargetGoods.transform.localPosition = new Vector3(134, 5, -0.1f);
            item.jiaSprite.transform.localPosition = new Vector3(-16, 5, 0);
            item.jiaSprite.MakePixelPerfect();
            item.jiaSprite.transform.localEulerAngles = new Vector3(0, 0, 180);
            item.bak.transform.localPosition = new Vector3(56, 4, 0);
            item.bak.transform.localScale = new Vector3(734, 100, 0);
            // index counts only rows actually added, so the 1st, 3rd and 5th rows show the stripe
            // background no matter how many nodes were skipped.
            item.bak.gameObject.SetActive(index % 2 == 0 ? true : false);

            ItemCollectionItemList.Add(item);
            item.itemID = Global.GetXElementAttributeInt(node, "ID");
            item.SourceGoods.BackSpriteName0 = "bagGrid4_bak";
            item.SourceGoods.BackgroundSprite0.type = UISprite.Type.Simple;
            item.SourceGoods.BackgroundSprite0.MakePixelPerfect();

            item.SourceGoods.ContentText.Label.transform.localPosition = new Vector3(36, 28, -2);
            item.SourceGoods.ContentText.Label.color = new Color(0.8980392f, 0.8352941f, 0.7372549f, 1f);
            item.SourceGoods.ContentText.Label.effectStyle = UILabel.Effect.Outline;
            item.SourceGoods.ContentText.Label.effectColor = new Color(0.8980392f, 0.8352941f, 0.7372549f, 0.19607843f);

            // The cost shown in the first slot comes from the attribute that matches SaleType. The
            // text is later parsed as an integer, so the attribute must be numeric; for a SaleType
            // outside 0 to 3 the prefab text is left in place.
            if (SaleType == 0)
            {
                item.SourceGoods.GoodImg.URL = "NetImages/GameRes/Images/Hybrid/mojing.png";
                item.SourceGoods.ContentText.Text = Global.GetXElementAttributeStr(node, "MoJing");
            }
            else if (SaleType == 1)
            {
                item.SourceGoods.GoodImg.URL = "NetImages/GameRes/Images/Goods/6008.png";
                item.SourceGoods.GoodImg.transform.localPosition = new Vector3(0, 0, -0.5f);
                item.SourceGoods.ContentText.Text = Global.GetXElementAttributeStr(node, "QiFuJiFen");
            }
            else if (SaleType == 2)
            {
                item.SourceGoods.GoodImg.URL = "NetImages/GameRes/Images/Hybrid/jifen.png";
                item.SourceGoods.GoodImg.transform.localScale = new Vector3(59, 59, 0);
                item.SourceGoods.GoodImg.transform.localPosition = new Vector3(0, -4, -0.5f);
                item.SourceGoods.ContentText.Text = Global.GetXElementAttributeStr(node, "PetJiFen");
            }
            else if (SaleType == 3)
            {
                item.SourceGoods.GoodImg.URL = "NetImages/GameRes/Images/Hybrid/zgd.png";//帮贡
                item.SourceGoods.GoodImg.transform.localScale = new Vector3(59, 59, 0);
                item.SourceGoods.GoodImg.transform.localPosition = new Vector3(0, -4, -0.5f);
                item.SourceGoods.ContentText.Text = Global.GetXElementAttributeStr(node, "ZhanGong");
            }

            // DayDuiHuanNum of -1 means no daily limit; any other value is the daily maximum.
            int DayMaxNum = Global.GetXElementAttributeInt(node, "DayDuiHuanNum");

            if (DayMaxNum != -1)
            {
                if (dayDuiHuanNumDict != null)
                {
                    if (dayDuiHuanNumDict.ContainsKey(item.itemID))
                    {
                        // Remaining count is the maximum minus today's count, floored at 0: with a
                        // maximum of 5 and 3 used, 2 is shown; with 7 used, 0 is shown.
                        int needNum = DayMaxNum - dayDuiHuanNumDict.GetValue(item.itemID);
                        needNum = needNum >= 0 ? needNum : 0;
                        item.xianzhiText.Text = string.Format(Global.GetLanguagesByName("GCDDuiHuanPart_jrkd"), needNum);
                        item.iDayDuiHuanNum = needNum;
                    }
                    else
                    {
                        // An item missing from the dictionary has not been exchanged today, so the
                        // full maximum is shown.
                        item.xianzhiText.Text = string.Format(Global.GetLanguagesByName("GCDDuiHuanPart_jrkd"), DayMaxNum);
                        item.iDayDuiHuanNum = DayMaxNum;
                    }
                }
                else
                {
                    item.xianzhiText.Text = string.Format(Global.GetLanguagesByName("GCDDuiHuanPart_jrkd"), DayMaxNum);
                    item.iDayDuiHuanNum = DayMaxNum;
                }

                item.xianzhiText.transform.localPosition = new Vector3(304, -27, 0);
                item.duihuanBtn.transform.localPosition = new Vector3(304, 17, 0);
                item.duihuanBtn.transform.FindChild("Label").transform.localPosition = new Vector3(0, -3, -1);
            }
            else
            {
                // -1 in iDayDuiHuanNum tells UpdateMojingZhi not to count this row down, and the
                // button is centred because no limit text is shown.
                item.iDayDuiHuanNum = -1;
                item.duihuanBtn.transform.localPosition = new Vector3(304, 2, 0);
                item.duihuanBtn.transform.FindChild("Label").transform.localPosition = new Vector3(0, -3, -1);
            }

            //显示获得物品
            GetIcon(Global.GetXElementAttributeStr(node, "NewGoods"), item.TargetGoods);

            // NeedGoodID, isUsingNeedGood and needGoodsData are new for each row and are captured
            // by that row's button handler.
            int NeedGoodID = 0;

            bool isUsingNeedGood = false;
            GoodsData needGoodsData = null;

            // Without required goods the second slot is hidden and the cost slot moves left to
            // fill the space.
            if (string.IsNullOrEmpty(needitems))
            {
                item.SourceGoods2.gameObject.SetActive(false);
                item.SourceGoods.transform.localPosition = new Vector3(-174, 5, -1);
            }
            else
            {
                item.SourceGoods.transform.localPosition = new Vector3(-120, 5, -1);
                item.SourceGoods2.transform.localPosition = new Vector3(-220, 5, -1);
                item.SourceGoods2.gameObject.SetActive(true);
                //显示需要物品
                GetIcon(needitems, item.SourceGoods2);

                item.SourceGoods2.BackgroundSprite0.gameObject.SetActive(true);
                // NeedGoods is comma-separated with the goods ID first; the same string also goes
                // to GetIcon, which expects seven numeric fields.
                string[] temp = needitems.Split(',');
                if (temp != null && !string.IsNullOrEmpty(temp[0]))
                {
                    NeedGoodID = int.Parse(temp[0]);
                    // Looks through equipped goods for the required ID; a match is unequipped
                    // through SpriteModGoods before the exchange request is sent.
                    Dictionary<int, GoodsData> UsingGoodsDataList = Global.GetUsingGoodsDataList();
                    if (null != UsingGoodsDataList)
                    {
                        foreach (var item1 in UsingGoodsDataList)
                        {
                            if (null != item1.Value && item1.Value.GoodsID == NeedGoodID)
                            {
                                needGoodsData = item1.Value;
                                isUsingNeedGood = true;
                                break;
                            }
                        }
                    }
                    //判断该兑换物品是否装备
                    int total = Global.GetTotalGoodsCountByID(NeedGoodID);

                    // When more than one copy is counted, the equipped copy is not touched. For
                    // example, one equipped and one in the bag give a total of 2, so no unequip is
                    // sent.
                    if (total > 1)
                    {
                        if (isUsingNeedGood)
                        {
                            isUsingNeedGood = false;
                        }
                    }

                    // With no copies the required-goods icon turns grey and the button is
                    // disabled; a later RefreshExChangeDate can turn the button back on.
                    if (total > 0)
                    {
                        item.SourceGoods2.GoodImg.ToGrayBitmap = false;
                        item.SourceGoods2.BackgroundSprite1.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.SourceGoods2.GoodImg.ToGrayBitmap = true;
                        item.duihuanBtn.isEnabled = false;
                        item.SourceGoods2.BackgroundSprite1.gameObject.SetActive(false);
                    }
                }
            }

            // Compares the cost with the balance as integers: a cost of "300" against a balance of
            // "250" greys the cost icon and disables the button. Either text failing to parse
            // throws.
            if (Convert.ToInt32(item.SourceGoods.ContentText.Text) > Convert.ToInt32(valueText.Text))
            {
                item.SourceGoods.GoodImg.ToGrayBitmap = true;
                item.duihuanBtn.isEnabled = false;
            }
            // When the second slot shows a number, it is also compared with the balance and can
            // disable the button.
            if (!string.IsNullOrEmpty(item.SourceGoods2.ContentText.Text))
            {
                if (Convert.ToInt32(valueText.Text) < Convert.ToInt32(item.SourceGoods2.ContentText.Text))
                {
                    item.SourceGoods2.GoodImg.ToGrayBitmap = true;
                    item.duihuanBtn.isEnabled = false;
                }
            }

            // Guild-mode rows need at least NeedZhanMengLevel, checked against m_BangHuiLevel; the
            // requirement text replaces any daily-limit text on the row.
            if (SaleType == 3)//战盟兑换
            {
                int _needBangHuiLevel = Global.GetXElementAttributeInt(node, "NeedZhanMengLevel");
                if (m_BangHuiLevel < _needBangHuiLevel)
                {
                    item.duihuanBtn.isEnabled = false;
                    item.xianzhiText.Text = Global.GetLanguagesByName("GCDDuiHuanPart_zmdj") + _needBangHuiLevel + "{-}";
                }
            }

            // A full bag stops the press before any request. Otherwise it sends a statistics event
            // for type positions 0 to 2, unequips the required item if one was found, and requests
            // the exchange by row ID.
            item.duihuanBtn.MouseLeftButtonUp = (object s, MouseEvent e) =>
            {
                SystemHelpMgr.OnAction(UIObjIDs.MUDuiHuanPartListItemBtn, HelpStateEvents.Clicked);
                // Stored before the bag check, so UpdateMojingZhi works on the last row pressed
                // even if that press was refused.
                tempDuiHuanItem = item;
                if (Global.IsBagFull())
                {
                    Super.HintMainText(Global.GetLanguagesByName("GCDDuiHuanPart_dhsb"), 10, 3);
                    return;
                }
                if (_TypeList.SelectedIndex == 0)
                {
                    Global.SendEvent("200", "结晶兑换护身符次数");
                }
                else if (_TypeList.SelectedIndex == 1)
                {
                    Global.SendEvent("201", "结晶兑换珍贵道具次数");
                }
                else if (_TypeList.SelectedIndex == 2)
                {
                    Global.SendEvent("202", "结晶兑换装备次数");
                }
                if (isUsingNeedGood && needGoodsData != null)
                {
                    GameInstance.Game.SpriteModGoods(2, needGoodsData.Id, needGoodsData.GoodsID, 0, needGoodsData.Site, needGoodsData.GCount, needGoodsData.BagIndex);
                }
                GameInstance.Game.SpriteGetExchangeMoJingAndQiFuCmd(item.itemID);
                return;
            };
            index++;
        }

        // Same drag rule as the type list: rows can be dragged only when there are more than four.
        UIDraggablePanel pl = _ItemList.transform.parent.GetComponent<UIDraggablePanel>();
        if (_ItemList.transform.childCount > 4)
        {
            pl.enabled = true;
        }
        else
        {
            pl.enabled = false;
        }
    }

    /// <summary>
    /// Parses seven comma-separated integers in this order: goods ID, count, Strong, Bination,
    /// Jiang, ExcellencePro, Level. "5,2,0,1,0,0,3" gives goods 5 with count 2 and level 3. Fewer
    /// fields or a non-number throws.
    /// </summary>
    private GGoodIcon GetIcon(string NewGoods, GGoodIcon icon)
    {
        string[] temp = NewGoods.Split(',');
        int goodsID = Convert.ToInt32(temp[0]);
        int GCount = Convert.ToInt32(temp[1]);
        int Strong = Convert.ToInt32(temp[2]);
        int Bination = Convert.ToInt32(temp[3]);
        int Jiang = Convert.ToInt32(temp[4]);
        int ExcellencePro = Convert.ToInt32(temp[5]);
        int Level = Convert.ToInt32(temp[6]);

        // The parsed values go to GetDummyGoodsDataGCD in a different order from the string, so
        // both the order here and the string layout must be kept in step.
        GoodsData gd = Global.GetDummyGoodsDataGCD(goodsID, Bination, Jiang, Level, ExcellencePro, Strong, GCount,0,null);
        GoodVO goodsXmlNode = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
        // An unconfigured goods ID, or one with no image URL, returns null and leaves the icon as
        // it was.
        if (goodsXmlNode == null)
            return null;

        string img_url = Super.GetGoodsImageURLFromIconCode(goodsXmlNode.IconCode);
        if (img_url == null)
        {
            return null;
        }
        icon.Width = 80;
        icon.Height = 80;
        icon.TipType = 1;
        icon.ItemCode = goodsID;
        icon.ItemObject = null;
        icon.BoxTypes = -1;
        icon.BackSpriteName0 = "bagGrid4_bak"; 
        icon.BackgroundSprite0.type = UISprite.Type.Simple;
        icon.BackgroundSprite0.MakePixelPerfect();

        icon.ItemCategory = goodsXmlNode.Categoriy;

        icon.BodyURL = new ImageURL(img_url, false, 0);

        // The tip shows the dummy goods data built in this call, not the field of the same name.
        icon.MouseLeftButtonUp = (object s, MouseEvent e) =>
        {
            GTipServiceEx.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.None, gd);
        };
        Super.InitGoodsGIcon(icon, gd, true, IconTextTypes.Qianghua);

        icon.BackgroundSprite1.type = UISprite.Type.Simple;
        icon.BackgroundSprite1.MakePixelPerfect();
        return icon;
    }
    #endregion
    /// <summary>
    /// 积分刷新
    /// </summary>
    public void UpdateJifenZhi(int jifen)
    {
        // Replaces the balance text and then re-checks the rows already shown, without rebuilding
        // them.
        valueText.Text = jifen.ToString();
        RefreshExChangeDate();
    }

    /// <summary>
    /// Runs after an exchange. The balance is refreshed directly in modes 0 and 3, and by a server
    /// request in modes 1 and 2. The pressed row's remaining count drops by one, the exchange is
    /// recorded in dayDuiHuanNumDict, and the rows are rebuilt.
    /// </summary>
    public void UpdateMojingZhi()
    {
        if (duHuanType == 0)
        {
            valueText.Text = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.TianDiJingYuan).ToString();
        }
        if (duHuanType == 1)
        {
            GameInstance.Game.SpriteGetZaJinDanJiFen();
        }
        if (duHuanType == 2)
        {
            GameInstance.Game.SpriteGetJingLingZhaoHuanJiFen();
        }
        if (duHuanType == 3)
        {
            valueText.Text = Global.Data.roleData.BangGong.ToString();
        }

        if (tempDuiHuanItem.iDayDuiHuanNum != -1)
        {
            // Remaining count is floored at 0: 3 becomes 2, and 0 stays 0.
            int NeedTiems = tempDuiHuanItem.iDayDuiHuanNum - 1 >= 0 ? tempDuiHuanItem.iDayDuiHuanNum - 1 : 0;
            tempDuiHuanItem.xianzhiText.Text = string.Format(Global.GetLanguagesByName("GCDDuiHuanPart_jrkd"), NeedTiems);
            tempDuiHuanItem.iDayDuiHuanNum = NeedTiems;
            if (dayDuiHuanNumDict == null)
            {
                dayDuiHuanNumDict = new Dictionary<int, int>();
            }
            // Both branches have the same effect: the item's count becomes 1 if absent, or goes up
            // by 1 if present.
            if (dayDuiHuanNumDict.Count > 0)
            {
                if (dayDuiHuanNumDict.ContainsKey(tempDuiHuanItem.itemID))
                {
                    dayDuiHuanNumDict[tempDuiHuanItem.itemID] = dayDuiHuanNumDict.GetValue(tempDuiHuanItem.itemID) + 1;
                }
                else
                {
                    dayDuiHuanNumDict.Add(tempDuiHuanItem.itemID, 1);
                }
            }
            else
            {
                dayDuiHuanNumDict.Add(tempDuiHuanItem.itemID, 1);
            }
        }
        // Rebuilding works out the remaining count again from the dictionary: with a maximum of 5
        // and a count that went from 2 to 3, the row shows 2. This needs tempitem to be set.
        ShowIteminfo(tempitem.DuiHuanType, tempitem.SaleType);
    }
    /// <summary>
    /// 清理点开的子界面
    /// </summary>
    public void CleanUpChildWindows()
    {
        // Closes every child window opened from this panel's container.
        Super.CleanUpAllChildWindows(Container);
    }
    /// <summary>
    /// Re-checks the existing rows of the current type against the balance and required goods
    /// without rebuilding them. The button state here depends only on those two; the daily limit
    /// and guild level are not checked again.
    /// </summary>
    public void RefreshExChangeDate()
    {
        if (null == _ItemList)
        {
            return;
        }

        if (null == tempitem)
        {
            return;
        }

        XElement xml = Global.GetGameResXml("DuiHuanItems.xml");
        if (xml == null)
        {
            return;
        }

        // Throws if valueText does not hold an integer.
        int num = int.Parse(valueText.Text);

        XElement xmlnode = Global.GetXElement(xml, "Items");
        List<XElement> xmlList = Global.GetXElementList(xmlnode, "*");

        for (int i = 0; i < xmlList.Count; i++)
        {
            XElement node = xmlList[i];

            if (node == null) { continue; }

            if (tempitem.DuiHuanType != Global.GetXElementAttributeInt(node, "DuiHuanType"))
            {
                continue;
            }

            string NeedItemsStr = Global.GetXElementAttributeStr(node, "NeedGoods");
            // Counts owned copies that meet the full NeedGoods requirement, not just the first ID.
            int total = Global.GetTotalGoodsCountByRequire(NeedItemsStr);
            int dbid = Global.GetXElementAttributeInt(node, "ID");//得到道具item的ID
            int DuiHuanNum = 0;
            // The cost attribute is chosen by duHuanType. This matches ShowIteminfo's SaleType
            // choice because RefreshDate only lists entries whose SaleType equals duHuanType.
            switch (duHuanType)
            {
                case 0:
                    DuiHuanNum = Global.GetXElementAttributeInt(node, "MoJing");
                    break;
                case 1:
                    DuiHuanNum = Global.GetXElementAttributeInt(node, "QiFuJiFen");
                    break;
                case 2:
                    DuiHuanNum = Global.GetXElementAttributeInt(node, "PetJiFen");
                    break;
                case 3:
                    DuiHuanNum = Global.GetXElementAttributeInt(node, "ZhanGong");
                    break;
            }

            // Finds the row built from this node by comparing its stored itemID with the node's
            // ID.
            for (int jlen = _ItemList.transform.childCount, j = 0; j < jlen; j++)//得到道具item
            {
                GameObject go = _ItemList.transform.GetChild(j).gameObject;
                DuiHuanItem item = go.GetComponent<DuiHuanItem>();
                if (item.itemID == dbid)
                {
                    bool hasValue = false;
                    // Affordable when the balance is at least the cost: a balance of 300 covers a
                    // cost of 300, but 299 does not.
                    if (num >= DuiHuanNum)
                    {
                        item.SourceGoods.GoodImg.ToGrayBitmap = false;
                        hasValue = true;
                    }
                    else
                    {
                        item.SourceGoods.GoodImg.ToGrayBitmap = true;
                    }

                    if (string.IsNullOrEmpty(NeedItemsStr))//无需求物品
                    {
                        if (hasValue)
                        {
                            item.duihuanBtn.isEnabled = true;
                        }
                        else
                        {
                            item.duihuanBtn.isEnabled = false;
                        }
                    }
                    else
                    {
                        bool hasGood = false;
                        if (total < 1)
                        {
                            item.SourceGoods2.GoodImg.ToGrayBitmap = true;
                        }
                        else
                        {
                            hasGood = true;
                            item.SourceGoods2.GoodImg.ToGrayBitmap = false;
                        }

                        // With required goods the button needs both the balance and at least one
                        // counted copy.
                        if (hasValue && hasGood != false)
                        {
                            item.duihuanBtn.isEnabled = true;
                        }
                        else
                        {
                            item.duihuanBtn.isEnabled = false;
                        }
                    }
                    // Stops at the first row with this ID, so only one row per ID is updated.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stores the guild level used by ShowIteminfo's SaleType 3 check; the rows already shown take
    /// the new level only when they are next rebuilt.
    /// </summary>
    public void RefreshBangHuiExChangeDate(int level)
    {
        m_BangHuiLevel = level;
        if (null == _ItemList)
        {
            return;
        }
        int Count = _ItemList.transform.childCount;
        if (Count == 0)
        {
            return;
        }
        for (int i = 0; i < Count; i++)
        {
            GameObject go = _ItemList.transform.GetChild(i).gameObject;
            DuiHuanItem item = go.GetComponent<DuiHuanItem>();
        }
    }
}
