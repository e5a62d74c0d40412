/*
 * Runs a seven-day goal panel. InitBtnItem loads the goal definitions from Config/SevenDayGoal.Xml
 * into SDate, wires the seven day tabs and the two goal-type buttons, and the first
 * setSevenDayDate call sends a single info request. getSevenDayDate merges the per-goal state list
 * into copies of SDate (SDate2), sorts them and calls initItem. initItem filters one day and type
 * into list rows and starts TimeProc, which adds award icons one row per frame. A claim goes
 * through lingqu; lingquWancheng marks the goal claimed, re-sorts and redraws. Days and Types hold
 * the shown tab for every redraw.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using Server.Tools;

/// <summary>
/// Row state values used throughout: 0 shows a disabled claim button, 1 shows the claimed marker, 2
/// shows an active claim button and lights the type red point, and -1 leaves the row's buttons as
/// created.
/// </summary>
public class SevenDayPart : UserControl
{

    /// <summary>
    /// InitBtnItem indexes entries 0 to 6 directly, so this list needs at least seven tabs.
    /// activityIconTips must have at least as many entries as this list.
    /// </summary>
    public List<GButton> TabList = new List<GButton>();

    public GameObject PnlContent;
    public ListBox listBox;
    /// <summary>
    /// Items source of listBox. It holds one row per goal of the current tab, and addItemICon
    /// indexes it by openNum while icons load.
    /// </summary>
    ObservableCollection m_ListLeiJiDengLuObC;

    public ListBox ListTabBtn;
    ObservableCollection m_ListTabBtn;

    public GButton BtnClose;
    public DPSelectedItemEventHandler DPSelectedItem;

    public GButton type1Btn;
    public GButton type2Btn;
    /// <summary>
    /// Frame count for TimeProc, reset by each initItem.
    /// </summary>
    private int m_nLastTick = 0; //计时器

    /// <summary>
    /// Keys 1 to 14 map a goal type to its tab label; setTypeBtn reads keys 2d-1 and 2d for day d.
    /// </summary>
    private Dictionary<int, string> typeDic = new Dictionary<int, string>();//各个类型
    /// <summary>
    /// Day d maps to the string "2d-1,2d", for example day 3 to "5,6"; refrshTypeRedPoint splits it
    /// to find the two goal types of the shown day.
    /// </summary>
    private Dictionary<int, string> dayType = new Dictionary<int, string>();//不同天数对应的奖励种类

    /// <summary>
    /// Day (1 to 7) and goal type of the shown list, kept so that getSevenDayDate and
    /// lingquWancheng redraw the same tab.
    /// </summary>
    private int Days;//天数
    private int Types;//奖励类型
    /// <summary>
    /// Index of the next row whose award icons addItemICon adds.
    /// </summary>
    private int openNum = 0;//打开数

    /// <summary>
    /// Goal definitions in config file order; getSevenDayDate requires the state list to have the
    /// same count.
    /// </summary>
    List<Server.Data.SevenDayGoalDate> SDate = new List<Server.Data.SevenDayGoalDate>();//静态文本
    /// <summary>
    /// Copies of SDate with state and changNums filled in, sorted so that claimable goals tend
    /// toward the front; every redraw filters this list.
    /// </summary>
    List<Server.Data.SevenDayGoalDate> SDate2 = new List<Server.Data.SevenDayGoalDate>();//整合后的文本
    /// <summary>
    /// Entries of the last drawn day and type, refilled by initItem.
    /// </summary>
    List<Server.Data.SevenDayGoalDate> SDate3 = new List<Server.Data.SevenDayGoalDate>();//筛选出的文本
    /// <summary>
    /// Rows created by the last initItem, in display order; lingquWancheng searches it by id.
    /// </summary>
    List<SevenDayMubiaoItem> sItemList = new List<SevenDayMubiaoItem>();//数据列表


    /// <summary>
    /// Red-point markers for the first and second goal-type buttons, set by refrshTypeRedPoint.
    /// </summary>
    public GameObject activityType1;
    public GameObject activityType2;
    public List<GameObject> activityIconTips = new List<GameObject>();

    /// <summary>
    /// The close button raises DPSelectedItem with ID 1 and IDType 0. The row collection is cached
    /// before InitBtnItem because every later initItem adds rows to it.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        if (null != BtnClose)
        {
            BtnClose.MouseLeftButtonUp = delegate(object sender, MouseEvent e)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs { ID = 1, IDType = 0 });
                };
        }

        if (null != listBox)
        {
            m_ListLeiJiDengLuObC = listBox.ItemsSource;
        }
        InitBtnItem();
    }

    /// <summary>
    /// Rebuilds the lookup tables, tabs and red points, then reads the goal config. If the config
    /// file or its config node is missing, it returns before any day data is requested or tab is
    /// unlocked.
    /// </summary>
    private void InitBtnItem()//初始化数据
    {
        SDate.Clear();
        typeDic.Clear();
        dayType.Clear();

        // Same pairing that setTypeBtn computes: types 2d-1 and 2d belong to day d.
        dayType.Add(1, "1,2");
        dayType.Add(2, "3,4");
        dayType.Add(3, "5,6");
        dayType.Add(4, "7,8");
        dayType.Add(5, "9,10");
        dayType.Add(6, "11,12");
        dayType.Add(7, "13,14");

     
        typeDic.Add(1, Global.GetLanguagesByName("SevenDayPart_lj"));
        typeDic.Add(2, Global.GetLanguagesByName("SevenDayPart_jj"));
        typeDic.Add(3, Global.GetLanguagesByName("SevenDayPart_jjc"));
        typeDic.Add(4, Global.GetLanguagesByName("SevenDayPart_jczb"));
        typeDic.Add(5, Global.GetLanguagesByName("SevenDayPart_fb"));
        typeDic.Add(6, Global.GetLanguagesByName("SevenDayPart_hczh"));
        typeDic.Add(7, Global.GetLanguagesByName("SevenDayPart_qfjj"));
        typeDic.Add(8, Global.GetLanguagesByName("SevenDayPart_zbqh"));
        typeDic.Add(9, Global.GetLanguagesByName("SevenDayPart_smjs"));
        typeDic.Add(10, Global.GetLanguagesByName("SevenDayPart_zbzj"));
        typeDic.Add(11, Global.GetLanguagesByName("SevenDayPart_syhz"));
        typeDic.Add(12, Global.GetLanguagesByName("SevenDayPart_cb"));
        typeDic.Add(13, Global.GetLanguagesByName("SevenDayPart_yjjh"));
        typeDic.Add(14, Global.GetLanguagesByName("SevenDayPart_zbjj"));

        // Clears the collection taken on a previous call before reading ListTabBtn's source again.
        if (m_ListTabBtn != null)
        {
            m_ListTabBtn.Clear();
        }
        m_ListTabBtn = ListTabBtn.ItemsSource;

        for (int i = 0; i < TabList.Count; i++)
        {
            // Tab labels show day numbers from 1 upward through a localized format string, all
            // starting in the unselected colour that SetBtnStat also uses.
            TabList[i].Label.text = string.Format(Global.GetLanguagesByName("SevenDayPart_tian"), (i + 1).ToString());
            TabList[i].Label.color = NGUIMath.HexToColorEx(0xE5D5BC, 0f);

            // Each marker is parented to its tab and stays hidden until its activity tip reports
            // active.
            activityIconTips[i].transform.parent = TabList[i].transform;
            activityIconTips[i].gameObject.SetActive(false);
            m_ListTabBtn.Add(TabList[i]);

        }

        #region 活动提示 红点
        // One registration per day: the callback shows or hides that day's marker from the tip's
        // IsActive, and the block after it reparents the marker with SetParent and places it at a
        // fixed offset on its tab.
        ActivityTipManager.RegActivityTipItem((int)ActivityListEnum.SevenDayDay1, delegate(int s, ActivityTipItem e)
        {
            activityIconTips[0].SetActive(e.IsActive);
        });
        {
            GButton target = TabList[0];
            activityIconTips[0].transform.SetParent(target.transform);
            activityIconTips[0].transform.localPosition = new Vector3(75f, 15f, -1);
        }
        ActivityTipManager.RegActivityTipItem((int)ActivityListEnum.SevenDayDay2, delegate(int s, ActivityTipItem e)
        {
            activityIconTips[1].SetActive(e.IsActive);
        });
        {
            GButton target = TabList[1];
            activityIconTips[1].transform.SetParent(target.transform);
            activityIconTips[1].transform.localPosition = new Vector3(75f, 15f, -1);
        }
        ActivityTipManager.RegActivityTipItem((int)ActivityListEnum.SevenDayDay3, delegate(int s, ActivityTipItem e)
        {
            activityIconTips[2].SetActive(e.IsActive);
        });
        {
            GButton target = TabList[2];
            activityIconTips[2].transform.SetParent(target.transform);
            activityIconTips[2].transform.localPosition = new Vector3(75f, 15f, -1);
        }
        ActivityTipManager.RegActivityTipItem((int)ActivityListEnum.SevenDayDay4, delegate(int s, ActivityTipItem e)
        {
            activityIconTips[3].SetActive(e.IsActive);
        });
        {
            GButton target = TabList[3];
            activityIconTips[3].transform.SetParent(target.transform);
            activityIconTips[3].transform.localPosition = new Vector3(75f, 15f, -1);
        }
        ActivityTipManager.RegActivityTipItem((int)ActivityListEnum.SevenDayDay5, delegate(int s, ActivityTipItem e)
        {
            activityIconTips[4].SetActive(e.IsActive);
        });
        {
            GButton target = TabList[4];
            activityIconTips[4].transform.SetParent(target.transform);
            activityIconTips[4].transform.localPosition = new Vector3(75f, 15f, -1);
        }
        ActivityTipManager.RegActivityTipItem((int)ActivityListEnum.SevenDayDay6, delegate(int s, ActivityTipItem e)
        {
            activityIconTips[5].SetActive(e.IsActive);
        });
        {
            GButton target = TabList[5];
            activityIconTips[5].transform.SetParent(target.transform);
            activityIconTips[5].transform.localPosition = new Vector3(75f, 15f, -1);
        }
        ActivityTipManager.RegActivityTipItem((int)ActivityListEnum.SevenDayDay7, delegate(int s, ActivityTipItem e)
        {
            activityIconTips[6].SetActive(e.IsActive);
        });
        {
            GButton target = TabList[6];
            activityIconTips[6].transform.SetParent(target.transform);
            activityIconTips[6].transform.localPosition = new Vector3(75f, 15f, -1);
        }
        #endregion


        type1Btn.Label.color = NGUIMath.HexToColorEx(0xE5D5BC, 0f);
        type2Btn.Label.color = NGUIMath.HexToColorEx(0xE5D5BC, 0f);

        // Day 1 and the first goal type start selected, matching the setSevenDayDate(1, 1) call
        // below.
        SetBtnStat(TabList[0], true, 1);
        SetBtnStat(TabList[1], false, 1);
        SetBtnStat(TabList[2], false, 1);
        SetBtnStat(TabList[3], false, 1);
        SetBtnStat(TabList[4], false, 1);
        SetBtnStat(TabList[5], false, 1);
        SetBtnStat(TabList[6], false, 1);

        SetBtnStat(type1Btn, true, 2);
        SetBtnStat(type2Btn, false, 2);






        // Each child of the config node becomes one SevenDayGoalDate that holds raw attribute
        // strings. They are parsed later with Convert.ToInt32, so a non-numeric ID, Day, GoalType
        // or ShowNum throws where it is used.
        XElement root = Global.GetGameResXml("Config/SevenDayGoal.Xml");
        if (null == root)
        {
            return;
        }
        List<XElement> nodes = Global.GetXElementList(Global.GetXElement(root, "config"), "*");
        if (null == nodes)
        {
            return;
        }
        for (int i = 0; i < nodes.Count; i++)
        {
            Server.Data.SevenDayGoalDate sdata = new Server.Data.SevenDayGoalDate();
            sdata.id = Global.GetXElementAttributeStr(nodes[i], "ID");
            sdata.day = Global.GetXElementAttributeStr(nodes[i], "Day");
            sdata.GoalType = Global.GetXElementAttributeStr(nodes[i], "GoalType");
            sdata.Describe = Global.GetXElementAttributeStr(nodes[i], "Describe");
            sdata.TypeGoal = Global.GetXElementAttributeStr(nodes[i], "TypeGoal");


            sdata.Award = Global.GetXElementAttributeStr(nodes[i], "Award");
            sdata.ShowNums = Global.GetXElementAttributeStr(nodes[i], "ShowNum");

            SDate.Add(sdata);
        }

        // isOpen is still true here, so this call only sends the day-1 info request and clears
        // isOpen. Rows appear once getSevenDayDate runs.
        setSevenDayDate(1, 1);
        // Unlocks the tabs up to the role's current target day.
        setTaBState(Global.Data.roleData.SevenDaysTargetCurrentDay);

        // Labels and binds the type buttons for day 1.
        setTypeBtn();
    }




    /// <summary>
    /// Hides both type markers, then lights the marker of each of the shown day's two types that
    /// has at least one goal in state 2. Days must be a dayType key (1 to 7) or the lookup throws.
    /// Example: Days 2 gives types 3 and 4, so a day-2 goal of type 4 in state 2 lights
    /// activityType2.
    /// </summary>
    public void refrshTypeRedPoint()
    {
        activityType1.gameObject.SetActive(false);
        activityType2.gameObject.SetActive(false);
        string types = dayType[Days];
        string[] type = types.Split(',');
        int type1 = Convert.ToInt32(type[0]);
        int type2 = Convert.ToInt32(type[1]);

        if (SDate2.Count != 0)
        {
            for (int i = 0; i < SDate2.Count; i++)
            {
                if (Convert.ToInt32(SDate2[i].day) == Days && Convert.ToInt32(SDate2[i].GoalType) == type1 && Convert.ToInt32(SDate2[i].state) == 2)
                {
                    activityType1.gameObject.SetActive(true);
                }
                else if (Convert.ToInt32(SDate2[i].day) == Days && Convert.ToInt32(SDate2[i].GoalType) == type2 && Convert.ToInt32(SDate2[i].state) == 2)
                {
                    activityType2.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Redraws the list for one day and type from Sdate2. It resets icon loading, clears the old
    /// rows, restores the panel position and clip, rebinds the type buttons, refreshes the red
    /// points, then creates one row per matching goal in Sdate2's order. Award icons are added
    /// afterwards by TimeProc, one row per frame.
    /// </summary>
    private void initItem(int day, int type, List<Server.Data.SevenDayGoalDate> Sdate2)//渲染数据列表
    {
        openNum = 0;
        this.m_nLastTick = 0;
        if (m_ListLeiJiDengLuObC != null)
        {
            m_ListLeiJiDengLuObC.Clear();
        }
        sItemList.Clear();

        PnlContent.transform.localPosition = new Vector3(-21f, 0f, 0f);
        UIPanel panel = PnlContent.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipRange = new Vector4(117f, -97f, 905f, 390f);
        }


        // Rebinding here keeps both type buttons tied to the day being drawn.
        setTypeBtn(day);
        if (SDate3 != null)
        {
            SDate3.Clear();
        }

        // Reads Days rather than the day argument; every shown caller either passes Days or sets
        // it just before.
        refrshTypeRedPoint();

        List<Server.Data.SevenDayGoalDate> tdata = new List<Server.Data.SevenDayGoalDate>();

        for (int i = 0; i < Sdate2.Count; i++)
        {
            if (Convert.ToInt32(Sdate2[i].day) == day && Convert.ToInt32(Sdate2[i].GoalType) == type)
            {
                tdata.Add(Sdate2[i]);
                SDate3.Add(Sdate2[i]);
            }
        }

        // listNum is incremented before the test, so the first row sees 2 and keeps its background
        // and the second sees 3 and hides it. Backgrounds therefore alternate, starting with the
        // first row.
        int listNum = 1;
        for (int i = 0; i < tdata.Count; i++)
        {
            SevenDayMubiaoItem item = U3DUtils.NEW<SevenDayMubiaoItem>();
            m_ListLeiJiDengLuObC.Add(item);
            sItemList.Add(item);

            listNum++;
            if (listNum % 2 > 0)
            {
                item.bak.gameObject.SetActive(false);
            }

            // ShowNums is a 1-based index into the comma list TypeGoal, and -1 shows the
            // description alone. Example: TypeGoal "5,10", ShowNums "2" and changNums "3" give
            // "Describe(3/10)".
            if (Convert.ToInt32(tdata[i].ShowNums) != -1)
            {
                string[] nums = tdata[i].TypeGoal.Split(',');
                item.mubiaotiaojianText.text = string.Format("{0}({1}/{2})", tdata[i].Describe, tdata[i].changNums, nums[Convert.ToInt32(tdata[i].ShowNums) - 1]);
            }
            else
            {
                item.mubiaotiaojianText.text = string.Format("{0}", tdata[i].Describe);
            }

            if (tdata[i].state != "-1")
            {
                if (Convert.ToInt32(tdata[i].state) == 0)
                {
                    item.lingqubtn.isEnabled = false;
                    item.lingqubtn.Label.text = Global.GetLanguagesByName("GCDJieripartChongzhiKingItem_lq");
                }
                else if (Convert.ToInt32(tdata[i].state) == 1)
                {
                    item.lingqubtn.gameObject.SetActive(false);
                    item.yilingqu.gameObject.SetActive(true);
                }
                else
                {
                    item.lingqubtn.gameObject.SetActive(true);
                    item.yilingqu.gameObject.SetActive(false);
                }
            }

            item.id = Convert.ToInt32(tdata[i].id);
            item.type = Convert.ToInt32(tdata[i].GoalType);
            item.awardDate = tdata[i].Award;

            // The claim is sent only when the free bag slots exceed the row's award icon count;
            // otherwise a bag-full hint is shown.
            item.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
            {
                if (Global.GetBaoGuoSpaceCount() > item.m_ListWuPinObC.Count)
                {
                    lingqu(e.ID, item.type);
                }
                else
                {
                    Super.HintMainText(Global.GetLanguagesByName("Public_BagNotEnough"), 10, 3);
                }
            };
        }   
        // Any icon-loading run for the previous rows is stopped, since openNum was reset to 0. No
        // run starts for an empty list, because addItemICon would index an empty collection.
        StopCoroutine("TimeProc");
        if (tdata.Count > 0)
        {
            StartCoroutine("TimeProc");
        }
    }

    /// <summary>
    /// Adds the award icons of row openNum, parsed from its awardDate, then advances. Once every
    /// row has icons, the coroutine stops, so it must only run while openNum is below the row
    /// count.
    /// </summary>
    public void addItemICon()
    {
        AddIconToList(ref m_ListLeiJiDengLuObC[openNum].GetComponent<SevenDayMubiaoItem>().m_ListWuPinObC, m_ListLeiJiDengLuObC[openNum].GetComponent<SevenDayMubiaoItem>().awardDate, true);
        openNum++;
        if (openNum == m_ListLeiJiDengLuObC.Count)
        {
            StopCoroutine("TimeProc");
        }
    }

    protected System.Collections.IEnumerator TimeProc()
    {//列表奖励物品分帧加载

        while (true)
        {
            // Any integer modulo 1 is 0, so addItemICon runs once per frame until it stops the
            // coroutine.
            if (this.m_nLastTick % 1 == 0)
            {
                this.addItemICon();
            }
            this.m_nLastTick++;
            yield return null;
        }
    }


    /// <summary>
    /// Stores the goal's type in Types so that lingquWancheng redraws the tab of that type, then
    /// sends the claim request with the goal id.
    /// </summary>
    private void lingqu(int id, int type)//领取奖励
    {
        Types = type;
        GameInstance.Game.SpriteGetQirimubiaolingquAwardInfoCmd(id);

    }

    /// <summary>
    /// Sets the shown day and type. Only the first call, while isOpen is true, sends the day info
    /// request instead of drawing; every later call draws from the cached SDate2.
    /// </summary>
    public void setSevenDayDate(int day, int type)//传入day，获取数据
    {
        Days = day;
        Types = type;

        if (!isOpen)
        {
            initItem(day, type, SDate2);
        }
        else
        {
            GameInstance.Game.SpriteGetQirimubiaoInfoCmd(day);
            isOpen = false;
        }
    }
    /// <summary>
    /// True until the first setSevenDayDate call; this class never sets it back to true.
    /// </summary>
    bool isOpen = true;

    /// <summary>
    /// Merges the state list into copies of SDate, sorts them and redraws the current tab. SDate2
    /// is cleared first, so a list whose count differs from SDate leaves it empty and nothing is
    /// redrawn.
    /// </summary>
    public void getSevenDayDate(List<AldaRix.GameEngine.Data.SevenDaysTargetOneData> sevenDayTargetOnedateList)
    {
        SDate2.Clear();

        // a walks the state list, b walks SDate, and miss counts the consecutive non-matches.
        int a = 0, b = 0, miss = 0;

        if (SDate.Count != sevenDayTargetOnedateList.Count)
        {
            return;
        }

        // The server list is walked in a cycle, and b moves on only when a match is found, so
        // SDate2 always comes out in config order whatever order the server sends. If a configured
        // ID is missing from the server list, SDate2 is cleared and the list is not redrawn.
        while (true)
        {
            if (Convert.ToInt32(SDate[b].id) == sevenDayTargetOnedateList[a].GoalID)
            {
                Server.Data.SevenDayGoalDate tDate = new Server.Data.SevenDayGoalDate();
                tDate.id = SDate[b].id;
                tDate.day = SDate[b].day;
                tDate.GoalType = SDate[b].GoalType;
                tDate.Describe = SDate[b].Describe;
                tDate.TypeGoal = SDate[b].TypeGoal;
                tDate.Award = SDate[b].Award;
                tDate.ShowNums = SDate[b].ShowNums;
                tDate.state = sevenDayTargetOnedateList[a].state.ToString();
                tDate.changNums = sevenDayTargetOnedateList[a].completionProgress.ToString();
                SDate2.Add(tDate);

                a++; b++;
                miss = 0;
                // a wraps to 0 so that entries earlier in the state list can still match later
                // config entries. Example: config ids 1,2,3 and state ids 3,1,2: id 1 misses at
                // a=0 and matches at a=1, id 2 matches at a=2, a wraps, and id 3 matches at a=0.
                if (a == sevenDayTargetOnedateList.Count)
                {
                    a=0;
                }
            }
            else
            {
                miss++;
                if (miss >= sevenDayTargetOnedateList.Count)
                {
                    SDate2.Clear();
                    return;
                }
                a++;
                if (a == sevenDayTargetOnedateList.Count)
                {
                    a = 0;
                }
            }
            


            if (SDate2.Count == SDate.Count)
            {
                break;
            }
        }


        // Adjacent swaps over shrinking ranges: on each visit, a state "2" entry moves one place
        // toward the front and a state "1" entry one place toward the back. Example: states
        // [0,2,1] become [2,0,1]. initItem keeps this order when it filters, so claimable goals
        // tend to be listed first and claimed ones last.
        for (int i = SDate2.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                if (SDate2[j].state == "2")
                {
                    if (j != 0)
                    {
                        Server.Data.SevenDayGoalDate t = new Server.Data.SevenDayGoalDate();
                        t = SDate2[j];
                        SDate2[j] = SDate2[j - 1];
                        SDate2[j - 1] = t;
                    }
                }
                else if (SDate2[j].state == "1")
                {
                    Server.Data.SevenDayGoalDate t = new Server.Data.SevenDayGoalDate();
                    t = SDate2[j];
                    SDate2[j] = SDate2[j + 1];
                    SDate2[j + 1] = t;
                }
            }
        }

        // Draws with the stored Days and Types, the tab chosen by the last setSevenDayDate or
        // lingqu.
        initItem(Days, Types, SDate2);
    }

    /// <summary>
    /// Marks goal id as claimed (state "1") in SDate2 and on any visible row with that id. It then
    /// re-sorts with the same swaps as getSevenDayDate and redraws Days and Types, so the claimed
    /// goal moves toward the end of its list.
    /// </summary>
    public void lingquWancheng(int id)
    {
        for (int i = 0; i < SDate2.Count; i++)
        {
            if (SDate2[i].id == id.ToString())
            {
                SDate2[i].state = "1";
            }
        }

        for (int i = 0; i < sItemList.Count; i++)
        {
            if (sItemList[i].id == id)
            {
                if (null != sItemList[i])
                {
                    if (null != sItemList[i].lingqubtn)
                    {
                        sItemList[i].lingqubtn.gameObject.SetActive(false);
                    }

                    sItemList[i].yilingqu.gameObject.SetActive(true);
                }
            }
        }

        for (int i = SDate2.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                if (SDate2[j].state == "2")
                {
                    if (j != 0)
                    {
                        Server.Data.SevenDayGoalDate t = new Server.Data.SevenDayGoalDate();
                        t = SDate2[j];
                        SDate2[j] = SDate2[j - 1];
                        SDate2[j - 1] = t;
                    }
                }
                else if (SDate2[j].state == "1")
                {
                    Server.Data.SevenDayGoalDate t = new Server.Data.SevenDayGoalDate();
                    t = SDate2[j];
                    SDate2[j] = SDate2[j + 1];
                    SDate2[j + 1] = t;
                }
            }
        }
        initItem(Days, Types, SDate2);

    }

    /// <summary>
    /// 点击天数按钮后刷新天数按钮状态
    /// </summary>
    /// <param name="day"></param>
    public void setTaBState(int day)
    {
        // A negative day leaves the existing bindings in place. Tabs 1 to day switch to that day
        // through setDate, and later tabs show an error box. Example: day 3 unlocks tabs 1 to 3,
        // and day 0 locks all seven.
        if (day < 0)
        {
            return;
        }
        int num = 1;
        for (int i = 0; i < TabList.Count; i++)//重置状态
        {
            if (i + 1 <= day)
            {
                // num is copied into Sdays inside the loop body so that each closure captures its
                // own day number rather than the counter's final value.
                int Sdays = num++;
                TabList[i].MouseLeftButtonUp = delegate(object s, MouseEvent e) { setDate(Sdays); };
            }
            else
            {
                TabList[i].MouseLeftButtonUp = delegate(object s, MouseEvent e) { GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(Global.GetLang("天数未达到"), new object[0]), 0, -1, -1, 0); };
            }
        }
    }

    /// <summary>
    /// Adds one icon per reward entry of strGoods to listOBC. Entries are separated by '|' and
    /// fields by ','; the first field is the item ID, and only items that IsGoodsToOccupation
    /// accepts get an icon. Empty entries are skipped, and a string with no '|' is treated as one
    /// entry.
    /// </summary>
    private void AddIconToList(ref ObservableCollection listOBC, string strGoods, bool bEnable, bool bOccupation = false)
    {
        if (listOBC == null || String.Empty == strGoods)
        {
            return;
        }

        if (-1 != strGoods.IndexOf('|'))
        {//多个物品道具
            string[] arrItems = strGoods.Split('|');
            foreach (string strItem in arrItems)
            {
                string strRealGoods = strItem;
                if (String.Empty == strRealGoods) continue;
                string[] r_arrItem = strRealGoods.Split(',');
                string arrItemID = r_arrItem[0];
                int nItemID = Convert.ToInt32(arrItemID);
                if (this.IsGoodsToOccupation(nItemID))
                {
                    GGoodIcon icon = this.GetGoodsItemIconEx(r_arrItem, false, bEnable);
                    listOBC.AddNoUpdate(icon);
                    // Clicking an icon opens its item tip through MouseLeftButtonUp.
                    icon.addEventListener("click", MouseLeftButtonUp);
                }
            }
        }
        else
        {
            if (String.Empty != strGoods)
            {
                string[] r_arrItem = strGoods.Split(',');
                string arrItemID = r_arrItem[0];
                int nItemID = Convert.ToInt32(arrItemID);
                if (this.IsGoodsToOccupation(nItemID))
                {
                    GGoodIcon icon = this.GetGoodsItemIconEx(r_arrItem, false, bEnable);
                    listOBC.AddNoUpdate(icon);
                    icon.addEventListener("click", MouseLeftButtonUp);
                }
            }
        }
    }

    /// <summary>
    /// True for IDs above 0 whose config ToOccupation is -1, or equals the role's occupation as
    /// mapped by CalcOriginalOccupationID. All other IDs get false.
    /// </summary>
    private bool IsGoodsToOccupation(int nGoodsID)
    {
        if (0 >= nGoodsID)
        {
            return false;
        }

        GoodVO xmlOBJ = ConfigGoods.GetGoodsXmlNodeByID(nGoodsID);
        int OccpVO = xmlOBJ.ToOccupation;

        if (OccpVO == -1)
        {
            return true;
        }
        if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) == OccpVO)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a display icon from a seven-field reward entry; any other field count returns null.
    /// The fields go to GetDummyGoodsDataGCD in the order 0,3,4,6,5,2,1, so positions in the reward
    /// string map to those arguments in that order.
    /// </summary>
    private GGoodIcon GetGoodsItemIconEx(string[] goods, bool isDrag = false, bool bEnable = true)
    {
        if (goods.Length != 7)
        {
            return null;
        }
        Server.Data.GoodsData data = Global.GetDummyGoodsDataGCD(Convert.ToInt32(goods[0]), Convert.ToInt32(goods[3]), Convert.ToInt32(goods[4]), Convert.ToInt32(goods[6]), Convert.ToInt32(goods[5]), Convert.ToInt32(goods[2]), Convert.ToInt32(goods[1]));

        // 为了显示指定的物品起见，我们需要重新实例化一个“虚拟的物品对象”，而且不需要添加到玩家背包中去（因为它只是用来显示）

        GGoodIcon icon = null;
        if (data != null)
        {
            // 获取物品的基础信息
            GoodVO goodsVO = ConfigGoods.GetGoodsXmlNodeByID(data.GoodsID);
            int catetoryType = goodsVO.Categoriy;
            string strURL = Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(goodsVO), string.Empty);
            icon = U3DUtils.NEW<GGoodIcon>();
            // 获取物品的LOGO图标
            icon.Width = 78;
            icon.Height = 78;
            icon.BackSpriteName0 = "bagGrid2_bak";
            icon.ItemCategory = catetoryType;
            icon.ItemCode = data.GoodsID;
            icon.ItemObject = data;
            icon.isAutoSize = true;
            icon.BodyURL = new ImageURL(StringUtil.substitute("NetImages/GameRes/{0}", strURL), false);
            icon.BindingSprite.transform.localPosition = new Vector3(icon.BindingSprite.transform.localPosition.x,
                icon.BindingSprite.transform.localPosition.y, -3);
            icon.BackgroundSprite0.gameObject.SetActive(false);

            bool canUse = Global.CanUseGoods(data.GoodsID, false);
            // 根据配置开启物品的显示类型
            Super.InitGoodsGIcon(icon, data, canUse, IconTextTypes.Qianghua);
            if (isDrag == true)
            {
                icon.gameObject.AddComponent("UIDragPanelContents");
            }
        }
        else
        {
            // With no goods data, a blank 64 by 64 slot is built instead of the 78 by 78 item
            // icon.
            icon = U3DUtils.NEW<GGoodIcon>();
            icon.Width = 64;
            icon.Height = 64;
            icon.BackSpriteName0 = "bagGrid2_bak";
        }

        // Disables the press offset and adds UIDragPanelContents to every icon, so drags that
        // start on an icon move the containing panel.
        UIButtonOffset buttonOffset = icon.GetComponentInChildren<UIButtonOffset>();
        if (null != buttonOffset)
        {
            buttonOffset.enabled = false;
        }

        icon.gameObject.AddComponent<UIDragPanelContents>();
        return icon;
    }

    /// <summary>
    /// Shows the goods tip for a clicked icon whose ItemCode is above 1 and whose ItemObject is
    /// GoodsData; other clicks do nothing. SelfBagOnly is cleared before the tip is shown with the
    /// SysGifts owner type.
    /// </summary>
    private void MouseLeftButtonUp(MouseEvent evt)//物品显示详细
    {
        GGoodIcon icon = evt.target.SafeGetComponent<GGoodIcon>();
        if (null == icon)
        {
            return;
        }
        string itemCode = Convert.ToString(icon.ItemCode);
        if (itemCode == String.Empty)
        {
            return;
        }
        int goodsCode = Convert.ToInt32(itemCode);
        if (1 < goodsCode)
        {
            Server.Data.GoodsData data = icon.ItemObject as Server.Data.GoodsData;
            GTipServiceEx.SelfBagOnly = false;
            if (data != null)
            {
                GTipServiceEx.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, data);
            }
        }
    }

    /// <summary>
    /// 获取天数对应页签上限
    /// </summary>
    /// <param name="day"></param>
    private void setTypeBtn(int day = 1)
    {
        if (typeDic == null)
        {
            return;
        }

        // Day d uses goal types 2d-1 and 2d: day 1 gives 1 and 2, and day 7 gives 13 and 14. Each
        // button redraws that day and type from SDate2 and marks itself selected. typeDic must
        // hold both keys or the lookups throw.
        int type1 = day * 2 - 1;
        int type2 = day * 2;

        type1Btn.Label.text = typeDic[type1];
        type2Btn.Label.text = typeDic[type2];

        type1Btn.MouseLeftButtonUp = delegate(object s, MouseEvent e) 
        {
            initItem(day, type1, SDate2);
            SetBtnStat(type1Btn, true, 2);
            SetBtnStat(type2Btn, false, 2);
        };

        type2Btn.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            initItem(day, type2, SDate2);
            SetBtnStat(type1Btn, false, 2);
            SetBtnStat(type2Btn, true, 2);
           
        };
    }


    /// <summary>
    /// 点击不同天数按钮刷新接口
    /// </summary>
    /// <param name="day"></param>
    private void setDate(int day,int type = 0)
    {
        // Any non-zero type returns at once; the tab closures use the default 0.
        if (type != 0)
        {
            return;
        }

        // Each day d draws type 2d-1, the first type button, and highlights tab d and that button.
        // Days outside 1 to 7 do nothing.
        switch (day)
        {
            case 1:

                setSevenDayDate(1, 1);
                SetBtnStat(TabList[0], true, 1);
                SetBtnStat(TabList[1], false, 1);
                SetBtnStat(TabList[2], false, 1);
                SetBtnStat(TabList[3], false, 1);
                SetBtnStat(TabList[4], false, 1);
                SetBtnStat(TabList[5], false, 1);
                SetBtnStat(TabList[6], false, 1);

                SetBtnStat(type1Btn, true, 2);
                SetBtnStat(type2Btn, false, 2);
                break;
            case 2:

                setSevenDayDate(2, 3);
                SetBtnStat(TabList[0], false, 1);
                SetBtnStat(TabList[1], true, 1);
                SetBtnStat(TabList[2], false, 1);
                SetBtnStat(TabList[3], false, 1);
                SetBtnStat(TabList[4], false, 1);
                SetBtnStat(TabList[5], false, 1);
                SetBtnStat(TabList[6], false, 1);

                SetBtnStat(type1Btn, true, 2);
                SetBtnStat(type2Btn, false, 2);
                break;
            case 3:

                setSevenDayDate(3, 5);
                SetBtnStat(TabList[0], false, 1);
                SetBtnStat(TabList[1], false, 1);
                SetBtnStat(TabList[2], true, 1);
                SetBtnStat(TabList[3], false, 1);
                SetBtnStat(TabList[4], false, 1);
                SetBtnStat(TabList[5], false, 1);
                SetBtnStat(TabList[6], false, 1);

                SetBtnStat(type1Btn, true, 2);
                SetBtnStat(type2Btn, false, 2);
                break;
            case 4:

                setSevenDayDate(4, 7);
                SetBtnStat(TabList[0], false, 1);
                SetBtnStat(TabList[1], false, 1);
                SetBtnStat(TabList[2], false, 1);
                SetBtnStat(TabList[3], true, 1);
                SetBtnStat(TabList[4], false, 1);
                SetBtnStat(TabList[5], false, 1);
                SetBtnStat(TabList[6], false, 1);

                SetBtnStat(type1Btn, true, 2);
                SetBtnStat(type2Btn, false, 2);
                break;
            case 5:

                setSevenDayDate(5, 9);
                SetBtnStat(TabList[0], false, 1);
                SetBtnStat(TabList[1], false, 1);
                SetBtnStat(TabList[2], false, 1);
                SetBtnStat(TabList[3], false, 1);
                SetBtnStat(TabList[4], true, 1);
                SetBtnStat(TabList[5], false, 1);
                SetBtnStat(TabList[6], false, 1);

                SetBtnStat(type1Btn, true, 2);
                SetBtnStat(type2Btn, false, 2);
                break;
            case 6:

                setSevenDayDate(6, 11);
                SetBtnStat(TabList[0], false, 1);
                SetBtnStat(TabList[1], false, 1);
                SetBtnStat(TabList[2], false, 1);
                SetBtnStat(TabList[3], false, 1);
                SetBtnStat(TabList[4], false, 1);
                SetBtnStat(TabList[5], true, 1);
                SetBtnStat(TabList[6], false, 1);

                SetBtnStat(type1Btn, true, 2);
                SetBtnStat(type2Btn, false, 2);
                break;
            case 7:

                setSevenDayDate(7, 13);
                SetBtnStat(TabList[0], false, 1);
                SetBtnStat(TabList[1], false, 1);
                SetBtnStat(TabList[2], false, 1);
                SetBtnStat(TabList[3], false, 1);
                SetBtnStat(TabList[4], false, 1);
                SetBtnStat(TabList[5], false, 1);
                SetBtnStat(TabList[6], true, 1);

                SetBtnStat(type1Btn, true, 2);
                SetBtnStat(type2Btn, false, 2);
                break;
        }
    }

    /// <summary>
    /// Type 1 styles a day tab and type 2 a goal-type button. Selected labels use 0xFFFFFF and
    /// unselected ones the shared 0xE5D5BC, each with its own sprite. Other type values and a null
    /// button change nothing.
    /// </summary>
    private void SetBtnStat(GButton btn, Boolean selected, int type)
    {
        if (null != btn)
        {
            if (type == 1)
            {
                if (selected)
                {
                    btn.Label.color = NGUIMath.HexToColorEx(0xFFFFFF, 0f);
                    btn.normalSprite = "roleTab_hover";
                    btn.Refresh();
                }
                else
                {
                    btn.Label.color = NGUIMath.HexToColorEx(0xE5D5BC, 0f);
                    btn.normalSprite = "roleTab_normal";
                    btn.Refresh();
                }
            }
            else if (type == 2)
            {
                if (selected)
                {
                    btn.Label.color = NGUIMath.HexToColorEx(0xFFFFFF, 0f);
                    btn.normalSprite = "tongyongTabnormal";
                    btn.Refresh();
                }
                else
                {
                    btn.Label.color = NGUIMath.HexToColorEx(0xE5D5BC, 0f);
                    btn.normalSprite = "tongyonghover";
                    btn.Refresh();
                }
            }
        }
    }
}
