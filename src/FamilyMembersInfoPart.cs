/*
 * Shows the roster of the player's BangHui, fetched from the server, as a scrollable list with an
 * all, online or offline filter, and lets members act on rows through popup menus. The expected
 * sequence is InitializeComponent, which binds ItemCollection to the list box and wires the
 * buttons, then InitPartData, which requests the roster; the reply arrives in
 * NotifyBangHuiMemberDataList. Data flows from MyBangHuiMemberDataList, the full roster, through
 * FilterMemberDataList into ItemsList, and ShowPage turns ItemsList into list rows. Server replies
 * to office changes, title changes and removals patch these layers so the view stays in step.
 * Removal, quitting and dismissal check the user's office and confirm through a message box before
 * any request is sent.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;
public class FamilyMembersInfoPart : UserControl
{
    //-------------VARIABLES&PROPERTIES------------
    #region
    public GCheckBox chkAutoVerify;
    public ListBox listBox;
    public UIPanel contentPanel;
    public UIDraggablePanel dragPanel;
    public GButton btnAllMember;
    public GButton btnOnline;
    public GButton btnOffline;
    public UILabel lblFilter;
    private ChangeZwPart changeZwPart;
    public UIScrollBar scrollBar;
    /// <summary>
    /// Page cursor used by the paging helpers, kept between 0 and MaxPageCount - 1 by NextPage and
    /// PrevPage.
    /// </summary>
    private int CurrentSelectedPage;
    private int MaxPageCount;
    private GIcon JnSortIcon;
    private GIcon LevelSortIcon;
    private GTextBlock txtShowItem;
    /// <summary>
    /// Current filter: 0 shows all members, 1 those with OnlineState 1, 2 those with OnlineState 0;
    /// every refresh after a server update reuses it.
    /// </summary>
    private int SelectedMenuItemID = 0;

    /// <summary>
    /// Filter IDs, parallel to MenusItemsNames; ProcessDropDownMenuClick uses an ID directly as an
    /// index into the names array.
    /// </summary>
    private int[] MenuItemsIDs = { 0, 1, 2 };
    private string[] MenusItemsNames = { 
                                           Global.GetLang(Global.GetLanguagesByName("public_SYCY")), 
                                           Global.GetLang(Global.GetLanguagesByName("public_ZXCY")), 
                                           Global.GetLang(Global.GetLanguagesByName("public_LXCY")) 
                                       };
    private GMenuPart menuPart;
    private NoBorderWindow MenuWindow;
    private LoadingWindow LoadingWin;
    public BangHuiDetailData MyBangHuiDetailData;
    private AldaRix.GameEngine.SilverLight.Canvas PlaceHolder;
    /// <summary>
    /// Row action menus as parallel ID and name arrays; the _1 variant drops ID 3 and the _2
    /// variant drops IDs 2 and 3. ProcessPropMenuClick interprets the IDs.
    /// </summary>
    private int[] PlayerListMenuItemIDs = { 0, 1, 2, 3, 4, 5 };
    private string[] PlayerListMenuItemNames = { 
                                                   Global.GetLang(Global.GetLanguagesByName("public_CKZB")),
                                                   Global.GetLang(Global.GetLanguagesByName("Public_AddFriend")),
                                                   Global.GetLang(Global.GetLanguagesByName("public_GGCH")),
                                                   Global.GetLang(Global.GetLanguagesByName("public_GGZW")),
                                                   Global.GetLang(Global.GetLanguagesByName("Public_PrivateChat")),
                                                   Global.GetLang(Global.GetLanguagesByName("public_FSYJ")),
                                               };
    private int[] PlayerListMenuItemIDs_1 = { 0, 1, 2, 4, 5 };
    private string[] PlayerListMenuItemNames_1 = { 
                                                     Global.GetLang(Global.GetLanguagesByName("public_CKZB")),
                                                     Global.GetLang(Global.GetLanguagesByName("Public_AddFriend")),
                                                     Global.GetLang(Global.GetLanguagesByName("public_GGCH")),                                                  
                                                     Global.GetLang(Global.GetLanguagesByName("Public_PrivateChat")),
                                                     Global.GetLang(Global.GetLanguagesByName("public_FSYJ")),
                                                 };
    private int[] PlayerListMenuItemIDs_2 = { 0, 1, 4, 5 };
    private string[] PlayerListMenuItemNames_2 = { 
                                                     Global.GetLang(Global.GetLanguagesByName("public_CKZB")),
                                                     Global.GetLang(Global.GetLanguagesByName("Public_AddFriend")),                                                                                           
                                                     Global.GetLang(Global.GetLanguagesByName("Public_PrivateChat")),
                                                     Global.GetLang(Global.GetLanguagesByName("public_FSYJ")),
                                                 };

    /// <summary>
    /// Row the user last selected; ChangeZw, DeleMember and ProcessPropMenuClick all act on it.
    /// </summary>
    private FamilyMembersInfoListItem SelectedListItem;

    /// <summary>
    /// Filtered, sorted subset of MyBangHuiMemberDataList that ShowPage renders, one row per entry.
    /// </summary>
    private List<BangHuiMemberData> ItemsList = new List<BangHuiMemberData>();
    private AldaRix.GameEngine.SilverLight.Canvas Root;
    public DPSelectedItemEventHandler ShowChatBox;
    private List<GChildWindow> ChildWindowList = new List<GChildWindow>();
    /// <summary>
    /// Static counts of members holding offices 2, 3 and 4. Each ShowPage resets and recounts them,
    /// so they are shared across instances and reflect only the last list drawn.
    /// </summary>
    public static int fuShouLingCount = 0;
    public static int zuoJiangJunCount = 0;
    public static int youJiangJunCount = 0;
    /// <summary>
    /// Full roster from the server; it stays null until NotifyBangHuiMemberDataList runs.
    /// </summary>
    private List<BangHuiMemberData> MyBangHuiMemberDataList;
    private ObservableCollection _ItemCollection;

    /// <summary>
    /// Scroll position and clip range of contentPanel captured at initialization; ResetContentPanel
    /// restores them to return the view to its start after a filter change.
    /// </summary>
    private Vector3 default_PanelPos = Vector3.zero;
    private Vector4 default_PanelClipRange = Vector4.zero;
    #endregion

    /// <summary>
    /// Captures the panel defaults before any scrolling can move it, and takes listBox.ItemsSource
    /// as ItemCollection so the rows ShowPage adds there appear in the list box.
    /// </summary>
    protected override void InitializeComponent()
    {
        Root = Container;
        ItemCollection = listBox.ItemsSource;

        listBox.SelectionChanged = new MouseLeftButtonUpEventHandler(listBox_SelectionChanged);

        if (contentPanel != null)
        {
            default_PanelPos = contentPanel.transform.localPosition;
            default_PanelClipRange = contentPanel.clipRange;
        }

        InitPartSize();
    }
    public ObservableCollection ItemCollection
    {
        get { return _ItemCollection; }
        set { _ItemCollection = value; }
    }    
    public void InitPartSize()
    {
        // Only the leader may toggle auto-approval; for anyone else the check is flipped back so
        // the box keeps matching the stored IsVerify.
        chkAutoVerify.CheckChanged = delegate(object sender, BaseEventArgs e)
        {
            if (!Global.IsBangHuiLeader(Global.Data.roleData, this.MyBangHuiDetailData))
            {
                Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_ZYSLCNXGCSZ")), 10, 3);
                chkAutoVerify.Check = !chkAutoVerify.Check;
                return;
            }

            // Checked stores 0 and unchecked 1, the same mapping InitPartData reads back, and the
            // new value is sent along with the group ID.
            this.MyBangHuiDetailData.IsVerify = (this.chkAutoVerify.Check) ? 0 : 1;
            GameInstance.Game.SpriteUpdateBHVerify(this.MyBangHuiDetailData.BHID, this.MyBangHuiDetailData.IsVerify);
        };

        // Each filter button sets the filter, shows its label, then refilters, rebuilds and
        // scrolls back to the top.
        btnAllMember.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            SelectedMenuItemID = 0;
            lblFilter.text = Global.GetLanguagesByName("public_SYCY");
            ResetContentPanel();
        };

        btnOnline.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            SelectedMenuItemID = 1;
            lblFilter.text = Global.GetLanguagesByName("public_ZXCY");
            ResetContentPanel();
        };

        btnOffline.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            SelectedMenuItemID = 2;
            lblFilter.text = Global.GetLanguagesByName("public_LXCY");
            ResetContentPanel();
        };
    }
    /// <summary>
    /// Filtering must come before RefreshList because ShowPage reads ItemsList; the panel reset
    /// then brings the first row back into view.
    /// </summary>
    private void ResetContentPanel()
    {
        FilterMemberDataList(SelectedMenuItemID);
        RefreshList();
        if (contentPanel != null)
        {
            contentPanel.transform.localPosition = default_PanelPos;
            contentPanel.clipRange = default_PanelClipRange;
        }
    }
    /// <summary>
    /// Compares by SkillLearnedNum; the Tag of JnSortIcon holds a boolean string, and a true value
    /// gives descending order.
    /// </summary>
    int ItemsList_Sort(BangHuiMemberData a, BangHuiMemberData b)
    {
        return Convert.ToBoolean((string)JnSortIcon.Tag) ? b.SkillLearnedNum.CompareTo(a.SkillLearnedNum) : a.SkillLearnedNum.CompareTo(b.SkillLearnedNum);
    }
    /// <summary>
    /// Same pattern on Level using LevelSortIcon's Tag: true puts higher levels first, and false
    /// sorts ascending.
    /// </summary>
    int ItemsList_Sort3(BangHuiMemberData a, BangHuiMemberData b)
    {
        return Convert.ToBoolean(LevelSortIcon.Tag.ToString()) ? b.Level.CompareTo(a.Level) : a.Level.CompareTo(b.Level);
    }
    /// <summary>
    /// Rows are first drawn from whatever ItemsList already holds, then the roster request is sent;
    /// the reply arrives later in NotifyBangHuiMemberDataList, which refilters and redraws.
    /// </summary>
    public void InitPartData(BangHuiDetailData bangHuiDetailData)
    {
        //载入成员公会职位
        RefreshList();
        MyBangHuiDetailData = bangHuiDetailData;
        //初始化自动审批checkBox
        chkAutoVerify.Check = (this.MyBangHuiDetailData.IsVerify <= 0) ? true : false;
        // The checkbox starts hidden and is shown only for offices 1 through 4; office 0 and any
        // other value keep it hidden.
        chkAutoVerify.gameObject.SetActive(false);

        int zhiWu = Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, this.MyBangHuiDetailData);
        if (zhiWu == 0)
        {
            chkAutoVerify.gameObject.SetActive(false);
        }
        else if (zhiWu == 1)
        {
            chkAutoVerify.gameObject.SetActive(true);
        }
        else if (zhiWu == 2 || zhiWu == 3 || zhiWu == 4)
        {
            chkAutoVerify.gameObject.SetActive(true);
        }

        GameInstance.Game.SpriteGetBangHuiMemberDataList(this.MyBangHuiDetailData.BHID);
    }
    private void RefreshList()
    {
        ShowPage(CurrentSelectedPage);
    }
    /// <summary>
    /// Destroys the loading window first, then lets Super close every child window under Root.
    /// </summary>
    public void CleanUpChildWindows()
    {
        if (null != LoadingWin)
        {
            Container.Children.Remove(LoadingWin, true);
            LoadingWin.Destroy();
            LoadingWin = null;
        }
        Super.CleanUpAllChildWindows(Root);
    }
    /// <summary>
    /// Opens the office editor for SelectedListItem, which must be non-null, at z -10 in front of
    /// this part. Its menu is built from the viewer's own office, and the editor destroys itself on
    /// its first selection event.
    /// </summary>
    public void ChangeZw()
    {
        changeZwPart = U3DUtils.NEW<ChangeZwPart>();
        changeZwPart.transform.parent = this.transform;
        changeZwPart.transform.localPosition = new Vector3(0, 0, -10);
        changeZwPart.transform.localScale = Vector3.one;
        changeZwPart.RoleName = SelectedListItem.RoleName;
        changeZwPart.RoleID = SelectedListItem.RoleID;
        changeZwPart.RefreshPopupMenuByZhiwuID(Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, MyBangHuiDetailData));
        changeZwPart.InitPartData(MyBangHuiDetailData);
        changeZwPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            //触发移除
            if (null != changeZwPart)
            {
                changeZwPart.transform.parent = null;
                UnityEngine.Object.Destroy(changeZwPart.gameObject);
            }
        };
    }
    /// <summary>
    /// Removal rules: with nothing selected a hint is shown; the leader (office 1) cannot be
    /// removed; a user with office 0 or below cannot remove anyone; an officer above 1 cannot
    /// remove another officer above 1. So a leader may remove officers and members, while officers
    /// may remove only ordinary members.
    /// </summary>
    private void DeleMember()
    {
        if (null == SelectedListItem)
        {
            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_QIXZYKCDZM")), 10, 3);
            return;
        }

        int zhiwu = Global.GetBangHuiZhiWuByRoleID(SelectedListItem.RoleID, this.MyBangHuiDetailData);
        if (zhiwu == 1)
        {
            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_SLWFBKCZM")), 10, 3);
            return;
        }

        int myzhiwu = Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, this.MyBangHuiDetailData);
        if (myzhiwu > 0)
        {
            if (myzhiwu > 1 && zhiwu > 1)
            {
                Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_ZYSLCNKCCZMDGLICY")), 10, 3);
                return;
            }

            // The confirm box, 253 by 171, is centered in the container: with an 800 by 600
            // container it sits at left 273, top 214.
            String content = StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_NQRYKCM")), new object[] { SelectedListItem.RoleName });

            //初始化对话框
            GChildWindow childWindow = Super.ShowMessageBox(Container, 1,
                    Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), content,
                    ((int)Container.Width - 253) / 2, ((int)Container.Height - 171) / 2, (int)Container.Width, (int)Container.Height);

            //MessageBoxEvent
            childWindow.ChildWindowClose = delegate(object s1, EventArgs e1)
            {
                // A return of 0 is the confirm choice. SelectedListItem is read at this moment,
                // when the dialog closes, not when it opened.
                int ret = childWindow.MessageBoxReturn;
                Super.CloseMessageBox(Container, childWindow);
                if (ret == 0)
                {
                    GameInstance.Game.SpriteRemoveBHMember(Global.Data.roleData.Faction, SelectedListItem.RoleID, SelectedListItem.RoleName);
                }
                return true;
            };
        }
        else
        {
            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_PTCYWFZXKCCYDCC")), 10, 3);
            return;
        }
    }
    /// <summary>
    /// Hides and detaches the placeholder canvas, then drops the reference so a second call does
    /// nothing.
    /// </summary>
    public void CloseModalDialog()
    {
        if (null != PlaceHolder)
        {
            PlaceHolder.Visibility = false;
            Root.Children.Remove(PlaceHolder, true);
            PlaceHolder = null;
        }
    }
    private void CloseNoBorderWindow(NoBorderWindow noBorderWindow)
    {
        Super.CloseNoBorderWindow(Root, noBorderWindow);
    }
    private void InitNoBorderWindow(NoBorderWindow noBorderWindow)
    {
        Super.InitNoBorderWindow(noBorderWindow);
    }
    /// <summary>
    /// These helpers keep ChildWindowList in step with the windows opened through InitChildWindow
    /// and InitChildWindow1.
    /// </summary>
    private void CloseChildWindow(GChildWindow childWindow)
    {
        ChildWindowList.Remove(childWindow);
        Super.CloseChildWindow(Root, childWindow);
    }
    private void InitChildWindow(GChildWindow childWindow, string title)
    {
        Super.InitChildWindow(childWindow, title);
        ChildWindowList.Add(childWindow);
    }
    private void InitChildWindow1(GChildWindow childWindow, string title)
    {
        Super.InitChildWindow1(childWindow, title);
        ChildWindowList.Add(childWindow);
    }
    /// <summary>
    /// Clears the highlight on the previously selected row when it differs from the new one, then
    /// highlights the new row and records it in SelectedListItem. Reselecting a row that is already
    /// highlighted leaves SelectedListItem unchanged.
    /// </summary>
    private void listBox_SelectionChanged(object sender, EventArgs e)
    {
        FamilyMembersInfoListItem lastItem = null;
        if (null != listBox.LastSelectedItem && listBox.LastSelectedItem != listBox.SelectedItem)
        {
            lastItem = U3DUtils.AS<FamilyMembersInfoListItem>(listBox.LastSelectedItem);
            if (null != lastItem)
            {
                lastItem.SelectedState = false;
            }
        }

        if (null != listBox.SelectedItem)
        {
            FamilyMembersInfoListItem item = U3DUtils.AS<FamilyMembersInfoListItem>(listBox.SelectedItem);

            if (!item.SelectedState || listBox.LastSelectedItem != listBox.SelectedItem)
            {
                item.SelectedState = true;
                SelectedListItem = item;
            }
        }
    }
    /// <summary>
    /// Restores a selection after the list changes: the index is capped with Global.GMin at the
    /// item count and raised to 0 if negative, while an empty list clears SelectedListItem instead.
    /// </summary>
    private void SelectListBox(int oldSelectedIndex)
    {
        if (ItemCollection.Count > 0)
        {
            oldSelectedIndex = Global.GMin(oldSelectedIndex, ItemCollection.Count);
            int newSelectedIndex = oldSelectedIndex;
            if (newSelectedIndex < 0)
            {
                newSelectedIndex = 0;
            }
            listBox.SelectedIndex = newSelectedIndex;
        }
        else
        {
            UnSelectItem();
        }
    }
    private void UnSelectItem()
    {
        SelectedListItem = null;
    }
    private void ShowVerifyList()
    {

    }
    /// <summary>
    /// Rebuilds every row from ItemsList in order. The office counters are recomputed from scratch
    /// on each call, so they count only the rows of the current filter.
    /// </summary>
    private void ShowPage(int pageIndex)
    {
        fuShouLingCount = 0;
        zuoJiangJunCount = 0;
        youJiangJunCount = 0;

        ItemCollection.Clear();
        int count = ItemsList.Count;
        // Dragging is enabled only with more than 9 rows; 9 or fewer stay fixed.
        if (count > 9)
        {
            dragPanel.enabled = true;
        }
        else
        {
            dragPanel.enabled = false;
        }
        for (int i = 0; i < count; i++)
        {
            FamilyMembersInfoListItem item = U3DUtils.NEW<FamilyMembersInfoListItem>();
            item.RoleID = ItemsList[i].RoleID;
            item.RoleName = Global.FormatRoleName(ItemsList[i].ZoneID, ItemsList[i].RoleName);
            item.BHZhiWu = ItemsList[i].BHZhiwu;

            switch (item.BHZhiWu)
            {
                case 2:
                    fuShouLingCount++;
                    break;
                case 3:
                    zuoJiangJunCount++;
                    break;
                case 4:
                    youJiangJunCount++;
                    break;
                default:
                    break;
            }


            // Level text is "Lv." plus the level plus the GetLevelAndChange result for the
            // change-life level in brackets. The occupation name is looked up from occupation,
            // sub-occupation and change-life level together.
            item.Level = "Lv." + (ItemsList[i].Level).ToString() +
                               "[" + DataProxy.Base.DataProxyInstance.GetInstance().roleDataProxy.GetLevelAndChange(ItemsList[i].BangHuiMemberChangeLifeLev) + "]";
            item.Occ = DataProxy.Base.DataProxyInstance.GetInstance().roleDataProxy.GetOccupationRestraintItemBy(ItemsList[i].Occupation, ItemsList[i].subOccupation, ItemsList[i].BangHuiMemberChangeLifeLev).OccupationName;
            item.Zw = Global.GetBHZhiWu(ItemsList[i].BHZhiwu);
            item.MemberForce = "" + ItemsList[i].BangHuiMemberCombatForce;
            // ZhiWuID holds the viewing user's office, not this member's, so every row gets the
            // same value.
            item.ZhiWuID = Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, this.MyBangHuiDetailData);
            item.IsOnline = ItemsList[i].OnlineState;
            // setItemIndex records the row position. The row's menu handler below maps IDs: 0
            // change office, 1 remove, 2 chat, 4 quit, 5 dismiss; other IDs do nothing.
            item.setItemIndex(i);

            //添加菜单弹出事件
            item.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
            {
                //改变职位
                if (e.ID == 0)
                {
                    ChangeZw();
                }
                //踢出公会
                else if (e.ID == 1)
                {
                    DeleMember();
                }
                else if (e.ID == 2)
                {
                    if (ShowChatBox != null)
                    {
                        // Chat hands the event to ShowChatBox and then destroys this part, so
                        // nothing may use this instance afterwards; with no handler set, nothing
                        // happens.
                        ShowChatBox(s, e);
                        this.transform.parent = null;
                        Destroy(this.gameObject);
                    }
                }
                else if (e.ID == 4)
                {
                    // Quitting applies only when the user views their own group. The leader is
                    // refused; others confirm in a two-button box whose Confirm button, ID 0,
                    // makes DPSelectItemHandlerQuitBH send the request.
                    if (Global.Data.roleData.Faction == this.MyBangHuiDetailData.BHID)
                    {
                        if (Global.IsBangHuiLeader(Global.Data.roleData, this.MyBangHuiDetailData))
                        {
                            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_SLWFTCZM")), 10, 3);
                            return;
                        }

                        string[] bts = { 
                                           Global.GetLang(Global.GetLanguagesByName("Public_Confirm")), 
                                           Global.GetLang(Global.GetLanguagesByName("Public_Cancel")) 
                                       };
                        string prompt = StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_NQRYTCZM")), new object[] { this.MyBangHuiDetailData.BHName });
                        Super.ShowMessageBoxEx(Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), prompt, DPSelectItemHandlerQuitBH, bts);
                    }
                }
                else if (e.ID == 5)
                {
                    // Dismissal is offered to the leader only, with the same confirm-first box
                    // routed to DPSelectItemHandlerDismissBH; anyone else gets a hint.
                    if (Global.IsBangHuiLeader(Global.Data.roleData, this.MyBangHuiDetailData))
                    {
                        String prompt = StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_NQRYJSZMM")), new object[] { this.MyBangHuiDetailData.BHName });
                        String[] bts = { 
                                           Global.GetLang(Global.GetLanguagesByName("Public_Confirm")), 
                                           Global.GetLang(Global.GetLanguagesByName("Public_Cancel")) 
                                       };
                        Super.ShowMessageBoxEx(Global.GetLang(Global.GetLanguagesByName("Public_Prompt")), prompt, DPSelectItemHandlerDismissBH, bts);
                    }
                    else
                    {
                        Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_ZYSLNZXJSZM")), 10, 3);
                    }
                }
            };
            // Any UIPanel on the row is destroyed before adding it, so the row is drawn and
            // clipped by the list's panel rather than by a panel of its own.
            UIPanel panel = item.transform.GetComponent<UIPanel>();
            if (panel != null) UnityEngine.Object.Destroy(panel);

            // Rows are added without a per-item refresh; DelayUpdate below applies one update for
            // the whole batch.
            ItemCollection.AddNoUpdate(item);
        }

        ItemCollection.DelayUpdate();
    }
    /// <summary>
    /// Paging moves CurrentSelectedPage within 0 to MaxPageCount - 1 and redraws; at either end the
    /// call does nothing.
    /// </summary>
    private void NextPage()
    {
        if (CurrentSelectedPage < MaxPageCount - 1)
        {
            CurrentSelectedPage++;
            ShowPage(CurrentSelectedPage);
        }
    }
    private void PrevPage()
    {
        if (CurrentSelectedPage > 0)
        {
            CurrentSelectedPage--;
            ShowPage(CurrentSelectedPage);
        }
    }
    private void FirstPage()
    {
        CurrentSelectedPage = 0;
        ShowPage(CurrentSelectedPage);
    }
    private void EndPage()
    {
        CurrentSelectedPage = MaxPageCount - 1;
        ShowPage(CurrentSelectedPage);
    }
    /// <summary>
    /// Closes the popup menu if one is open and clears both references, so ShowMenuWindow can open
    /// a fresh one.
    /// </summary>
    private void HideWindow()
    {
        if (null != MenuWindow)
        {
            CloseNoBorderWindow(MenuWindow);
            MenuWindow = null;
            menuPart = null;
        }
    }
    /// <summary>
    /// Any left-button press on the part closes the popup menu.
    /// </summary>
    private void UserControl_MouseLeftButtonDown(MouseEvent e)
    {
        HideWindow();
    }
    /// <summary>
    /// Only one popup exists at a time, so any open one is closed first. ids and names are parallel
    /// and must have equal length. menus_id 0 routes clicks to the filter handler and 1 to the row
    /// action handler; other values only close the menu.
    /// </summary>
    public void ShowMenuWindow(int x, int y, int[] ids, string[] names, int menus_id)
    {
        HideWindow();

        MenuWindow = U3DUtils.NEW<NoBorderWindow>();
        MenuWindow.Left = x;
        MenuWindow.Top = y;

        InitNoBorderWindow(MenuWindow);

        Root.Children.Add(MenuWindow);

        menuPart = U3DUtils.NEW<GMenuPart>();

        // The menu is 4 pixels smaller than the window body in each dimension, matching the
        // 2-pixel offsets passed to SetContent below, which leaves an even margin.
        menuPart.InitPartSize((int)MenuWindow.BodyWidth - 4, (int)MenuWindow.BodyHeight - 4);

        String plate = "Images/Plate/menu_item_unselected.png";
        for (int i = 0; i < ids.Length; i++)
        {
            menuPart.AddMenuItem(ids[i], plate, names[i], null);
        }
        menuPart.RenderMenu(21);

        menuPart.MenuItemClick = delegate(object s, EventArgs e)
        {
            GMenuItem item = s as GMenuItem;
            if (null == item)
            {
                return;
            }
            // The window closes before the action runs, and MenuWindow is cleared so HideWindow
            // will not try to close it again.
            CloseNoBorderWindow(MenuWindow);

            MenuWindow = null;
            if (menus_id == 0)
            {
                ProcessDropDownMenuClick(item.MenuItemID);
            }
            else if (menus_id == 1)
            {
                ProcessPropMenuClick(item.MenuItemID);
            }
        };
        MenuWindow.SetContent(MenuWindow.BodyPresenter, menuPart, 2, 2);
    }
    /// <summary>
    /// id indexes MenusItemsNames, so it must be 0 to 2; it also becomes the filter passed to
    /// FilterMemberDataList.
    /// </summary>
    private void ProcessDropDownMenuClick(int id)
    {
        SelectedMenuItemID = id;
        txtShowItem.EditText = MenusItemsNames[id];

        FilterMemberDataList(SelectedMenuItemID);
        RefreshList();
    }
    /// <summary>
    /// IDs follow PlayerListMenuItemIDs: 0 queries the role by name, 1 adds a friend and 3 opens
    /// the office editor (both refused for the user's own row), 2 does nothing, and 4 and 5
    /// dispatch a PlayGameContolEvent. IDs 0, 1 and 3 read SelectedListItem, so it must be set.
    /// </summary>
    private void ProcessPropMenuClick(int id)
    {
        switch (id)
        {
            case 0:
                GameInstance.Game.SpriteQueryIDByName(SelectedListItem.RoleName, 0);
                break;
            case 1:
                if (Global.Data.roleData.RoleID != SelectedListItem.RoleID)
                {
                    GameInstance.Game.SpriteAddFriend(SelectedListItem.RoleID, SelectedListItem.RoleName, 0);
                }
                break;
            case 2:
                break;
            case 3:
                if (Global.Data.roleData.RoleID != SelectedListItem.RoleID)
                {
                    ChangeZw();
                }
                else
                {
                    Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_SLWFXGZIDZW")), 10, 3);
                }
                break;
            case 4:
                {
                    //私聊事件
                    Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());
                    break;
                }
            case 5:
                Global.GlobalEventDispatcher.dispatchEvent(U3DUtils.NEW<PlayGameContolEvent>());
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// ItemsList is emptied first, so a null roster leaves the view empty. The roster is sorted in
    /// place before copying, and every filter keeps that order. Type 0 copies everything, 1 keeps
    /// OnlineState 1, 2 keeps OnlineState 0, and any other type yields an empty list.
    /// </summary>
    private void FilterMemberDataList(int type)
    {
        ItemsList.Clear();
        if (null == MyBangHuiMemberDataList)
        {
            return;
        }
        MemberListSort();
        for (int i = 0; i < MyBangHuiMemberDataList.Count; i++)
        {
            if (type == 0)
            {
                ItemsList.Add(MyBangHuiMemberDataList[i]);
            }
            else if (type == 1)
            {
                if (MyBangHuiMemberDataList[i].OnlineState == 1)
                {
                    ItemsList.Add(MyBangHuiMemberDataList[i]);
                }
            }
            else if (type == 2)
            {
                if (MyBangHuiMemberDataList[i].OnlineState == 0)
                {
                    ItemsList.Add(MyBangHuiMemberDataList[i]);
                }
            }
        }
    }
    /// <summary>
    /// Stores the server's roster and redraws it with the current filter.
    /// </summary>
    public void NotifyBangHuiMemberDataList(List<BangHuiMemberData> bangHuiMemberDataList)
    {
        MyBangHuiMemberDataList = bangHuiMemberDataList;
        FilterMemberDataList(SelectedMenuItemID);
        RefreshList();
    }
    int ItemsList_Sort4(BangHuiMemberData a, BangHuiMemberData b)
    {
        return Convert.ToBoolean(LevelSortIcon.Tag.ToString()) ? b.Level.CompareTo(a.Level) : a.Level.CompareTo(b.Level);
    }
    //bhid:帮会ID
    //zhiWu:帮会职务(0成员，1会长，2副手，3左将军，4右将军)
    public void NotifyBangHuiMemberZhiWu(int retCode, int bhid, int otherRoleID, int zhiWu)
    {
        //失败
        if (retCode < 0)
        {
            // -1050 reports the level requirement, filled in with Global.CreateBangHuiNeedLevel;
            // -2 means the office is already taken; any other negative code is shown as is.
            if (retCode == -1050)
            {
                Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_DFDJSDJXYWFDRSL")), new object[] { Global.CreateBangHuiNeedLevel }), 10, 3);
            }
            else if (retCode == -2)//职务已存在
            {
                Super.HintMainText(Global.GetLanguagesByName("FamilyMembersInfoPart_GZWYJCZ"), 10, 3);
            }
            else
            {
                Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_XGCYDZWFSCW")), new object[] { retCode }), 10, 3);
            }
            return;
        }
        // On success the group detail is requested again, and each positive office is treated as
        // held by one member: its previous holder drops to 0 before the target gets it. For
        // example, if role 12 holds office 3 and role 77 is given office 3, role 12 becomes 0 and
        // role 77 becomes 3. Assigning office 0 clears nobody first.
        GameInstance.Game.SpriteQueryBangHuiDetail(bhid);

        //修改成员公会职位
        int count;
        if (null != MyBangHuiMemberDataList)
        {
            count = MyBangHuiMemberDataList.Count;
            if (zhiWu > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (zhiWu == MyBangHuiMemberDataList[i].BHZhiwu)
                    {
                        MyBangHuiMemberDataList[i].BHZhiwu = 0;
                        break;
                    }
                }
            }
            for (int i = 0; i < count; i++)
            {
                if (otherRoleID == MyBangHuiMemberDataList[i].RoleID)
                {
                    MyBangHuiMemberDataList[i].BHZhiwu = zhiWu;
                    break;
                }
            }
        }
        // The same two steps are applied to ItemsList and then to the displayed rows, where the
        // office text is updated along with the office number.
        if (zhiWu > 0)
        {
            count = ItemsList.Count;
            for (int i = 0; i < count; i++)
            {
                if (zhiWu == ItemsList[i].BHZhiwu)
                {
                    ItemsList[i].BHZhiwu = 0;
                    break;
                }
            }
        }
        count = ItemsList.Count;
        for (int i = 0; i < count; i++)
        {
            if (otherRoleID == ItemsList[i].RoleID)
            {
                ItemsList[i].BHZhiwu = zhiWu;
                break;
            }
        }
        if (zhiWu > 0)
        {
            count = ItemCollection.Count;
            for (int i = 0; i < count; i++)
            {
                FamilyMembersInfoListItem item = U3DUtils.AS<FamilyMembersInfoListItem>(ItemCollection[i]);
                if (zhiWu == item.BHZhiWu)
                {
                    item.BHZhiWu = 0;
                    item.Zw = Global.GetBHZhiWu(0);
                    break;
                }
            }
        }
        count = ItemCollection.Count;
        for (int i = 0; i < count; i++)
        {
            FamilyMembersInfoListItem item = U3DUtils.AS<FamilyMembersInfoListItem>(ItemCollection[i]);
            if (otherRoleID == item.RoleID)
            {
                item.BHZhiWu = zhiWu;
                item.Zw = Global.GetBHZhiWu(zhiWu);
                break;
            }
        }
        // A final refilter and redraw reorders the rows, since MemberListSort puts office holders
        // first.
        FilterMemberDataList(SelectedMenuItemID);
        RefreshList();
    }
    //修改称号
    public void NotifyBangHuiMemberChengHao(int retCode, int bhid, int otherRoleID, string chengHao)
    {
        //失败
        if (retCode < 0)
        {
            // A failure shows its code. On success the new title is written to the matching member
            // in the full roster and in ItemsList.
            Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_XGCYDCHFSCW")), new object[] { retCode }), 10, 3);
            return;
        }
        if (null != MyBangHuiMemberDataList)
        {
            for (int i = 0; i < MyBangHuiMemberDataList.Count; i++)
            {
                if (otherRoleID == MyBangHuiMemberDataList[i].RoleID)
                {
                    MyBangHuiMemberDataList[i].ChengHao = chengHao;
                    break;
                }
            }
        }
        for (int i = 0; i < ItemsList.Count; i++)
        {
            if (otherRoleID == ItemsList[i].RoleID)
            {
                ItemsList[i].ChengHao = chengHao;
                break;
            }
        }
        for (int i = 0; i < ItemCollection.Count; i++)
        {
            FamilyMembersInfoListItem item = U3DUtils.AS<FamilyMembersInfoListItem>(ItemCollection[i]);

            if (otherRoleID == item.RoleID)
            {
                break;
            }
        }
    }
    public void NotifyRemoveBangHuiMember(int retCode, int bhid, int otherRoleID)
    {
        // -1001 has its own message; any other negative code is shown with its value.
        if (retCode < 0)
        {
            if (retCode == -1001)
            {
                Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_KCCYSFSCWZMYJBCZ")), new object[] { }), 10, 3);
            }
            else
            {
                Super.HintMainText(StringUtil.substitute(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_KCCYSFSCW")), new object[] { retCode }), 10, 3);
            }
            return;
        }
        // The member is deleted from the full roster, from ItemsList and from the displayed rows
        // without a redraw, so the remaining rows keep their order. Only the first match in each
        // is removed.
        if (null != MyBangHuiMemberDataList)
        {
            for (int i = 0; i < MyBangHuiMemberDataList.Count; i++)
            {
                if (otherRoleID == MyBangHuiMemberDataList[i].RoleID)
                {
                    MyBangHuiMemberDataList.RemoveRange(i, 1);
                    break;
                }
            }
        }
        for (int i = 0; i < ItemsList.Count; i++)
        {
            if (otherRoleID == ItemsList[i].RoleID)
            {
                ItemsList.RemoveRange(i, 1);
                break;
            }
        }
        for (int i = 0; i < ItemCollection.Count; i++)
        {
            FamilyMembersInfoListItem item = U3DUtils.AS<FamilyMembersInfoListItem>(ItemCollection[i]);
            if (otherRoleID == item.RoleID)
            {
                ItemCollection.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// Length is checked on the raw key, 2 to 10 characters, before the characters ' | $ and : are
    /// stripped, so the text sent can be shorter than 2: "a$" passes the check and is sent as "a".
    /// </summary>
    private void SearchPlayers(string key)
    {
        String lead = key;
        if (lead.Length < 2)
        {
            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_YSSDGJZBNSY")), 10, 3);
            return;
        }
        if (lead.Length > 10)
        {
            Super.HintMainText(Global.GetLang(Global.GetLanguagesByName("FamilyMembersInfoPart_YSSDGJZBNCG")), 10, 3);
            return;
        }
        lead = Global.StringReplaceAll(lead, "'", string.Empty);
        lead = Global.StringReplaceAll(lead, "|", string.Empty);
        lead = Global.StringReplaceAll(lead, "$", string.Empty);
        lead = Global.StringReplaceAll(lead, ":", string.Empty);

        Global.SendEvent("702", Global.GetLanguagesByName("FamilyMembersInfoPart_TJCYCS"));

        GameInstance.Game.SpriteSearchRolesFromDB(lead, 0);
    }
    /// <summary>
    /// Sorts the roster in place. Members with a nonzero office are pulled out (i-- keeps the loop
    /// from skipping the element that moves into the freed slot), sorted by office ascending and
    /// put back at the front. The rest end up ordered by change-life level descending, then level
    /// descending. For example, offices 3 and 1 plus members (change-life 0, level 90) and
    /// (change-life 1, level 50) become office 1, office 3, then the change-life 1 member, then the
    /// change-life 0 member.
    /// </summary>
    private void MemberListSort()
    {
        if (null != MyBangHuiMemberDataList)
        {
            List<BangHuiMemberData> topMembers = new List<BangHuiMemberData>();
            for (int i = 0; i < MyBangHuiMemberDataList.Count; i++)
            {
                if (MyBangHuiMemberDataList[i].BHZhiwu != 0)
                {
                    topMembers.Add(MyBangHuiMemberDataList[i]);
                    MyBangHuiMemberDataList.RemoveAt(i--);
                }
            }
            topMembers.Sort((a, b) => { return a.BHZhiwu - b.BHZhiwu; });
            MyBangHuiMemberDataList.Sort((a, b) =>  { return  b.Level - a.Level; });
            MyBangHuiMemberDataList.Sort((a, b) => {
                return a.BangHuiMemberChangeLifeLev != b.BangHuiMemberChangeLifeLev ? b.BangHuiMemberChangeLifeLev - a.BangHuiMemberChangeLifeLev : b.Level - a.Level;
            });
            MyBangHuiMemberDataList.InsertRange(0, topMembers);
        }
    }
    /// <summary>
    /// Clears only the highlight of the selected row; SelectedListItem and the list box selection
    /// are left as they are.
    /// </summary>
    public void OnClick()
    {
        FamilyMembersInfoListItem item = U3DUtils.AS<FamilyMembersInfoListItem>(listBox.SelectedItem);
        if (null != item)
        {
            item.SelectedState = false;
        }
    }
    /// <summary>
    /// ID 0 is the dialog's Confirm button; the quit request names the user's own group.
    /// </summary>
    public void DPSelectItemHandlerQuitBH(object sender, DPSelectedItemEventArgs args)
    {
        if (args.ID == 0)
        {
            GameInstance.Game.SpriteQuitFromBangHui(Global.Data.roleData.Faction);
        }
    }
    /// <summary>
    /// A confirmed dismissal sends an event and then the destroy request for the user's own group.
    /// </summary>
    private void DPSelectItemHandlerDismissBH(object sender, DPSelectedItemEventArgs args)
    {
        if (args.ID == 0)
        {
            Global.SendEvent("703", Global.GetLanguagesByName("FamilyMembersInfoPart_JSZMCS"));
            GameInstance.Game.SpriteDestroyBangHui(Global.Data.roleData.Faction);
        }
    }
    
    /// <summary>
    /// Hides the popup menus of every row when the clicked object has neither a GTxtMenuItem nor a
    /// FamilyMembersInfoListItem component. A click on a menu item or a row leaves the menus as
    /// they are, and a null gb or ItemCollection does nothing.
    /// </summary>
    public void IsHideMenuUI(GameObject gb)
    {
        if (ItemCollection != null && gb != null)
        {
            bool isHide = false;
            GTxtMenuItem item = gb.GetComponent<GTxtMenuItem>();
            FamilyMembersInfoListItem infoItem = gb.GetComponent<FamilyMembersInfoListItem>();
            if (item == null && infoItem == null)
            {
                isHide = true;
            }

            int nCount = ItemCollection.Count;
            for (int i = 0; i < nCount; ++i)
            {
                FamilyMembersInfoListItem curItem = U3DUtils.AS<FamilyMembersInfoListItem>(ItemCollection[i]);
                if (curItem != null && curItem.menuPart != null)
                {
                    if (isHide)
                    {
                        curItem.menuPart.Visibility = false;
                    }
                }
            }
        }
    }
}
