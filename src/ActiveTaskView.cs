/*
 * Runs an activity panel: a column of tab buttons on the left, and a list of collapsible groups
 * whose children are activity link rows. InitLeftSelectBtn fills the tab titles from a
 * '|'-separated text asset, and it must run before InitBtnProc builds one button and one group per
 * title. SetRightUI either opens a requested activity or shows the default view. A tab click goes
 * through SetTabBtnIndex. RefreshInfo expands the matching group and then calls RefreshTabItem to
 * update its rows. The highlight state lives in m_BtnCurrentSelect and m_BtnLastSelect, and the
 * rows are read from m_ItemOBC.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;

public class ActiveTaskView : BaseActiveTask
{
    #region 变量
    /// <summary>
    /// Tab titles. After InitLeftSelectBtn the first five are localized, and any later entries keep
    /// their raw text.
    /// </summary>
    public List<string> TabFileList;
    public ListBox m_ListTabBtn = new ListBox();
    private ObservableCollection m_TabBtnOBC;

    public ListBox m_ListTabItem = new ListBox();
    private ObservableCollection m_TabItemOBC;

    public ListBox m_ListItem = new ListBox();
    /// <summary>
    /// Points at the child list of the last group built in InitBtnProc, so the row lookups in
    /// SetRightUI and RefreshTabItem search that one list.
    /// </summary>
    private ObservableCollection m_ItemOBC;

    public GButton m_BtnLastSelect;
    /// <summary>
    /// Button currently drawn with the selected sprite; m_BtnLastSelect holds the one that goes
    /// back to the normal sprite.
    /// </summary>
    public GButton m_BtnCurrentSelect;
    private int m_nCurSelectItemdID = -1; // 当前选择活动的Item ID
    /// <summary>
    /// -1 means no tab is selected, and Start passes this value on as it stands.
    /// </summary>
    public int m_nTabBtnIndex = -1;

    #endregion

    #region 功能点
    /// <summary>
    /// InitBtnProc reads TabFileList.Count, so TabFileList must already be filled here or the call
    /// throws.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();

        InitBtnProc();
    }

    protected override void Start()
    {
        base.Start();
        RefrshTab(m_nTabBtnIndex);
    }


    /// <summary>
    /// Applies the tab stored in FuBenData. It then either presses the row whose LinkID matches the
    /// requested activity, or falls back to FlushItemPart(0). When FuBenData is null nothing
    /// changes.
    /// </summary>
    public override void SetRightUI()
    {
        if (GlobalValue.Instance().FuBenData != null)
        {
            SetTabBtnIndex(GlobalValue.Instance().FuBenData.TaskOpenTabIndex);

            // 打开某个活动
            if (GlobalValue.Instance().FuBenData.OpenActiveTaskID != -1)
            {
                int LinkID = XmlParser.GetActiveTaskLinkId(GlobalValue.Instance().FuBenData.OpenActiveTaskID);

                for (int j = 0; j < m_ItemOBC.Count; j++)
                {
                    GameObject obj = m_ItemOBC.GetAt(j);
                    ActiveLinkItem item = obj.GetComponent<ActiveLinkItem>();
                    if (item.m_ItemData.LinkID == LinkID)
                    {
                        item.OnPressItemProc();
                        break;
                    }
                }

                // Resets the request to -1 so the same activity opens only once, even when no row
                // matched.
                GlobalValue.Instance().FuBenData.OpenActiveTaskID = -1;
            }
            else
            {
                // Index 0 lies outside 1..TabFileList.Count in RefreshInfo, which gives the
                // default layout.
                FlushItemPart(0);
            }
        }
        
    }

    public override void InitLeftSelectBtn()
    {
        TextAsset ta = U3DAPI.UISystem().Get<TextAsset>("LiangyiReward");
        TabFileList = Global.ConvertStr2List(ta.text, '|');

        // The loop expects at least five '|'-separated entries. Each one is split on ';' and only
        // its first part is used as a language key.
        for (int i = 0; i < 5; ++i)
        {
            List<string> tempList = Global.ConvertStr2List(TabFileList[i], ';');
            TabFileList[i] = Global.GetLanguagesByName(tempList[0]);
        }
    }

    public override void ClearData()
    {
        m_TabBtnOBC.Clear();
        m_TabBtnOBC.Update();
        m_ItemOBC.Clear();
        m_ItemOBC.Update();
    }
    #endregion

    #region Item按钮刷新处理
    private void InitBtnProc()
    {

        m_TabBtnOBC = m_ListTabBtn.ItemsSource;

        for (int i = 0; i < TabFileList.Count; ++i)
        {
            // Buttons are added in reverse order: with five titles, button 0 shows TabFileList[4]
            // and button 4 shows TabFileList[0].
            int id = TabFileList.Count - 1 - i;
            string title = TabFileList[id];
            BtnObj obj = U3DUtils.NEW<BtnObj>();
            obj.m_BtnItem.Label.text = title;
            m_TabBtnOBC.AddNoUpdate(obj, false);
        }
        // The buttons were added without a redraw; this applies the whole batch once.
        m_TabBtnOBC.DelayUpdate();

        m_ListTabBtn.SelectionChanged = TabSelectChange;

        //-----------------2--------------------
        m_TabItemOBC = m_ListTabItem.ItemsSource;
        m_TabItemOBC.Clear();
        ObservableCollection packbtnOBC = null;
        for (int i = 0; i < TabFileList.Count ; ++i)
        {
            TestItemVO testItemVO = new TestItemVO();
            TestItem item = U3DUtils.NEW<TestItem>();
            // Group tab numbers count down, so with five titles group 0 has tab 5 and group 4 has
            // tab 1.
            testItemVO.tab = TabFileList.Count - i;
            testItemVO.ItemData = null;
            const float fSPACE = 3;
            item.Init(testItemVO, this, m_ListTabItem, new Vector2(0, -fSPACE));
            m_TabItemOBC.Add(item);

            // Overwritten on each pass, so after the loop it holds the child list of the last
            // group (tab 1), which becomes m_ItemOBC.
            packbtnOBC = item.m_ChildList.ItemsSource;
        }

        m_TabItemOBC.DelayUpdate();

        //------------------3-------------------
        m_ItemOBC = packbtnOBC;
    }

    public void FlushItemPart(int nTableIndex)
    {
       
        RefreshInfo(nTableIndex);
    }

    private void TabSelectChange(object sender, object e)
    {
        // Tab clicks never carry a link ID.
        SetTabBtnIndex(m_ListTabBtn.SelectedIndex, -1);
    }

    /// <summary>
    /// With -1 only the index is stored, because SetBtnActieve ignores null. Otherwise nIndex must
    /// be a valid position in m_TabBtnOBC.
    /// </summary>
    public void SetTabBtnIndex(int nIndex, int LinkID =-1)
    {
        m_nTabBtnIndex = nIndex;
        if (nIndex == -1)
        {
            SetBtnActieve(null);
            return;
        }
        GameObject obj = m_TabBtnOBC.GetAt(nIndex);
        BtnObj btnObj = obj.GetComponent<BtnObj>();
        SetBtnActieve(btnObj.m_BtnItem);

        FlushTabGameObject(LinkID);
        ShowRewardByIndex(nIndex);
    }

    /// <summary>
    /// Gives btn the selected sprite for its normal, press and hover states and puts the previous
    /// selection back to normal. A repeat click on the current button returns early, so it does not
    /// flip itself to normal. On the first selection there is no previous button to reset.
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
                m_BtnCurrentSelect.pressSprite = "btn_left_selected";
                m_BtnCurrentSelect.hoverSprite = "btn_left_selected";
                m_BtnCurrentSelect.RefreshState();
            }
            if (null != m_BtnLastSelect)
            {
                m_BtnLastSelect.normalSprite = "btn_left_normal";
                m_BtnLastSelect.pressSprite = "btn_left_normal";
                m_BtnLastSelect.hoverSprite = "btn_left_normal";
                m_BtnLastSelect.RefreshState();
            }
        }
    }
    #endregion

    #region 刷新活动条目
    /// <summary>
    /// 刷新条目信息
    /// </summary>
    /// <param name="nIndex">活动类型</param>
    public void RefreshInfo(int nIndex)
    {
        int sCurActiveTaskType = nIndex;
        List<int> unExpandList = Global.GetRoleExpandTag(2);// 2保存活动标记索引

        // Index 0, negatives and anything above the tab count take the default layout: every group
        // is refreshed with true, group 0 is set unexpanded and the rest are set expanded.
        if (sCurActiveTaskType <= 0 || sCurActiveTaskType > TabFileList.Count)
        {
            for (int i = 0; i < m_TabItemOBC.Count; i++)
            {
                GameObject obj = m_TabItemOBC.GetAt(i);
                TestItem item = obj.GetComponent<TestItem>();

                item.RefreshShowExpend(true);

                if (i != 0)
                {
                    item.SetExpendButton();
                }
                else if(i == 0)
                {
                    item.SetUnExpendButton(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_TabItemOBC.Count; i++)
            {
                GameObject obj = m_TabItemOBC.GetAt(i);
                TestItem item = obj.GetComponent<TestItem>();
                item.RefreshShowExpend();

               
                // Groups other than the selected tab are set expanded and skipped.
                if (item.m_TestItemVO.tab != sCurActiveTaskType)
                {
                    item.SetExpendButton();
                    continue;
                }

                if (unExpandList.Count != 0)
                {
                    // SetUnExpendButton runs once per saved tag and passes true only on the last
                    // call; with no tags it runs once with true. Three tags give two plain calls
                    // and one call with true.
                    for (int j = 0; j < unExpandList.Count; j++)
                    {
                        if ((j == (unExpandList.Count-1)))
                        {
                            item.SetUnExpendButton(true);
                        }
                        else
                        {
                            item.SetUnExpendButton();
                        }
                    }
                    
                }
                else
                {
                    item.SetUnExpendButton(true);
                }
            }
            // Only the in-range branch refreshes the rows.
            RefreshTabItem();
        }
    }

    public void RefreshTabItem()
    {
        // The stored button index is matched against tab values here, not the nIndex that
        // RefreshInfo received.
        int sCurActiveTaskType = m_nTabBtnIndex;
       

        int nSelectItemIndex = -1;
        // Tab 0 skips the lookup, so nSelectItemIndex stays -1 and the method returns.
        if (sCurActiveTaskType != 0)
        {
            for (int i = 0; i < Global.m_TabListItem.Count; i++)
            {
                if (Global.m_TabListItem[i].tab == sCurActiveTaskType)
                {
                    nSelectItemIndex = i;
                    break;
                }
            }
        }

        // Also returns when no entry in Global.m_TabListItem has this tab, or when its position
        // has no group.
        if ( nSelectItemIndex < 0 || nSelectItemIndex >= m_TabItemOBC.Count)
            return;

        
        GameObject obj = m_TabItemOBC.GetAt(nSelectItemIndex);
        TestItem testItem = obj.GetComponent<TestItem>();
        int nListIndex = 0;
        for (int j = 0; j < this.m_ItemOBC.Count; j++)
        {
            GameObject obj1 = m_ItemOBC.GetAt(j);
            ActiveLinkItem item = obj1.GetComponent<ActiveLinkItem>();
            // Each row gets the current tab before its state is set.
            item.m_nTabIndex = sCurActiveTaskType;
            item.SetActiveState();

            if (item.m_ItemData == null)
                continue;

            nListIndex++;
        }

        if (null != testItem.m_ChildList)
        {
            testItem.m_ChildList.ItemsSource.Update();
        }

        // The rows get SetActiveState once before this list update and once after it.
        for (int j = 0; j < m_ItemOBC.Count; j++)
        {
            GameObject obj1 = m_ItemOBC.GetAt(j);
            ActiveLinkItem item = obj1.GetComponent<ActiveLinkItem>();
            item.SetActiveState();
        }
        
    }
    #endregion
}
