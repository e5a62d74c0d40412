/*
 * Runs a two-ring prize wheel panel: the inner ring shows eight award items and the outer ring
 * eight multiplier sprites, and both are filled from XML config by _InitPondInfo during
 * InitializeComponent. Server sync calls update the remaining and used draw counts, the button
 * mode and the tier progress sprite. A successful draw result picks a target sector on each ring,
 * Update spins both rings and slows them until they land, and then the lottery button is
 * re-enabled. Clicking the button either opens the recharge window or, after the first sync and a
 * money check, disables the button's collider and sends the draw request. Winner announcements are
 * queued by OnGetWinner, and Update shows them one at a time as tweened list entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using UnityEngine;

public class HuoDongDaZhuanPan : UserControl 
{
    /// <summary>
    /// Chooses which of the two button objects is active. SetResidueChouJiangCount sets DUOBAO when
    /// draws remain and CHONGZHI when none remain, and OnClickChouJiangBtn branches on it.
    /// </summary>
    public enum DaZhuanPanBtnStyle
    {
        DZPBS_DUOBAO = 0,
        DZPBS_CHONGZHI,
    }
    /// <summary>
    /// One inspector-assigned slot on the inner ring. _InitPondInfo writes the award icon URL and
    /// the count label into slots 0 to 7.
    /// </summary>
    [Serializable]
    public class DaZhuanPanItem
    {
        public UILabel m_Count = null;
        public ShowNetImage m_NetImg = null;
    }
    /// <summary>
    /// One slot on the outer ring. _InitPondInfo replaces its sprite name with the matching
    /// RateInfo entry.
    /// </summary>
    [Serializable]
    public class DaZhuanPanRate
    {
        public UISprite m_Sprite = null;
    }
    /// <summary>
    /// One extra-reward tier from the extra-rate config. Times is a cumulative draw threshold that
    /// _ChangeProgressTopSprite compares against the used-draw count to pick the current tier. Rate
    /// is kept as text.
    /// </summary>
    public class ExtraRateInfo
    {
        public string SpriteName = string.Empty;
        public string Rate = string.Empty;
        public int Times = 0;
    }
    /// <summary>
    /// One award row from the award config. ItemID resolves the icon and ItemCount drives the
    /// slot's count label.
    /// </summary>
    public class AwardItemInfo
    {
        public int ID = 0;
        public int ItemID = 0;
        public int ItemCount = 0;
        public int ItemType = 0;
    }
    /// <summary>
    /// One outer-ring row: the sprite to show and its numeric multiplier read from the config.
    /// </summary>
    public class RateInfo
    {
        public string SpriteName = string.Empty;
        public float Rate = 0.0f;
    }

    /// <summary>
    /// Starts in recharge mode, so the panel offers recharge until a sync reports a positive
    /// remaining count.
    /// </summary>
    private DaZhuanPanBtnStyle m_CurBtnStyle = DaZhuanPanBtnStyle.DZPBS_CHONGZHI;

    public UILabel m_StarTimeLab = null;
    public UILabel m_EndTimeLab = null;
    public UILabel m_ResidueCountLab = null;
    public GameObject m_MultiplyingPowerSP = null;
    public GameObject m_ItemTurntableSP = null;
    public GButton m_LotteryBtn = null;
    public GameObject m_DuoBaoBtn = null;
    public GameObject m_ChongZhiBtn = null;

    public UISprite m_ProgressTopSp = null;
    public GImgProgressBar m_ProgressBar = null;
    public GameObject m_ProgressObj = null;
    public UILabel m_ProgressTipsLab1 = null;
    public UILabel m_ProgressTipsLab2 = null;
    public UISprite m_ProgressTipsRateSp = null;

    public UIGrid m_WinnerListGrid = null;
    public UIPanel m_WinnerListPanel = null;
    /// <summary>
    /// Upper bound on winner entries under the grid. SetWinnerByWinnerList picks its branch by
    /// comparing the grid's child count with this value.
    /// </summary>
    private const int m_MaxWinner = 3;

    /// <summary>
    /// Both arrays need eight filled entries from the inspector, because _InitPondInfo dereferences
    /// indices 0 to 7 whenever the config has that many rows.
    /// </summary>
    public DaZhuanPanItem[] m_DaZhuanPanItemList = new DaZhuanPanItem[8];
    public DaZhuanPanRate[] m_DaZhuanPanRateList = new DaZhuanPanRate[8];
    /// <summary>
    /// Gates OnClickChouJiangBtn. Only ChouJiangXinXiSync sets it, so clicks before the first full
    /// sync do nothing.
    /// </summary>
    bool m_IsGetInfoOnServer = false;

    Transform m_PreInTF = null;
    Transform m_PreOutTF = null;
    int m_InRotationCount = 0;
    int m_OutRotationCount = 0;

    /// <summary>
    /// Target z angles in degrees, drawn at random inside the winning sector's ItemAngle range.
    /// Each is reset to 0 when its ring stops.
    /// </summary>
    float m_InCircleAngel = 0;
    float m_OutCircleAngel = 0;

    /// <summary>
    /// Zero-based sector indices into m_AngelList. They stay -1 until a valid server result
    /// arrives.
    /// </summary>
    int m_CurRate = -1;
    int m_CurItem = -1;
    /// <summary>
    /// Replaced only by positive values, so a zero from the server keeps the previous count.
    /// </summary>
    int m_AlreadyChouQUCount = 0;
    int m_ResidueChouJiangCount = 0;

    /// <summary>
    /// m_ProgressMaxValue holds the current tier's Times, and m_ProgressValue holds the used draws
    /// modulo that value.
    /// </summary>
    int m_ProgressMaxValue = 0;
    int m_ProgressValue = 0;

    string m_Progress3SpriteName = "DaZhuanPan_Progress_Cao3";
    string m_Progress5SpriteName = "DaZhuanPan_Progress_Cao5";
    string m_Progress10SpriteName = "DaZhuanPan_Progress_Cao10";

    List<ExtraRateInfo> m_ExtraRateList = null;
    List<AwardItemInfo> m_AwardItemInfoList = null;
    List<RateInfo> m_RateInfoList = null;
    int m_CurExtraIndex = 0;

    /// <summary>
    /// Sector bounds as ItemAngle objects, one per index, shared by both rings. Built at the end of
    /// _InitPondInfo and cleared in Destroy.
    /// </summary>
    ArrayList m_AngelList = new ArrayList();

    /// <summary>
    /// Set from the draw result and cleared once both rings have stopped.
    /// </summary>
    bool m_IsInRankingList = false;

    /// <summary>
    /// Update spins a ring only while its flag is true. Each ring stops on its own, and the button
    /// comes back only when both flags are false.
    /// </summary>
    bool m_CandoingAniInCircle = false;
    bool m_CandoingAniOutCircle = false;

    /// <summary>
    /// Elapsed spin time and the per-frame step in degrees. Update recomputes the step as 3 divided
    /// by the elapsed time, so it falls to one degree or less per frame after three seconds, which
    /// is when the landing check begins.
    /// </summary>
    float m_fInCircleTime = 0.0f;
    float m_fInCircleVelocity = 10.0f;
    float m_fOutCircleTime = 0.0f;
    float m_fOutCircleVelocity = 10.0f;

    /// <summary>
    /// Each flag is true while the matching winner entry's tween runs. While any of them is true,
    /// no new winner is displayed.
    /// </summary>
    bool m_Winner1 = false;
    bool m_Winner2 = false;
    bool m_Winner3 = false;

    /// <summary>
    /// Update dequeues a winner only while this is true. It becomes false when a display starts and
    /// true again when OnFinishedWinnerAni sees all entry flags cleared.
    /// </summary>
    bool m_NextWinner = true;

    /// <summary>
    /// Filled by OnGetWinner, which creates the queue on first use.
    /// </summary>
    Queue<string> WinnerInfoList = null;

    #region private
    /// <summary>
    /// Exactly one of the two buttons ends up active, matching m_CurBtnStyle.
    /// </summary>
    private void _ChangeBtnStyle()
    {
        m_DuoBaoBtn.SetActive(m_CurBtnStyle == DaZhuanPanBtnStyle.DZPBS_DUOBAO ? true : false);
        m_ChongZhiBtn.SetActive(m_CurBtnStyle == DaZhuanPanBtnStyle.DZPBS_CHONGZHI ? true : false);
    }
    /// <summary>
    /// Formats the count into the localized template and refreshes the button objects, because
    /// callers change m_CurBtnStyle just before calling this.
    /// </summary>
    private void _SetLotteryCount(int Count)
    {
        m_ResidueCountLab.text = string.Format(Global.GetLanguagesByName("HuoDongDaZhuanPan_CurSnatch"), Count);
        _ChangeBtnStyle();
    }
    /// <summary>
    /// Loads three config files in order: awards, ring rates, then extra tiers. If any file is
    /// missing, the method returns at that point, so the later lists, the ring visuals and the
    /// sector table are not built. Fewer than eight rows only logs a message. Extra rows are
    /// loaded, but only the first eight get a slot.
    /// </summary>
    private void _InitPondInfo()
    {
        XElement cfgXml = Global.GetGameResXml("Config/XianShiGifts/DaZhuanPanAward.xml");
        if (cfgXml == null)
            return;

        List<XElement> xlist = Global.GetXElementList(cfgXml, "Award");
        if (xlist.Count < 8)
            Debug.Log(" GAME_CONFIG_XIANSHIHUODONG_DAZHUANPANAWARD_FILE   数量小于8个请检查配置表");

        if (m_AwardItemInfoList == null)
            m_AwardItemInfoList = new List<AwardItemInfo>();

        m_AwardItemInfoList.Clear();
        for (int i = 0; i < xlist.Count; i++)
        {
            AwardItemInfo AwardInfo = new AwardItemInfo();
            AwardInfo.ID = Global.GetXElementAttributeInt(xlist[i], "ID");
            AwardInfo.ItemCount = Global.GetXElementAttributeInt(xlist[i], "ItemCount");
            AwardInfo.ItemID = Global.GetXElementAttributeInt(xlist[i], "ItemID");
            AwardInfo.ItemType = Global.GetXElementAttributeInt(xlist[i], "ItemType");
            m_AwardItemInfoList.Add(AwardInfo);
        }


        XElement WSCfgXml = Global.GetGameResXml("Config/XianShiGifts/DaZhuanPanRate.xml");
        if (WSCfgXml == null)
            return;
        List<XElement> Ratexlist = Global.GetXElementList(WSCfgXml, "Award");
        if (Ratexlist.Count < 8)
            Debug.Log("GAME_CONFIG_XIANSHIHUODONG_DAZHUANPANRATE_FILE   数量小于8个请检查配置表");

        if (m_RateInfoList == null)
            m_RateInfoList = new List<RateInfo>();

        m_RateInfoList.Clear();
        for (int i = 0; i < Ratexlist.Count; i++)
        {
            RateInfo rateInfo = new RateInfo();
            rateInfo.SpriteName = Global.GetXElementAttributeStr(Ratexlist[i], "RateSpriteName");
            rateInfo.Rate = Global.GetXElementAttributeFloat(Ratexlist[i], "RateCount");
            m_RateInfoList.Add(rateInfo);
        }


        XElement WSExrtaCfgXml = Global.GetGameResXml("Config/XianShiGifts/DaZhuanPaneExtraRate.xml");
        if (WSExrtaCfgXml == null)
            return;
        List<XElement> xExList = Global.GetXElementList(WSExrtaCfgXml, "Award");
        if (m_ExtraRateList == null)
            m_ExtraRateList = new List<ExtraRateInfo>();

        m_ExtraRateList.Clear();
        for (int i = 0; i < xExList.Count; i++)
        {
            ExtraRateInfo extraInfo = new ExtraRateInfo();
            extraInfo.Rate = Global.GetXElementAttributeStr(xExList[i], "ExtraRate");
            extraInfo.SpriteName = Global.GetXElementAttributeStr(xExList[i], "RateSpriteName");
            extraInfo.Times = Global.GetXElementAttributeInt(xExList[i], "ExtraTimes");
            m_ExtraRateList.Add(extraInfo);
        }

        for (int i = 0; i < m_AwardItemInfoList.Count; i++)
        {
            string iconCode = Super.GetIconCode(m_AwardItemInfoList[i].ItemID);
            string iconUrl = Super.GetGoodsImageURLFromIconCode(iconCode, string.Empty);
            
            // Only the first eight awards have a slot on the wheel.
            if (i < 8)
            {
                m_DaZhuanPanItemList[i].m_NetImg.ImageURL = iconUrl;
                // Shrinks the icon to two thirds of its own size, so for example 96 becomes 64.
                m_DaZhuanPanItemList[i].m_NetImg.Height = m_DaZhuanPanItemList[i].m_NetImg.ItsSizeHeight * 2 / 3;
                m_DaZhuanPanItemList[i].m_NetImg.Width = m_DaZhuanPanItemList[i].m_NetImg.ItsSizeWidth * 2 / 3;
                m_DaZhuanPanItemList[i].m_NetImg.gameObject.transform.localPosition = new Vector3(0, 32, 0);
                // ItemCount is an int, so counts of 10000 or more are shown in units of ten
                // thousand with a localized suffix and the remainder is dropped. For example,
                // 25000 shows as 2 plus the suffix, while 9999 shows as 9999.
                if (m_AwardItemInfoList[i].ItemCount / 10000 > 0)
                    m_DaZhuanPanItemList[i].m_Count.text = (m_AwardItemInfoList[i].ItemCount / 10000).ToString() + Global.GetLanguagesByName("HuoDongDaZhuanPan_Wan");
                else
                    m_DaZhuanPanItemList[i].m_Count.text = m_AwardItemInfoList[i].ItemCount.ToString();
            }
        }
        for (int i = 0; i < m_RateInfoList.Count; i++)
        {
            // A null array ends the whole method here, which also skips building the sector table
            // below.
            if (m_DaZhuanPanRateList == null)
            {
                Debug.Log("m_DaZhuanPanRateList == null");
                return;
            }

            if (i < 8)
            {
                m_DaZhuanPanRateList[i].m_Sprite.spriteName = m_RateInfoList[i].SpriteName;
                // The size is reset from the new sprite so each swapped ring sprite keeps its own
                // proportions.
                m_DaZhuanPanRateList[i].m_Sprite.MakePixelPerfect();
            }
        }
        // Builds eight 45-degree sectors, each narrowed to i*45+1 through i*45+44. For example,
        // sector 2 spans 91 to 134, which leaves a degree of margin at each border so a random
        // landing angle stays inside its sector.
        for (int i = 0; i < 8; i++)
        {
            ItemAngle Angle = new ItemAngle();
            Angle.m_Left = i * 45 + 1;
            Angle.m_Right = Angle.m_Left + 43;
            m_AngelList.Insert(i, Angle);
        }
    }
    #endregion

    /// <summary>
    /// Hooks the button release to the click handler and then loads the config. This has to happen
    /// before any sync, because _ChangeProgressTopSprite reads m_ExtraRateList.
    /// </summary>
    protected override void InitializeComponent()
    {
        m_LotteryBtn.MouseLeftButtonUp = delegate(object s, MouseEvent e) { OnClickChouJiangBtn(); };

        _InitPondInfo();
    }
    /// <summary>
    /// Degree bounds of one sector. The same table serves the inner item ring and the outer rate
    /// ring.
    /// </summary>
    private class ItemAngle
    {
        public float m_Left;
        public float m_Right;
    }
    /// <summary>
    /// Clears the cached config and the winner queue after the base teardown.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();

        if (m_AngelList != null)
            m_AngelList.Clear();

        if (m_ExtraRateList != null)
            m_ExtraRateList.Clear();

        if (m_AwardItemInfoList != null)
            m_AwardItemInfoList.Clear();

        if (m_RateInfoList != null)
            m_RateInfoList.Clear();

        if (WinnerInfoList != null)
            WinnerInfoList.Clear();
    }

    /// <summary>
    /// Applies a full state sync. The counts are set before _ChangeProgressTopSprite because the
    /// tier is chosen from m_AlreadyChouQUCount. The click gate is set last, so clicks stay ignored
    /// until the panel is populated.
    /// </summary>
    public void ChouJiangXinXiSync(int ResidueCount, int AlreadyCount, string WinnerList, string starttime, string endtime)
    {
        SetTimeLab(starttime, endtime);
        SetResidueChouJiangCount(ResidueCount);
        SetAlreadyChouQuCount(AlreadyCount);
        SetWinnerList(WinnerList);
        _ChangeProgressTopSprite();
        m_IsGetInfoOnServer = true;
    }

    /// <summary>
    /// A negative count is ignored, which keeps the previous mode and label. A positive count
    /// selects the draw button and zero selects the recharge button.
    /// </summary>
    public void SetResidueChouJiangCount(int Count)
    {
        if (Count >= 0)
        {
            m_ResidueChouJiangCount = Count;

            if (m_ResidueChouJiangCount > 0)
                m_CurBtnStyle = DaZhuanPanBtnStyle.DZPBS_DUOBAO;
            else
                m_CurBtnStyle = DaZhuanPanBtnStyle.DZPBS_CHONGZHI;

            _SetLotteryCount(m_ResidueChouJiangCount);
        }
    }

    /// <summary>
    /// The date strings are inserted as given, each followed by a fixed midnight time.
    /// </summary>
    public void SetTimeLab(string startTime, string endTime)
    {
        m_StarTimeLab.text = Global.GetLanguagesByName("HuoDongDaZhuanPan_StarTime") + string.Format("{0} 00:00:00", startTime);
        m_EndTimeLab.text =  Global.GetLanguagesByName("HuoDongDaZhuanPan_EndTime") + string.Format("{0} 00:00:00", endTime);
    }


    public void SetWinnerList(string WinnerList)
    {
        int count = 0;
        if (count > m_MaxWinner - 1)
            count = m_MaxWinner - 1;

        if (count == 0)
        {
            m_WinnerListPanel.gameObject.SetActive(false);
            return;
        }


        m_WinnerListPanel.gameObject.SetActive(true);
        for (int i = 0; i < count; i++)
        {
            WinnerListPfb Pfb = U3DUtils.NEW<WinnerListPfb>();
            Pfb.name = "WinnerListPfb" + i;
            Pfb.SetWinnerInfo("abc", "获得了100绑钻");
            Pfb.transform.parent = m_WinnerListGrid.transform;
            Pfb.transform.localPosition = Vector3.zero;
            Pfb.transform.localScale = Vector3.one;
        }

        m_WinnerListGrid.Reposition();
    }

    /// <summary>
    /// Only enqueues the entry. Update displays queued entries one at a time, so announcements that
    /// arrive during an animation wait their turn.
    /// </summary>
    public void OnGetWinner(string Info)
    {
        if (WinnerInfoList == null)
            WinnerInfoList = new Queue<string>();

        WinnerInfoList.Enqueue(Info);
    }

    /// <summary>
    /// On failure, re-enables the collider that the click disabled and refreshes the count. On
    /// success, stores the 1-based target indices and the counts, then starts both rings. The
    /// collider stays disabled until _OnDaZhuanPanAniFinished sees both rings stopped.
    /// </summary>
    public void OnGetChouJiangXinXi(bool Result, int residueChouJiangCount, int ItemIndex, int RateIndex, int AlreadyCount, bool isInRank)
    {
        if (Result == false)
        {
            m_LotteryBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            SetResidueChouJiangCount(residueChouJiangCount);
            Debug.Log("抽奖失败");
        }
        else
        {
            SetResidueChouJiangCount(residueChouJiangCount);
            SetDaZhuanPanInItem(ItemIndex);
            SetDaZhuanPanOutRate(RateIndex);
            SetAlreadyChouQuCount(AlreadyCount);
            m_IsInRankingList = isInRank;
            _DaZhuanPanBiaoXian();
        }
    }

    /// <summary>
    /// The server sends 1 to 8, and it is stored as 0 to 7. Any other value leaves the previous
    /// index in place. For example, Rate 3 gives index 2, which is sector 91 to 134.
    /// </summary>
    public void SetDaZhuanPanOutRate(int Rate)
    {
        if (Rate > 0 && Rate <= 8)
            m_CurRate = Rate - 1;
    }

    public void SetDaZhuanPanInItem(int Item)
    {
        if (Item > 0 && Item <= 8)
            m_CurItem = Item - 1;
    }

    public void SetAlreadyChouQuCount(int Count)
    {
        if (Count > 0)
            m_AlreadyChouQUCount = Count;
    }

    /// <summary>
    /// Each spinning ring turns by 3/t degrees per frame. At t = 0.016 that is about 187 degrees,
    /// so the ring starts fast and slows down. The inner ring turns by a negative angle and the
    /// outer ring by a positive one, so they spin in opposite directions.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (m_CandoingAniInCircle == true)
        {
            m_fInCircleTime += Time.deltaTime;
            m_fInCircleVelocity = 3.0f / m_fInCircleTime;

            // Landing is only attempted once the step is one degree or less. Until then the ring
            // keeps turning regardless of angle.
            if (m_fInCircleVelocity <= 1.0f)
            {
                Vector3 v3 = m_ItemTurntableSP.transform.eulerAngles;
                // The raw z difference must be within 50 degrees before the exact match is tested.
                // Comparing whole degrees works because the step is at most one degree, so the
                // truncated angle cannot jump over the target's whole degree. Quaternion.Euler
                // brings the target into the same 0 to 360 range that eulerAngles reports.
                float delta = v3.z - m_InCircleAngel;
                if (Mathf.Abs(delta) <= 50.0f)
                {
                    if ((int)m_ItemTurntableSP.transform.rotation.eulerAngles.z == (int)(Quaternion.Euler(0, 0, m_InCircleAngel).eulerAngles.z))
                    {
                        _ResetInCircleData();
                    }
                    else
                    {
                        m_ItemTurntableSP.transform.Rotate(Vector3.forward,
                                                           -1.0f * m_fInCircleVelocity);
                    }
                }
                else
                {
                    m_ItemTurntableSP.transform.Rotate(Vector3.forward,
                                                      -1.0f * m_fInCircleVelocity);
                }
            }
            else
            {
                m_ItemTurntableSP.transform.Rotate(Vector3.forward,
                                                  -1.0f * m_fInCircleVelocity);
            }
        }

        if (m_CandoingAniOutCircle == true)
        {
            // Same slowdown and landing logic as the inner ring, but the rotation is positive.
            m_fOutCircleTime += Time.deltaTime;
            m_fOutCircleVelocity = 3.0f / m_fOutCircleTime;
            if (m_fOutCircleVelocity <= 1.0f)
            {
                Vector3 v3 = m_MultiplyingPowerSP.transform.eulerAngles;
                float delta = v3.z - m_OutCircleAngel;
                if (Mathf.Abs(delta) <= 50.0f)
                {
                    if ((int)m_MultiplyingPowerSP.transform.rotation.eulerAngles.z == (int)(Quaternion.Euler(0, 0, m_OutCircleAngel).eulerAngles.z))
                    {
                        _ResetOutCircleData();
                    }
                    else
                    {
                        m_MultiplyingPowerSP.transform.Rotate(Vector3.forward,
                                                              m_fOutCircleVelocity);
                    }
                }
                else
                {
                    m_MultiplyingPowerSP.transform.Rotate(Vector3.forward,
                                                         m_fOutCircleVelocity);
                }
            }
            else
            {
                m_MultiplyingPowerSP.transform.Rotate(Vector3.forward,
                                                     m_fOutCircleVelocity);
            }
        }

        // At most one queued winner is started per frame, and only after the previous display has
        // fully finished.
        if (WinnerInfoList != null && WinnerInfoList.Count > 0 && m_NextWinner == true)
        {
            string Info = WinnerInfoList.Dequeue();
            SetWinnerByWinnerList(Info, Info);
        }
    }

    /// <summary>
    /// Does nothing before the first sync. In recharge mode, opens the recharge window and closes
    /// this event window. In draw mode, a passed money check disables the collider to block repeat
    /// clicks until the reply or the end of the animation. A failed check falls back to recharge.
    /// </summary>
    private void OnClickChouJiangBtn()
    {
        if (m_IsGetInfoOnServer == false)
            return;


        if (m_CurBtnStyle == DaZhuanPanBtnStyle.DZPBS_CHONGZHI)
        {
            PlayZone.GlobalPlayZone.ShowChongZhiWindow();
            PlayZone.GlobalPlayZone.CloseXianShiHudongWindow();
        }
        else if (m_CurBtnStyle == DaZhuanPanBtnStyle.DZPBS_DUOBAO)
        {
            if (CheckCanLottery() == true)
            {
                m_LotteryBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
                AldaRix.GameEngine.Network.GameInstance.Game.SpriteDaZhuanPanChouJiang();
            }
            else
            {
                m_LotteryBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
                PlayZone.GlobalPlayZone.ShowChongZhiWindow();
                PlayZone.GlobalPlayZone.CloseXianShiHudongWindow();
            }
        }
    }

    /// <summary>
    /// Fixed local threshold on UserMoney: 300 passes and 299 fails.
    /// </summary>
    private bool CheckCanLottery()
    {
        if (Global.Data.roleData.UserMoney >= 300)
            return true;
        
        return false;
    }
    /// <summary>
    /// Picks a random landing angle inside each ring's target sector and arms the spin in Update.
    /// The inner ring is armed before the rate index is checked, so an invalid rate leaves only the
    /// inner ring spinning. Its stop still re-enables the button, because the outer flag is false.
    /// </summary>
    private void _DaZhuanPanBiaoXian()
    {
        if (m_CurItem < 0 || m_CurItem > 8)
        {
            Debug.LogError("DaZhuanPanBiaoXian()    index ERROR       Index =====" + m_CurItem);
            return;
        }

        ItemAngle InAngle = (ItemAngle)m_AngelList[m_CurItem];
        // For example, item index 2 yields an angle between 91 and 134 degrees.
        m_InCircleAngel = UnityEngine.Random.Range(InAngle.m_Left, InAngle.m_Right);
        Debug.Log("m_InCircleAngel == " + m_InCircleAngel);
        m_fInCircleTime = 0;
        m_fInCircleVelocity = 10.0f;
        m_CandoingAniInCircle = true;

        if (m_CurRate < 0 || m_CurRate > 8)
        {
            Debug.LogError("DaZhuanPanBiaoXian()    index2 ERROR       Index2 =====" + m_CurRate);
            return;
        }
        ItemAngle OutAngle = (ItemAngle)m_AngelList[m_CurRate];
        m_OutCircleAngel = UnityEngine.Random.Range(OutAngle.m_Left, OutAngle.m_Right);
        Debug.Log("m_OutCircleAngel  == " + m_OutCircleAngel);
        m_fOutCircleTime = 0;
        m_fOutCircleVelocity = 13.0f;
        m_CandoingAniOutCircle = true;
    }

    /// <summary>
    /// Called when the inner ring lands. Restores its spin state, then checks whether both rings
    /// are done.
    /// </summary>
    private void _ResetInCircleData()
    {
        m_InCircleAngel = 0;
        m_fInCircleTime = 0.0f;
        m_fInCircleVelocity = 10.0f;
        m_CandoingAniInCircle = false;
        _OnDaZhuanPanAniFinished();
    }
    /// <summary>
    /// Called when the outer ring lands. Mirrors _ResetInCircleData for the outer ring.
    /// </summary>
    private void _ResetOutCircleData()
    {
        m_OutCircleAngel = 0;
        m_fOutCircleTime = 0.0f;
        m_fOutCircleVelocity = 10.0f;
        m_CandoingAniOutCircle = false;
        _OnDaZhuanPanAniFinished();
    }
    /// <summary>
    /// Each ring's reset calls this. Only the call made after both rings have stopped re-enables
    /// the button and clears the ranking flag.
    /// </summary>
    private void _OnDaZhuanPanAniFinished()
    {
        if (m_CandoingAniInCircle == false && m_CandoingAniOutCircle == false)
        {
            m_LotteryBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            if (m_IsInRankingList == true)
                m_IsInRankingList = false;
        }
    }
    /// <summary>
    /// Hides the progress object when no tiers are loaded. Otherwise it picks a tier, assuming
    /// Times rises from tier to tier. A count at or above the last tier's Times picks the last
    /// tier, and any other count picks the first tier whose Times exceeds it. For example, with
    /// Times 3, 5 and 10: 4 draws pick tier 1 with max 5 and progress 4, and 12 draws pick tier 2
    /// with max 10 and progress 2.
    /// </summary>
    private void _ChangeProgressTopSprite()
    {
        int Max = 0;
        if (m_ExtraRateList != null && m_ExtraRateList.Count > 0)
        {
            if (m_ProgressObj.activeSelf == false)
                m_ProgressObj.SetActive(true);
            Max = m_ExtraRateList.Count;
        }
        else
        {
            m_ProgressObj.SetActive(false);
            return;
        }


        if (m_CurExtraIndex > m_ProgressMaxValue)
            ++m_CurExtraIndex;


        int tempIndex = 0;
        if (m_AlreadyChouQUCount >= m_ExtraRateList[Max - 1].Times)
            tempIndex = Max - 1;
        else
        {
            for (int i = 0; i < Max; i++)
            {
                if (i == 0)
                {
                    if (m_AlreadyChouQUCount >= 0 && m_AlreadyChouQUCount < m_ExtraRateList[i].Times)
                    {
                        tempIndex = i;
                        break;
                    }
                }
                else
                {
                    if (m_AlreadyChouQUCount >= m_ExtraRateList[i - 1].Times && m_AlreadyChouQUCount < m_ExtraRateList[i].Times)
                    {
                        tempIndex = i;
                        break;
                    }
                }
            }
        }

        List<string> Progress_SpriteName = new List<string>();
        Progress_SpriteName.Add(m_Progress3SpriteName);
        Progress_SpriteName.Add(m_Progress5SpriteName);
        Progress_SpriteName.Add(m_Progress10SpriteName);

        // A tier whose Times is zero makes the modulo below throw DivideByZeroException.
        m_ProgressMaxValue = m_ExtraRateList[tempIndex].Times;
        // The sprite is chosen from the current tier's m_ProgressMaxValue. Any value other than 3,
        // 5 or 10 falls back to the first sprite.
        string SpriteName = Progress_SpriteName[0];
        if (m_ProgressMaxValue == 3)
            SpriteName = Progress_SpriteName[0];

        if (m_ProgressMaxValue == 5)
            SpriteName = Progress_SpriteName[1];

        if (m_ProgressMaxValue == 10)
            SpriteName = Progress_SpriteName[2];
        m_ProgressTopSp.spriteName = SpriteName;

        m_ProgressValue = m_AlreadyChouQUCount % m_ProgressMaxValue;
    }

    /// <summary>
    /// Tween completion callback. The finished entry is identified by its GameObject name, and its
    /// flag is cleared. Once no entry is animating, the grid is repositioned and Update may start
    /// the next winner.
    /// </summary>
    void OnFinishedWinnerAni(UITweener Tr)
    {
        if (Tr.name == "WinnerListPfb1")
            m_Winner1 = false;
        else if (Tr.name == "WinnerListPfb2")
            m_Winner2 = false;
        else if (Tr.name == "WinnerListPfb3")
            m_Winner3 = false;

        if (m_Winner1 || m_Winner2 || m_Winner3)
        {
            return;
        }

        m_WinnerListGrid.Reposition();
        m_NextWinner = true;
    }
    /// <summary>
    /// Returns at once while any entry is animating. The grid's child count selects one of three
    /// cases. An empty grid gets a new entry named 1 that slides in from x 320 to 0. A partly
    /// filled grid moves each child up 40 units, renames it by position and adds a new sliding
    /// entry. A full grid shifts the first two children and reuses the third as the new entry 1.
    /// </summary>
    private void SetWinnerByWinnerList(string Name, string Info)
    {
        if (m_Winner1 || m_Winner2 || m_Winner3)
        {
            return;
        }
        m_NextWinner = false;

        if (m_WinnerListGrid.transform.childCount == 0)
        {
            m_WinnerListPanel.gameObject.SetActive(true);
            WinnerListPfb Pfb = U3DUtils.NEW<WinnerListPfb>();
            Pfb.name = "WinnerListPfb" + 1;
            Pfb.transform.parent = m_WinnerListGrid.transform;
            Pfb.SetWinnerInfo(Name, Info);
            Pfb.transform.localPosition = Vector3.zero;
            Pfb.transform.localScale = Vector3.one;

            TweenPosition tp = Pfb.gameObject.GetComponent<TweenPosition>();
            if (tp != null)
            {
                tp.from = new Vector3(320.0f, 0, 0);
                tp.to = new Vector3(0, 0, 0);
                tp.style = UITweener.Style.Once;
                tp.Play(true);
                tp.onFinished = new UITweener.OnFinished(this.OnFinishedWinnerAni);
                m_Winner1 = true;
            }
        }
        else if (m_WinnerListGrid.transform.childCount > 0 && m_WinnerListGrid.transform.childCount < m_MaxWinner)
        {
            for (int i = 0; i < m_WinnerListGrid.transform.childCount; i++)
            {
                if (m_WinnerListGrid.transform.GetChild(i) != null && m_WinnerListGrid.transform.GetChild(i).GetComponent<TweenPosition>() != null)
                {
                    // Child 0 becomes entry 2 and child 1 becomes entry 3, each with its animating
                    // flag raised.
                    int tempNum = 0;
                    if (i + 2 == 2)
                    {
                        m_Winner2 = true;
                        tempNum = i + 2;
                    }
                    else if (i + 2 == 3)
                    {
                        m_Winner3 = true;
                        tempNum = i + 2;
                    }
                    TweenPosition tp = m_WinnerListGrid.transform.GetChild(i).GetComponent<TweenPosition>();
                    // Setting a component's name renames its GameObject, which is the name that
                    // OnFinishedWinnerAni checks.
                    tp.name = "WinnerListPfb" + tempNum;
                    // The move starts from the grid's own local position rather than the child's,
                    // and ends 40 units above it.
                    tp.from = m_WinnerListGrid.transform.localPosition;
                    tp.to = m_WinnerListGrid.transform.localPosition + new Vector3(0, 40, 0);
                    tp.style = UITweener.Style.Once;
                    tp.Play(true);
                }
            }
  
            WinnerListPfb Pfb = U3DUtils.NEW<WinnerListPfb>();
            Pfb.name = "WinnerListPfb" + 1;
            Pfb.transform.parent = m_WinnerListGrid.transform;
            Pfb.SetWinnerInfo(Name, Info);
            Pfb.transform.localScale = Vector3.one;
            TweenPosition tp1 = Pfb.gameObject.GetComponent<TweenPosition>();
            if (tp1 != null)
            {
                tp1.from = new Vector3(320.0f, 0, 0);
                tp1.to = new Vector3(0, 0, 0);
                tp1.style = UITweener.Style.Once;
                tp1.Play(true);
                tp1.onFinished = new UITweener.OnFinished(this.OnFinishedWinnerAni);
                m_Winner1 = true;
            }
        }
        else if (m_WinnerListGrid.transform.childCount == m_MaxWinner)
        {
            for (int i = 0; i < m_WinnerListGrid.transform.childCount; i++)
            {
                if (m_WinnerListGrid.transform.GetChild(i) != null && m_WinnerListGrid.transform.GetChild(i).GetComponent<TweenPosition>() != null)
                {
                    int tempNum = 0;
                    if (i + 2 == 2)
                    {
                        m_Winner2 = true;
                        tempNum = i + 2;

                        TweenPosition tp = m_WinnerListGrid.transform.GetChild(i).GetComponent<TweenPosition>();
                        tp.name = "WinnerListPfb" + tempNum;
                        tp.from = m_WinnerListGrid.transform.localPosition;
                        tp.to = m_WinnerListGrid.transform.localPosition + new Vector3(0, 40, 0);
                        tp.style = UITweener.Style.Once;
                        tp.Play(true);
                    }
                    else if (i + 2 == 3)
                    {
                        m_Winner3 = true;
                        tempNum = i + 2;

                        TweenPosition tp = m_WinnerListGrid.transform.GetChild(i).GetComponent<TweenPosition>();
                        tp.name = "WinnerListPfb" + tempNum;
                        tp.from = m_WinnerListGrid.transform.localPosition;
                        tp.to = m_WinnerListGrid.transform.localPosition + new Vector3(0, 40, 0);
                        tp.style = UITweener.Style.Once;
                        tp.Play(true);
                    }
                    else if (i + 2 == 4)
                    {
                        m_Winner1 = true;
                        tempNum = 1;
                        WinnerListPfb Pfb = m_WinnerListGrid.transform.GetChild(i).GetComponent<WinnerListPfb>();
                        if (Pfb != null)
                            Pfb.SetWinnerInfo(Name, Info);
                        TweenPosition tp = m_WinnerListGrid.transform.GetChild(i).GetComponent<TweenPosition>();
                        tp.name = "WinnerListPfb" + tempNum;
                        tp.from = new Vector3(320, 0, 0);
                        tp.to = new Vector3(0, 0, 0);
                        tp.style = UITweener.Style.Once;
                        tp.Play(true);
                    }
                }
            }

        }
    }
    private void _ChangeProgressTips(int Index)
    {
        int ExtraCcount = m_ProgressMaxValue - m_ProgressValue;
        m_ProgressTipsLab1.text = string.Format(Global.GetLanguagesByName("HuoDongDaZhuanPan_ExtraAwardCount"), ExtraCcount);
        m_ProgressTipsLab2.text = Global.GetLanguagesByName("HuoDongDaZhuanPan_RateAwardTxt");
        m_ProgressTipsRateSp.spriteName = m_ExtraRateList[Index].SpriteName;
    }
}
