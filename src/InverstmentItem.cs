/*
 * Shows one day's entry in an investment plan reward list: a day number, an item count, the icon
 * of one fixed goods item, and one of three claim-state visuals. Init stores the entry's id, day,
 * count and state and refreshes the view. ChangeItemState later updates the state only when id and
 * day match, so one update can be passed to every entry. Clicking the claim button only sends a
 * request, and the visuals change when ChangeItemState is called.
 */
using AldaRix.GameEngine.Data;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

public class InverstmentItem : UserControl
{

    #region Public Member
    public GameObject m_Bg;
    public ShowNetImage m_NetImg;
    public UILabel m_ItemCountLab;
    public GButton m_GetAwardBtn;
    public GButton m_CantGetBtn;
    public UISprite m_AlreadyGet;

    public UILabel m_DayLab;
    public UILabel m_GetAwardTxt;
    public UILabel m_CantGetTxt;
    public UILabel m_FanLiTxt;
    #endregion


    #region Private Member
    private int m_Id;
    private int m_Day;
    private int m_ItemCount;
    private inverstmentplan.InverstmentItemState m_ItemState;

    /// <summary>
    /// Goods id whose icon is shown on every entry.
    /// </summary>
    private readonly int BINDDiamondItemID = 8012;
    #endregion



    /// <summary>
    /// Sets localized captions, wires the claim button and loads the goods icon; if the goods entry
    /// is not found it logs an error and leaves the image unset.
    /// </summary>
    protected override void InitializeComponent()
    {
        base.InitializeComponent();

        m_GetAwardTxt.text = Global.GetLang(Global.GetLanguagesByName("InverstmentPlan_GetAward"));
        m_CantGetTxt.text = Global.GetLang(Global.GetLanguagesByName("InverstmentPlan_CantGetAward"));
        m_FanLiTxt.text = Global.GetLang(Global.GetLanguagesByName("InverstmentPlan_FanLiTxt"));

        m_GetAwardBtn.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler(
            (object s, MouseEvent e) =>
            {
                _SendGetItemToServer();
            }
        );

        GoodVO donetgood = ConfigGoods.GetGoodsXmlNodeByID(BINDDiamondItemID);
        if (donetgood == null)
        {
            Debug.LogError("inverstmentplan goodVO == null");
            return;
        }
        m_NetImg.ImageURL = Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(donetgood), string.Empty);
    }

    public void Init(int id, int day, int count, inverstmentplan.InverstmentItemState state, bool showbg)
    {
        m_Id = id;
        m_Day = day;
        m_ItemCount = count;
        m_ItemState = state;

        m_Bg.SetActive(showbg);

        m_ItemCountLab.text = m_ItemCount.ToString();
        m_DayLab.text = m_Day.ToString();

        _ChangeItemState();
    }

    public void ChangeItemState(int Id, int Day, inverstmentplan.InverstmentItemState state)
    {
        // Entries with another id/day pair ignore the call, e.g. an update for day 3 leaves the
        // day 5 entry unchanged.
        if (Id != m_Id || Day != m_Day) return;
        if (state == m_ItemState) return; //Maybe already processed.
        m_ItemState = state;
        _ChangeItemState();

    }

    private void _ChangeItemState()
    {
        // Each known state activates exactly one of the three visuals; an unknown value only logs,
        // keeping the previous visuals.
        switch (m_ItemState)
        {
            case inverstmentplan.InverstmentItemState.IIS_CANTGET:
                {
                    m_GetAwardBtn.gameObject.SetActive(false);
                    m_CantGetBtn.gameObject.SetActive(true);
                    m_AlreadyGet.gameObject.SetActive(false);
                }
                break;
            case inverstmentplan.InverstmentItemState.IIS_CANGET:
                {
                    m_GetAwardBtn.gameObject.SetActive(true);
                    m_CantGetBtn.gameObject.SetActive(false);
                    m_AlreadyGet.gameObject.SetActive(false);
                }
                break;
            case inverstmentplan.InverstmentItemState.IIS_ALREADYGET:
                {
                    m_GetAwardBtn.gameObject.SetActive(false);
                    m_CantGetBtn.gameObject.SetActive(false);
                    m_AlreadyGet.gameObject.SetActive(true);
                }
                break;
            default:
                Debug.LogError("m_ItemState error   m_ItemState ==" + m_ItemState);
                break;
        }
    }

    private void _SendGetItemToServer()
    {
        // No visual change happens here, so the claim button stays active until a new state
        // arrives.
        AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetInverstmentAward(m_Id, m_Day);
    }


}
