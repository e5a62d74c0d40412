/*
 * Implements the guild window, a UserControl that shows the player's guild details and hosts
 * several sub-panels behind a tab strip. InitializeComponent wires the buttons, then InitNotice
 * and InitPageButton run. InitPageButton builds one tab per entry in an XML config and simulates a
 * click on the preselected tab, and RefreshSelectedData then shows that page, creating its
 * sub-panel on first use. Server replies come back through the public Notify* methods. These cache
 * data in the static MyBangHuiDetailData, update labels, and forward to a sub-panel only if that
 * panel currently exists. The donate, build and event windows are separate popups, created on
 * demand and removed through their DPSelectedItem callbacks.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Tools;
using UnityEngine;
using AldaRix.GameFramework;
using System.Xml.Linq;
using System.Collections.Generic;
using AldaRix.GameEngine.Data;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Network;

/// <summary>
/// Sub-panels and popups are parented under m_gb_ui, except the members panel, which lives under
/// gb_InfoUI and therefore appears and disappears with the Info page.
/// </summary>
public class FamilyNewPart : UserControl
{
    public GButton m_BtnClose;
    public GameObject m_BtnPageParent;
    public GButton m_BtnPage;
    /// <summary>
    /// Set from the clicked button's TagIndex cast to the enum. The Info button carries TagIndex 0,
    /// and config buttons carry their ID attribute, so enum values and config IDs must line up.
    /// </summary>
    private OpenFamilyNewPartType m_SelectedIndex;                           //公会界面，默认被选择的页面序号
    /// <summary>
    /// One-shot request for the next opening. Boss and CityWar are consumed in InitPageButton, and
    /// Donate is consumed in RefreshSelectedData. Each one is reset to Info after use, so later
    /// openings start on Info unless something sets it again.
    /// </summary>
    public static OpenFamilyNewPartType Default_OpenUI = OpenFamilyNewPartType.Info;   //打开公会界面时，默认打开的子界面

    public UILabel lblLeagueName;                                            //公会名称
    public UILabel lblLeaderName;                                            //会长名称
    public UILabel lblMemberCount;                                           //公会成员人数
    public UILabel lblLeagueMoney;                                           //公会资金
    public UILabel lblMaintain;                                              //日维护消耗
    public UILabel lblNotice;                                                //公告内容

    public GameObject gb_InfoUI;
    public GButton btnDonate;                                                //捐献按钮
    public GButton btnBuild;                                                 //建设按钮
    public GButton btnLeagueEvent;                                           //事件按钮
    public GButton btnShop;                                                  //公会商店
    public GButton btnQuit;                                                  //退出或解散公会按钮
    public UILabel lblQuit;                                                  //退出或解散公会按钮文字

    public GButton btnSubmit;                                                //公告修改确定按钮
    public GButton btnShowEdit;                                              //显示公告修改窗口按钮
    public UIInput inputNotice;                                              //公告修改输入公告文本框
    public GButton btnCloseEditWin;                                          //关闭编辑窗口按钮
    public GameObject NoticeEditWin;                                         //公告编辑窗口

    /// <summary>
    /// Index 0 is always m_BtnPage, the Info tab. It is followed by one cloned button per HuoDong
    /// config element, in config order.
    /// </summary>
    private List<GButton> m_BtnList = new List<GButton>();
    /// <summary>
    /// Holds the last non-empty bulletin received from the server, which NotifyResetFamilyNotice
    /// writes back to the label. It stays empty until such a bulletin arrives.
    /// </summary>
    private string defaultNotice = string.Empty;

    /// <summary>
    /// Static, so the value outlives this window and is shared by every instance. It stays null
    /// until the first NotifyBangHuiDetailData, and several click handlers dereference it.
    /// </summary>
    public static BangHuiDetailData MyBangHuiDetailData = null;              //玩家自己的公会详细信息
    /// <summary>
    /// Set when btnShowEdit opens the touch keyboard. Update handles a finished keyboard only while
    /// this is true, so each keyboard session is submitted once.
    /// </summary>
    private bool isInput = false;                                            //是否触发了键盘输入
    /// <summary>
    /// Seeded from the detail data, overwritten by the donate panel's type 2 and 3 callbacks, and
    /// handed to every newly created donate panel.
    /// </summary>
    private int _todayZhangongForGold = 0;                                   //当天贡献(金币)
    private int _todayZhangongForDiamond = 0;                                //当天贡献(钻石)
    /// <summary>
    /// Copied from the detail reply, and 0 until the first reply arrives.
    /// </summary>
    private int BHID = 0;                                                    //公会ID

    public GameObject m_gb_ui;
    private TouchScreenKeyboard keyboard;                                    //公告编辑键盘
    private FamilyDonate familyDonatePart = null;                            //公会捐献界面
    private FamilyBuild familyBuildPart = null;                              //公会建设界面
    private LeagueEventPart leagueEventPart = null;                          //公会事件界面
    private FamilyActiveBoss m_FamilyActiveBoss = null;                      //公会活动界面(世界BOSS)
    private FamilyActiveNewCityWar m_FamilyActiveNewCityWar = null;          //公会活动界面(城池战)
    private FamilyMembersInfoPart m_FamilyMembersInfoPart = null;            //公会成员界面
    private FamilyActiveRedPacketPart m_FamilyActiveRedPacketPart = null;    //公会活动界面(红包)

    /// <summary>
    /// Z position given to the donate, build and event popups under m_gb_ui. For comparison, tab
    /// pages use -1 and the members panel uses -20 under gb_InfoUI.
    /// </summary>
    private float ui_z = -10f;                                               //界面在Z轴坐标

    /// <summary>
    /// Raised when the members panel fires ShowChatBox, passing its sender and arguments through
    /// unchanged.
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    #region 初始化，响应事件设置

    /// <summary>
    /// Each handler is assigned only if its button is present, so a prefab may omit any of them.
    /// The quit label reads one text when roleData.BHZhiWu is 1 and another text otherwise. The
    /// quit button chooses between the dismiss and quit dialogs with Global.IsBangHuiLeader, and it
    /// reads MyBangHuiDetailData.BHName. The close button tears down the sub-panels first and then
    /// asks PlayZone to close the window. The last three calls wire the notice editing, build the
    /// tabs (which triggers the first page's data request) and send one further game command.
    /// </summary>
    protected override void InitializeComponent()
    {
        if (m_BtnClose != null)
        {
            m_BtnClose.MouseLeftButtonUp = (s, e) =>
            {
                CloseWindow();
                PlayZone.GlobalPlayZone.CloseFamilyWindow();
            };
        }
        if (btnDonate != null)
        {
            btnDonate.MouseLeftButtonUp = (s, e) =>
            {
                CreateFamilyDonatePart();
            };
        }
        if (btnLeagueEvent != null)
        {
            btnLeagueEvent.MouseLeftButtonUp = (s, e) =>
            {
                CreateLeagueEventPart();
            };
        }
        if (btnBuild != null)
        {
            btnBuild.MouseLeftButtonUp = (s, e) =>
            {
                CreateFamilyBuildPart();
            };
        }
        if (btnShop != null)
        {
            btnShop.MouseLeftButtonUp = (s, e) =>
            {
                PlayZone.GlobalPlayZone.ShowBangHuiDuiHuanWindow();
                if (MyBangHuiDetailData != null)
                    PlayZone.GlobalPlayZone.BangHuiLevelInfo(MyBangHuiDetailData.QiLevel);
            };
        }

        if (lblQuit != null)
        {
            if (Global.Data.roleData.BHZhiWu == 1)
            {
                lblQuit.text = Global.GetLanguagesByName("public_JSZM");
            }
            else
            {
                lblQuit.text = Global.GetLanguagesByName("public_TCZM");
            }
        }
        if (btnQuit != null)
        {
            btnQuit.MouseLeftButtonUp = (s, e) =>
            {
                if (Global.IsBangHuiLeader(Global.Data.roleData, MyBangHuiDetailData))
                {
                    string str = StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_NQRYJSZMMZMJSHJBKHF")), MyBangHuiDetailData.BHName);

                    string[] size2 = { Global.GetLang(Global.GetLanguagesByName("Public_Confirm")), Global.GetLang(Global.GetLanguagesByName("Public_Cancel")) };
                    Super.ShowMessageBoxEx(Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), str, DPSelectItemHandlerDismissBH, size2);
                }
                else
                {
                    string[] size3 = { Global.GetLang(Global.GetLanguagesByName("Public_Confirm")), Global.GetLang(Global.GetLanguagesByName("Public_Cancel")) };
                    string str = StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_NQRYYTCUZM")), MyBangHuiDetailData.BHName);
                    Super.ShowMessageBoxEx(Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), str, DPSelectItemHandlerQuitBH, size3);
                }
            };
        }

        InitNotice();
        InitPageButton();
        GameInstance.Game.SpriteGetBangHuiFuBenCmd();
    }

    /// <summary>
    /// The dialog's buttons are ordered Confirm, Cancel, so ID 0 is Confirm. Any other choice does
    /// nothing. The quit request identifies the guild by roleData.Faction.
    /// </summary>
    public void DPSelectItemHandlerQuitBH(object sender, DPSelectedItemEventArgs args)
    {
        if (args.ID == 0)
        {
            GameInstance.Game.SpriteQuitFromBangHui(Global.Data.roleData.Faction);
        }
    }

    /// <summary>
    /// Same Confirm-only rule as the quit handler. An event is reported first, then the destroy
    /// request for roleData.Faction is sent.
    /// </summary>
    private void DPSelectItemHandlerDismissBH(object sender, DPSelectedItemEventArgs args)
    {
        if (args.ID == 0)
        {
            Global.SendEvent("703", Global.GetLanguagesByName("FamilyNewPart_JSZMXCS"));
            GameInstance.Game.SpriteDestroyBangHui(Global.Data.roleData.Faction);
        }
    }

    /// <summary>
    /// Has no effect until the members panel exists, which happens only after the first detail
    /// reply.
    /// </summary>
    public void IsHideMenuUI(GameObject gb)
    {
        if (m_FamilyMembersInfoPart != null)
        {
            m_FamilyMembersInfoPart.IsHideMenuUI(gb);
        }
    }

    //关闭窗口
    public void CloseWindow()
    {
        // Detaching from the parent before Destroy removes each panel from the hierarchy
        // immediately, because Unity defers the actual destruction to the end of the frame. The
        // donate, build and event popups are not touched here. They are removed through their own
        // callbacks.
        if (m_FamilyActiveBoss != null)
        {
            m_FamilyActiveBoss.transform.parent = null;
            GameObject.Destroy(m_FamilyActiveBoss.gameObject);
            m_FamilyActiveBoss = null;
        }
        if (m_FamilyActiveNewCityWar != null)
        {
            // The city-war panel gets its own CloseWindow call before it is destroyed. The other
            // panels are destroyed directly.
            m_FamilyActiveNewCityWar.CloseWindow();
            m_FamilyActiveNewCityWar.transform.parent = null;
            GameObject.Destroy(m_FamilyActiveNewCityWar.gameObject);
            m_FamilyActiveNewCityWar = null;
        }
        if (m_FamilyMembersInfoPart != null)
        {
            m_FamilyMembersInfoPart.transform.parent = null;
            GameObject.Destroy(m_FamilyMembersInfoPart.gameObject);
            m_FamilyMembersInfoPart = null;
        }
        if (m_FamilyActiveRedPacketPart != null)
        {
            m_FamilyActiveRedPacketPart.transform.parent = null;
            GameObject.Destroy(m_FamilyActiveRedPacketPart.gameObject);
            m_FamilyActiveRedPacketPart = null;
        }
        // Registers null under the same id used in InitPageButton, so the callback that reads
        // m_BtnList is no longer invoked after the window closes.
        ActivityTipManager.RegActivityTipItem(250172, null);
        // Runs after all the Destroy calls so that assets referenced only by the removed panels
        // can be released.
        Resources.UnloadUnusedAssets();
    }

    //公告输入文字检测
    public void Update()
    {
        // Polled every frame. Work happens only once the keyboard reports done while isInput is
        // set. isInput is cleared before the filter request is sent, so later frames with the same
        // finished keyboard do nothing.
        if (keyboard != null && keyboard.done && isInput)
        {
            // The limit is inclusive: 100 characters pass, while 101 show a hint and end this
            // keyboard session without sending anything.
            if (keyboard.text.Length > 100)
            {
                Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_NSRDZMGGCGLE")), 10, 3);
                isInput = false;
                return;
            }
            isInput = false;
            // The filter answers asynchronously. A positive ret is shown as an error along with
            // ret and msg. A positive is_dirty rejects the text. Otherwise result.msg, the
            // filtered text, is used instead of the raw keyboard text.
            WordsFilterMgr.ExecWordsFilter(keyboard.text, (content, result) =>
            {
                if (result.ret > 0)
                {
                    Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("public_YTXFUQISB")), result.ret, result.msg), 10, 3);
                    return;
                }
                if (result.is_dirty > 0)
                {
                    Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_ZMGGBNBHGJGDJZCH")), 10, 3);
                    return;
                }
                string sents = result.msg;
                // Removes every ', |, $ and : from the filtered text before it is sent or shown.
                sents = Global.StringReplaceAll(sents, "'", string.Empty);
                sents = Global.StringReplaceAll(sents, "|", string.Empty);
                sents = Global.StringReplaceAll(sents, "$", string.Empty);
                sents = Global.StringReplaceAll(sents, ":", string.Empty);
                // The bulletin is sent to the server, and the cached data and the label are
                // updated at once without waiting for a reply.
                GameInstance.Game.SpriteUpdateBangHuiBulletinMsg(MyBangHuiDetailData.BHID, sents);
                MyBangHuiDetailData.BHBulletin = sents;
                lblNotice.color = Color.white;
                lblNotice.text = sents;
                isInput = false;
            });
        }
    }

    #endregion

    #region 界面页签构建

    //初始化页面标签选择按钮
    private void InitPageButton()
    {
        // Without the template button or its parent, no tabs are built and no page is selected.
        if (m_BtnPage == null || m_BtnPageParent == null)
        {
            return;
        }

        m_BtnList.Clear();
        m_BtnList.Add(m_BtnPage);
        // Only Boss and CityWar are consumed here. Any other requested value, such as Donate, is
        // left in Default_OpenUI for RefreshSelectedData to handle.
        if (Default_OpenUI == OpenFamilyNewPartType.Boss       //密道和城战页面在 7月份版本尚未激活，现恢复放开设置为默认页面打开公会界面
            || Default_OpenUI == OpenFamilyNewPartType.CityWar)
        {
            m_SelectedIndex = Default_OpenUI;
            Default_OpenUI = OpenFamilyNewPartType.Info;
        }
        else
        {
            m_SelectedIndex = OpenFamilyNewPartType.Info;
        }

        // If the config cannot be loaded, this returns before the Info button gets its handler and
        // before any page is selected.
        XElement xmlFile = Global.GetGameResXml(string.Format("Config/ZhanMengHuoDongTab.Xml"));
        if (xmlFile == null)
            return;
        List<XElement> listsXEle = Global.GetXElementList(xmlFile, "HuoDong");
        int i = 0;
        int length = listsXEle.Count;
        GButton btn = null;
        // Each config entry clones the template under the parent, using Name for the label and ID
        // for TagIndex. The y offset is (i + 1) * -57, so the first entry sits at -57 and the
        // second at -114.
        for (; i < length; i++)
        {
            XElement xmlItem = listsXEle[i];
            int activeOrder = Global.GetXElementAttributeInt(xmlItem, @"ID");
            string activeName = Global.GetXElementAttributeStr(xmlItem, @"Name");
            GameObject go = U3DUtils.Clone(m_BtnPageParent, m_BtnPage.gameObject);
            GButton button = go.GetComponent<GButton>();
            button.Label.text = activeName;
            button.TagIndex = activeOrder;

            button.transform.localPosition = new Vector3(0, (i + 1) * -57, 0);
            button.gameObject.SetActive(true);
            // Each clone must contain a child named Prompt. That child is the red-dot marker, and
            // it starts hidden.
            GameObject redgo = button.transform.FindChild("Prompt").gameObject;
            redgo.SetActive(false);
            button.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler(MouseLeftButtonUpEventHandler);

            // Compares the preselected page with the entry's ID, so a Boss or CityWar request
            // selects the matching config tab. When nothing matches, btn stays null.
            if ((int)m_SelectedIndex == activeOrder)
            {
                btn = button;
            }

            m_BtnList.Add(button);
        }
        // The callback toggles the Prompt marker on m_BtnList[3]. Since index 0 is the Info tab,
        // that is the third config entry.
        ActivityTipManager.RegActivityTipItem(250172, (s,e) =>
        {
            if (m_BtnList[3] != null)
            {
                GameObject go = m_BtnList[3].transform.FindChild("Prompt").gameObject;
                go.SetActive(e.IsActive);
            }
        });
        // Gives the template TagIndex 0, so selecting it sets m_SelectedIndex to the enum value 0.
        m_BtnPage.TagIndex = 0;
        m_BtnPage.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler(MouseLeftButtonUpEventHandler);
        // Simulates a click on the chosen tab. The handler never reads the event argument, so
        // passing null is fine. The simulated click runs the highlight and the page refresh.
        if (btn != null)
        {
            MouseLeftButtonUpEventHandler(btn.gameObject, null);

        }
        else
        {
            MouseLeftButtonUpEventHandler(m_BtnPage.gameObject, null);
        }
    }

    //子按钮切换按钮选中状态
    private void MouseLeftButtonUpEventHandler(object sender, MouseEvent e)
    {
        // The sender is expected to be the button's GameObject, which is what the simulated clicks
        // pass. The clicked button gets the hover sprite and a white label.
        GButton gButton = (sender as GameObject).GetComponent<GButton>();

        if (gButton != null)
        {
            m_SelectedIndex = (OpenFamilyNewPartType)gButton.TagIndex;

            UISprite sprBg = null;
            UILabel lblShow = null;
            gButton.normalSprite = "btn_page_hover";

            sprBg = gButton.transform.FindChild("Background").GetComponent<UISprite>();
            if (sprBg != null)
            {
                sprBg.spriteName = "btn_page_hover";
            }
            lblShow = gButton.transform.FindChild("Label").GetComponent<UILabel>();
            if (lblShow != null)
            {
                lblShow.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            int length = m_BtnList.Count;
            for (int i = 0; i < length; i++)
            {
                GButton button = m_BtnList[i];
                // Buttons are compared by TagIndex, not by reference. A button sharing the
                // selected button's ID is left in its current state rather than reset.
                if (button != null && button.TagIndex != gButton.TagIndex)
                {
                    button.normalSprite = "btn_page_normal";

                    sprBg = button.transform.FindChild("Background").GetComponent<UISprite>();
                    if (sprBg != null)
                    {
                        sprBg.spriteName = "btn_page_normal";
                    }
                    lblShow = button.transform.FindChild("Label").GetComponent<UILabel>();
                    if (lblShow != null)
                    {
                        // Unselected tabs get the normal sprite and this fixed label colour.
                        lblShow.color = new Color(0.8980392f,0.8352941f, 0.7372549f, 1f);
                    }
                }
            }
            RefreshSelectedData();
        }
    }

    //根据被选中的页签刷新界面数据
    private void RefreshSelectedData()
    {
        // Each case sets one visibility flag and creates its panel only on first use, reusing it
        // afterwards. Every existing panel is then shown only if its flag is set. A value with no
        // case, such as Donate, leaves all flags false and hides gb_InfoUI.
        bool isShowInfo = false;
        bool isShowBoss = false;
        bool isShowCityWar = false;
        bool isShowRedPacket = false;

        bool needRequestData = true;
        switch (m_SelectedIndex)
        {
            case OpenFamilyNewPartType.Info:  //详情界面
                {
                    isShowInfo = true;
                    // Detail is requested every time the Info page is selected. The reply arrives
                    // through NotifyBangHuiDetailData.
                    GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
                }
                break;
            case OpenFamilyNewPartType.Boss:  //公会世界BOSS
                {
                    isShowBoss = true;
                    if (m_FamilyActiveBoss == null)
                    {
                        // Created under m_gb_ui at z -1, unit scale.
                        m_FamilyActiveBoss = U3DUtils.NEW<FamilyActiveBoss>();
                        m_FamilyActiveBoss.transform.parent = m_gb_ui.transform;

                        m_FamilyActiveBoss.transform.localPosition = new Vector3(0f, 0f, -1f);
                        m_FamilyActiveBoss.transform.localScale = Vector3.one;
                    }
                }
                break;
            case OpenFamilyNewPartType.CityWar:  //公会城池战
                {
                    isShowCityWar = true;
                    if (m_FamilyActiveNewCityWar == null)
                    {
                        m_FamilyActiveNewCityWar = U3DUtils.NEW<FamilyActiveNewCityWar>();
                        m_FamilyActiveNewCityWar.transform.parent = m_gb_ui.transform;

                        // Same setup as the boss panel, but shifted 100 units along x.
                        m_FamilyActiveNewCityWar.transform.localPosition = new Vector3(100f, 0f, -1f);
                        m_FamilyActiveNewCityWar.transform.localScale = Vector3.one;
                    }
                }
                break;
            case OpenFamilyNewPartType.RedPacket:  //公会红包
                {
                    isShowRedPacket = true;
                    if (m_FamilyActiveRedPacketPart == null)
                    {
                        // On first creation no view commands are sent. Only later visits to this
                        // tab send the two red-packet view requests below.
                        needRequestData = false;
                        m_FamilyActiveRedPacketPart = U3DUtils.NEW<FamilyActiveRedPacketPart>();
                        m_FamilyActiveRedPacketPart.transform.parent = m_gb_ui.transform;

                        m_FamilyActiveRedPacketPart.transform.localPosition = new Vector3(0f, 0f, -1f);
                        m_FamilyActiveRedPacketPart.transform.localScale = Vector3.one;
                    }
                }
                break;
        }
        if (gb_InfoUI != null)
        {
            gb_InfoUI.SetActive(isShowInfo);
        }
        if (m_FamilyActiveBoss != null)
        {
            m_FamilyActiveBoss.gameObject.SetActive(isShowBoss);
        }
        if (m_FamilyActiveNewCityWar != null)
        {
            m_FamilyActiveNewCityWar.gameObject.SetActive(isShowCityWar);
        }
        if (m_FamilyActiveRedPacketPart != null)
        {
            m_FamilyActiveRedPacketPart.gameObject.SetActive(isShowRedPacket);
            if (isShowRedPacket)
            {
                if (needRequestData)
                {
                    GameInstance.Game.SpriteViewMyRedPacketCmd();
                    GameInstance.Game.SpriteViewUnionRedPacketCmd();
                }
            }
        }

        // A pending Donate request opens the donate popup over whichever page is now shown, then
        // resets the request to Info.
        if (Default_OpenUI == OpenFamilyNewPartType.Donate)  //设置公会捐献为默认界面
        {
            CreateFamilyDonatePart();
            Default_OpenUI = OpenFamilyNewPartType.Info;
        }
    }

    #endregion

    #region 公会界面数据刷新

    /// <summary>
    /// Returns 0 until a detail reply has been received.
    /// </summary>
    public int GetBHID()
    {
        return BHID;
    }

    //详情数据刷新响应
    public void NotifyBangHuiDetailData(BangHuiDetailData bangHuiDetailData)
    {
        // A null reply is ignored, and all current labels and cached data are kept.
        if (bangHuiDetailData == null)
            return;
        BHID = bangHuiDetailData.BHID;
        MyBangHuiDetailData = bangHuiDetailData;
        // Creates the members panel on the first reply. Later replies only hand it the new data
        // reference.
        CreateFamilyMembersInfoPart();
        //公会名称，工会长等级由接口返回，需要服务器端来处理，客户端需要显示的时候注意处理根据公会名获取会长ID等
        lblLeagueName.text = bangHuiDetailData.BHName;
        lblLeaderName.text = Global.FormatRoleName(bangHuiDetailData.ZoneID, bangHuiDetailData.BZRoleName);
        // The capacity suffix is fixed, so a TotalNum of 37 shows "37/50".
        lblMemberCount.text = bangHuiDetailData.TotalNum.ToString() + "/50";
        lblLeagueMoney.text = string.Empty + bangHuiDetailData.TotalMoney;
        // The daily upkeep comes from Global.ZhanMengWeiHuXiaoHao. If the guild funds are below it
        // (for example 800 against 1000), a one-button notice with an empty handler appears on
        // every detail reply.
        int consume = Global.ZhanMengWeiHuXiaoHao;
        lblMaintain.text = string.Empty + consume;
        if (bangHuiDetailData.TotalMoney < consume)
        {
            String content = Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_ZMZJBZ"));
            string[] buttons = { Global.GetLang(Global.GetLanguagesByName("Public_Confirm")) };
            String title = Global.GetLang(Global.GetLanguagesByName("Public_Prompt"));
            Super.ShowMessageBoxEx(title, content, (s, e) => { }, buttons);  //提示金额不足，公会解散
        }

        // An empty or null bulletin shows a placeholder text in gray and leaves defaultNotice
        // unchanged.
        if (bangHuiDetailData.BHBulletin == null || bangHuiDetailData.BHBulletin.Length == 0)
        {
            lblNotice.text = Global.GetLanguagesByName("FamilyNewPart_DJXGGG");
            lblNotice.color = Color.gray;            
        }
        else
        {
            lblNotice.color = Color.white;
            lblNotice.text = bangHuiDetailData.BHBulletin;
            defaultNotice = bangHuiDetailData.BHBulletin;
        }
        // These seed the donate popup when it is created.
        _todayZhangongForGold = MyBangHuiDetailData.TodayZhanGongForGold;
        _todayZhangongForDiamond = MyBangHuiDetailData.TodayZhanGongForDiamond;
    }

    //世界BOSS刷新
    public void NotifyActiveBossGetSucess(int mapId, int rewardState, String killers)
    {
        // 待领奖提示
        int length = m_BtnList.Count;
        // Finds the first tab with TagIndex 1 and shows its Prompt marker when mapId > 0, hiding
        // it otherwise. The break stops the search after that one tab. The data is then forwarded
        // to the boss panel if it exists.
        for (int i = 0; i < length; i++)
        {
            GButton button = m_BtnList[i];
            if (button.TagIndex == 1)
            {
                Transform redgo = button.transform.FindChild("Prompt");
                if (redgo != null)
                {
                    if (mapId > 0)
                    {
                        redgo.gameObject.SetActive(true);
                    }
                    else
                    {
                        redgo.gameObject.SetActive(false);
                    }
                }
                break;
            }
        }

        if (m_FamilyActiveBoss != null)
        {
            m_FamilyActiveBoss.RefreshBossInfo(mapId, rewardState, killers);
        }
    }
    /// <summary>
    /// Only mapId reaches the panel. rewardState is not passed on.
    /// </summary>
    public void NotifyActiveBossGetAwardSucess(int mapId, int rewardState)
    {
        if (m_FamilyActiveBoss != null)
        {
            m_FamilyActiveBoss.RefreshAwardInfo(mapId);
        }
    }

    //城池战刷新
    public void NotifyCityWarData(NewUnionBattleInfo info)
    {
        // City-war updates are dropped while that panel has never been opened or has been closed.
        if (m_FamilyActiveNewCityWar != null)
        {
            m_FamilyActiveNewCityWar.NotifyCityWarData(info);
        }
    }
    public void NotifyCityWarApplyData(NewUnionBattleTeamInfo info)
    {
        if (m_FamilyActiveNewCityWar != null)
        {
            m_FamilyActiveNewCityWar.NotifyCityWarApplyData(info);
        }
    }
    public void NotifyCityWarState(NewUnionBattleQueryState info)
    {
        if (m_FamilyActiveNewCityWar != null)
        {
            m_FamilyActiveNewCityWar.NotifyCityWarState(info);
        }
    }
   
    /// <summary>
    /// Restores the last server bulletin. If none has arrived yet, the label becomes an empty
    /// string rather than the gray placeholder.
    /// </summary>
    public void NotifyResetFamilyNotice()
    {
        if(lblNotice != null)
        {
            lblNotice.text = defaultNotice;
        }
    }

    //城池战报名成功，刷新公会资金
    public void NotifyCityWarApplySucceed(int money)
    {
        // money is the new total, not an amount to subtract. It updates the cache and the label,
        // then tells the city-war panel.
        if (MyBangHuiDetailData != null)
        {
            MyBangHuiDetailData.TotalMoney = money;
        }
        if (lblLeagueMoney != null)
        {
            lblLeagueMoney.text = string.Empty + money;
        }
        if (m_FamilyActiveNewCityWar != null)
        {
            m_FamilyActiveNewCityWar.NotifyCityWarApplySucceed();
        }
    }

    //公会红包刷新
    public void NotifyMyRedPacket(UnionMyRedpacketList info)
    {
        // Null lists, or a red-packet panel that does not exist, make this call a no-op.
        if (info != null && m_FamilyActiveRedPacketPart != null)
        {
            m_FamilyActiveRedPacketPart.NotifyMyRedPacket(info);
        }
    }
    public void NotifyRedPacketList(UnionRedpacketInfoList info)
    {
        if (info != null && m_FamilyActiveRedPacketPart != null)
        {
            m_FamilyActiveRedPacketPart.NotifyRedPacketList(info);
        }
    }
    /// <summary>
    /// The id is forwarded only while the red-packet panel exists.
    /// </summary>
    public void NotifySendRedPacketSucceed(int id)
    {
        if (m_FamilyActiveRedPacketPart != null)
        {
            m_FamilyActiveRedPacketPart.NotifySendRedPacketSucceed(id);
        }
    }

    #endregion

    #region 公会公告编辑调整

    //初始化公会窗口事件设置
    private void InitNotice()
    {
        // Hides the edit window at start. Notice editing has two routes: btnShowEdit opens the
        // device touch keyboard, which Update finishes, and btnSubmit sends the text from
        // inputNotice.
        if (NoticeEditWin != null)
        {
            NoticeEditWin.SetActive(false);
        }

        if (btnShowEdit != null)
        {
            btnShowEdit.MouseLeftButtonUp = (s, e) =>
                {
                    if (MyBangHuiDetailData == null)
                        return;
                    // A position value of 0 or less from GetBangHuiZhiWuByRoleID blocks editing
                    // with a hint.
                    if (Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData.RoleID, MyBangHuiDetailData) <= 0)
                    {
                        Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_PTZYWQXGZMGG")), 10, 3);
                        return;
                    }
                    isInput = true;

                    // When the bulletin is empty the label holds the gray placeholder text, so the
                    // keyboard starts empty instead of prefilled with that text.
                    if (MyBangHuiDetailData.BHBulletin == null || MyBangHuiDetailData.BHBulletin.Length == 0)
                    {
                        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable);
                    }
                    else
                    {
                        keyboard = TouchScreenKeyboard.Open(lblNotice.text, TouchScreenKeyboardType.ASCIICapable);
                    }
                };
        }
        if (btnSubmit != null)
        {
            btnSubmit.MouseLeftButtonUp = (s, e) =>
                {
                    // Checks run in order: replaced-word check, then the 100-character limit, then
                    // the asynchronous word filter. Failing the length or dirty-word check puts
                    // focus back on the input.
                    if (Global.IncludeReplaceFilterFileds(inputNotice.text))
                    {
                            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_NSYDNRHYMGACHQCXSS")), 10, 3);
                            return;
                    }
                    if (inputNotice.text.Length > 100)
                    {
                        Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_NSRDZMGGCGLE")), 10, 3);
                        inputNotice.selected = true;
                        return;
                    }
                    WordsFilterMgr.ExecWordsFilter(inputNotice.text, (content, result) =>
                    {
                        if (result.ret > 0)
                        {
                            Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("public_YTXFUQISB")), result.ret, result.msg), 10, 3);
                            return;
                        }
                        if (result.is_dirty > 0)
                        {
                            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyNewPart_ZMGGBNBHGJGDJZCH")), 10, 3);
                            inputNotice.selected = true;
                            return;
                        }
                        // The filtered text replaces the input. The same four characters as the
                        // keyboard route are stripped, plus the full-width colon. The result is
                        // then sent, stored in the cache and shown on the label, and the edit
                        // window closes.
                        inputNotice.text = result.msg;
                        inputNotice.text = Global.StringReplaceAll(inputNotice.text, "'", string.Empty);
                        inputNotice.text = Global.StringReplaceAll(inputNotice.text, "|", string.Empty);
                        inputNotice.text = Global.StringReplaceAll(inputNotice.text, "$", string.Empty);
                        inputNotice.text = Global.StringReplaceAll(inputNotice.text, ":", string.Empty);
                        inputNotice.text = Global.StringReplaceAll(inputNotice.text, "：", string.Empty);
                        GameInstance.Game.SpriteUpdateBangHuiBulletinMsg(MyBangHuiDetailData.BHID, inputNotice.text);
                        MyBangHuiDetailData.BHBulletin = inputNotice.text;
                        lblNotice.text = inputNotice.text;
                        lblNotice.color = Color.white;
                        NoticeEditWin.SetActive(false);
                    });
                };
        }
        if (btnCloseEditWin != null)
        {
            btnCloseEditWin.MouseLeftButtonUp = (s, e) =>
                {
                    NoticeEditWin.SetActive(false);
                };
        }
    }

    #endregion

    #region 公会捐献界面构建与数据处理

    /// <summary>
    /// Requires m_gb_ui. The popup is placed at ui_z and asked to load its data. It receives the
    /// current money label text and today's two contribution values, and it reports back through
    /// DPSelectedItem using e.Type.
    /// </summary>
    private void CreateFamilyDonatePart()
    {
        if (m_gb_ui != null)
        {
            familyDonatePart = U3DUtils.NEW<FamilyDonate>();
            familyDonatePart.transform.parent = m_gb_ui.transform;

            familyDonatePart.transform.localPosition = new Vector3(0, 0, ui_z);
            familyDonatePart.transform.localScale = Vector3.one;

            familyDonatePart.GetLeagueDonateData();//请求数据

            familyDonatePart.DPSelectedItem = (s, e) =>
                {
                    // Type -10 closes the popup. Types 1 to 3 carry a number in e.ID, and any
                    // other type is ignored.
                    if (e.Type == -10)
                    {
                        DestoryFamilyDonatePart();
                    }
                    else if (e.Type == 1)//公会捐献捐献完毕立刻刷新公会资金
                    {
                        // Only the label is updated here. MyBangHuiDetailData.TotalMoney changes
                        // through NotifyDonateTongQianResult instead.
                        lblLeagueMoney.text = string.Empty + e.ID;
                    }
                    else if (e.Type == 2) //记录当天的贡献(金币捐献)
                    {
                        _todayZhangongForGold = e.ID;
                    }
                    else if (e.Type == 3) //记录当天的贡献(钻石捐献)
                    {
                        _todayZhangongForDiamond = e.ID;
                    }
                };

            familyDonatePart.SetDonateInfo(lblLeagueMoney.text, _todayZhangongForGold, _todayZhangongForDiamond);
            familyDonatePart.IsWindow = true;
        }
    }

    public void NotifyDonateTongQianResult(int retCode, int roleID, int bhid, int bhExtraMoney, int personZhangong)
    {
        // Adds bhExtraMoney to the cached total before forwarding. retCode is only passed on to
        // the popup.
        MyBangHuiDetailData.TotalMoney += bhExtraMoney;
        if (null != familyDonatePart)
        {
            familyDonatePart.RefreshDonateData(retCode, roleID, bhid, bhExtraMoney, personZhangong);
        }
    }

    /// <summary>
    /// Tolerates being called when no popup exists.
    /// </summary>
    private void DestoryFamilyDonatePart()
    {
        if (familyDonatePart != null)
        {
            familyDonatePart.transform.parent = null;
            GameObject.Destroy(familyDonatePart.gameObject);
            familyDonatePart = null;
            Resources.UnloadUnusedAssets();
        }
    }

    #endregion

    #region 公会事件构建
    /// <summary>
    /// The close callback only drops the reference and unloads unused assets. It does not destroy
    /// the object itself.
    /// </summary>
    private void CreateLeagueEventPart()
    {
        if (m_gb_ui != null)
        {
            leagueEventPart = U3DUtils.NEW<LeagueEventPart>();
            leagueEventPart.transform.parent = m_gb_ui.transform;

            leagueEventPart.transform.localPosition = new Vector3(0, 0, ui_z);
            leagueEventPart.transform.localScale = Vector3.one;

            leagueEventPart.DPSelectedItem = (s, e) =>
                {
                    leagueEventPart = null;
                    Resources.UnloadUnusedAssets();
                };

            leagueEventPart.IsWindow = true;
        }

    }

    /// <summary>
    /// The event list is forwarded only while the event popup is open.
    /// </summary>
    public void RefreshEvent(List<ZhanMengShiJianData> list)
    {
        if (null != leagueEventPart)
        {
            leagueEventPart.refresh(list);
        }
    }

    #endregion

    #region 公会建设界面构建与数据处理
    /// <summary>
    /// Requires both the detail data and m_gb_ui. The popup is given the player's position, the
    /// four building levels and the current funds. A history request follows, whose reply arrives
    /// through NotifyBangGongHist.
    /// </summary>
    private void CreateFamilyBuildPart()
    {
        if (MyBangHuiDetailData != null && m_gb_ui != null)
        {
            familyBuildPart = U3DUtils.NEW<FamilyBuild>();
            familyBuildPart.transform.parent = m_gb_ui.transform;
            familyBuildPart.transform.localPosition = new Vector3(0, 0, ui_z);
            familyBuildPart.transform.localScale = new Vector3(1f, 1f, 1f);

            familyBuildPart.SetRoleInfo(Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, MyBangHuiDetailData));
            familyBuildPart.SetBuildingInfo(MyBangHuiDetailData.QiLevel, MyBangHuiDetailData.JiTan, MyBangHuiDetailData.JunXie, MyBangHuiDetailData.GuangHuan, MyBangHuiDetailData.TotalMoney);


            familyBuildPart.DPSelectedItem = (s, e) =>
                {
                    DestoryFamilyBuildPart();
                };

            familyBuildPart.IsWindow = true;

            GameInstance.Game.SpriteGetBangGongHist(MyBangHuiDetailData.BHID);
        }
    }

    public void NotifyBangGongHist(BangHuiBagData bangHuiBagData)
    {
        if (familyBuildPart != null)
        {
            familyBuildPart.NotifyGoodsData(bangHuiBagData);
        }
    }

    /// <summary>
    /// A negative newLevel is an error code mapped to a message shown in a one-button box. A
    /// non-negative value is the building's new level.
    /// </summary>
    public void NotifyBuildingLevelUpSucess(int buildType, int newLevel, int subMoney)
    {
        if (newLevel < 0) //升级出错
        {
            string meg = string.Empty;
            switch (newLevel)
            {
                case -1:
                    meg = Global.GetLanguagesByName("FamilyNewPart_FZMCY");  //1上升[-1]无效的参数
                    break;
                case -3:
                    meg = Global.GetLanguagesByName("FamilyNewPart_PZCW"); //1上升[-3]配置错误
                    break;
                case -1000:
                    meg = Global.GetLanguagesByName("FamilyNewPart_GZMBCZ"); //1上升[-1000]工会帮不存在
                    break;
                case -9368:
                    meg = Global.GetLanguagesByName("FamilyNewPart_ZYMZNJXSJCZ");    //1上升[-9368]只有盟主才能进行该操作
                    break;
                case -1005:
                    meg = Global.GetLanguagesByName("FamilyNewPart_ZMJZJBCQW"); //1上升[-1005]公会基金不存金不足
                    break;
                case -1110:
                    meg = Global.GetLanguagesByName("FamilyNewPart_ZMZJBZWFJXCZ"); //1上升[-1110]公会资金不足，无法进行操作
                    break;
                case -1120:
                    // This message embeds Global.ZhanMengChuShiZiJin between two text pieces.
                    meg = Global.GetLanguagesByName("FamilyNewPart_ZMZJGDWBMZMJSDZSYZJD") + Global.ZhanMengChuShiZiJin + Global.GetLanguagesByName("FamilyNewPart_DCZBNZX"); //1公会资金过低无法使用祭坛
                    break;
                case -1210:
                    meg = Global.GetLanguagesByName("FamilyNewPart_SJDJBZ");  //升级等级不足
                    break;
                default:
                    // Unlisted codes append the raw code and a closing bracket, so -42 gives the
                    // base text followed by "-42]".
                    meg = Global.GetLanguagesByName("FamilyNewPart_QTCWCWM") + newLevel + "]"; // '其它错误，错误码[nm]'
                    break;
            }

            string[] buttons = { Global.GetLang(Global.GetLanguagesByName("Public_Confirm")) };
            string title = Global.GetLang(Global.GetLanguagesByName("Public_Prompt"));
            Super.ShowMessageBoxEx(title, meg, (s, e) => { }, buttons);
        }
        else
        {
            // buildType 1 to 4 each update one level field and show a success hint. Any other type
            // updates no level but still goes on to subtract the money below.
            switch (buildType)
            {
                case 1:
                    MyBangHuiDetailData.QiLevel = newLevel;//旗帜
                    Super.HintMainText(Global.GetLanguagesByName("FamilyNewPart_ZMZQSJCG"), 10, 3);
                    break;
                case 2:
                    MyBangHuiDetailData.JiTan = newLevel;//祭坛
                    Super.HintMainText(Global.GetLanguagesByName("FamilyNewPart_ZMJTSJCG"), 10, 3);
                    break;
                case 3:
                    MyBangHuiDetailData.JunXie = newLevel;//军械
                    Super.HintMainText(Global.GetLanguagesByName("FamilyNewPart_ZMJXSJCG"), 10, 3);
                    break;
                case 4:
                    MyBangHuiDetailData.GuangHuan = newLevel;//光环
                    Super.HintMainText(Global.GetLanguagesByName("FamilyNewPart_ZMGHSJCG"), 10, 3);
                    break;
            }

            // The cost is subtracted locally: with 5000 in funds and subMoney 1200, the cache and
            // the label become 3800, and that total is passed to the build popup.
            MyBangHuiDetailData.TotalMoney = (MyBangHuiDetailData.TotalMoney - subMoney);
            lblLeagueMoney.text = string.Empty + MyBangHuiDetailData.TotalMoney;

            familyBuildPart.NotifyBuildingLevelUpSucess(buildType, newLevel, MyBangHuiDetailData.TotalMoney);

            // Requests the history again so the popup's goods data follows the upgrade.
            GameInstance.Game.SpriteGetBangGongHist(MyBangHuiDetailData.BHID);
        }
    }

    /// <summary>
    /// Codes of 0 and below are errors, 0 included. Only positive values count as success and reach
    /// the build popup.
    /// </summary>
    public void NotifyBuildingBuffGetSucess(int retcode)
    {
        if (retcode <= 0) //出错
        {
            string meg = string.Empty;
            switch (retcode)
            {
                case -1:
                    meg = Global.GetLanguagesByName("FamilyNewPart_FZMCY");  //-1参数无效
                    break;
                case -3:
                    meg = Global.GetLanguagesByName("FamilyNewPart_XTCW"); // -3系统错误
                    break;
                case 0:
                    meg = Global.GetLanguagesByName("FamilyNewPart_ZLCSCW"); //0资料初始错误
                    break;
                case -1000:
                    meg = Global.GetLanguagesByName("FamilyNewPart_CZSJKSB"); //-1000操作数据库失败
                    break;
                case -1110:
                    meg = Global.GetLanguagesByName("FamilyNewPart_ZGZBZ"); //-1110不是帮主执行了权限操作
                    break;
                default:
                    // Same fallback pattern as the upgrade errors: the base text, then the code,
                    // then a bracket.
                    meg = Global.GetLanguagesByName("FamilyNewPart_QTCWCWM") + retcode + "]"; //其它错误[错误码[nm]
                    break;
            }

            string[] buttons = { Global.GetLang(Global.GetLanguagesByName("Public_Confirm")) };
            string title = Global.GetLang(Global.GetLanguagesByName("Public_Prompt"));
            Super.ShowMessageBoxEx(title, meg, (s, e) => { }, buttons);
        }
        else
        {
            familyBuildPart.NotifyGetBuffSucess();
        }
    }

    /// <summary>
    /// Called from the build popup's close callback. It detaches the popup, destroys it and
    /// releases unused assets.
    /// </summary>
    private void DestoryFamilyBuildPart()
    {
        familyBuildPart.transform.parent = null;
        GameObject.Destroy(familyBuildPart.gameObject);
        familyBuildPart = null;
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region 公会成员界面构建与数据处理
    /// <summary>
    /// Created under gb_InfoUI at z -20 and initialised once with the detail data. Its ShowChatBox
    /// event is relayed through DPSelectedItem when a handler is set.
    /// </summary>
    private void CreateFamilyMembersInfoPart()
    {
        if (m_FamilyMembersInfoPart == null)
        {
            m_FamilyMembersInfoPart = U3DUtils.NEW<FamilyMembersInfoPart>();
            m_FamilyMembersInfoPart.transform.parent = gb_InfoUI.transform;

            m_FamilyMembersInfoPart.transform.localPosition = new Vector3(0f, 0f, -20f);
            m_FamilyMembersInfoPart.transform.localScale = Vector3.one;
            m_FamilyMembersInfoPart.InitPartData(MyBangHuiDetailData);
            m_FamilyMembersInfoPart.ShowChatBox = (s, e) =>
            {
                if (DPSelectedItem != null)
                {
                    DPSelectedItem(s, e);
                }
            };
        }
        else
        {
            // Later detail replies only swap the data reference. InitPartData is not called again.
            m_FamilyMembersInfoPart.MyBangHuiDetailData = MyBangHuiDetailData;
        }
    }

    /// <summary>
    /// Member-list replies are dropped until the members panel exists, which requires a prior
    /// detail reply.
    /// </summary>
    public void NotifyBangHuiMemberDataList(List<BangHuiMemberData> bangHuiMemberDataList)
    {
        if (null != m_FamilyMembersInfoPart)
        {
            m_FamilyMembersInfoPart.NotifyBangHuiMemberDataList(bangHuiMemberDataList);
        }
    }

    /// <summary>
    /// Removal results are forwarded unchanged to the members panel while it exists.
    /// </summary>
    public void NotifyRemoveBangHuiMember(int retCode, int bhid, int otherRoleID)
    {
        if (null != m_FamilyMembersInfoPart)
        {
            m_FamilyMembersInfoPart.NotifyRemoveBangHuiMember(retCode, bhid, otherRoleID);
        }
    }

    /// <summary>
    /// Position-change results are forwarded unchanged to the members panel while it exists.
    /// </summary>
    public void NotifyBangHuiMemberZhiWu(int retCode, int bhid, int otherRoleID, int zhiWu)
    {
        if (null != m_FamilyMembersInfoPart)
        {
            m_FamilyMembersInfoPart.NotifyBangHuiMemberZhiWu(retCode, bhid, otherRoleID, zhiWu);
        }
    }

    #endregion
}
