/*
 * Shows one row of a growth-fund reward list. Init decodes a config entry into a reward icon, an
 * amount label and a ChangeLifeCount-plus-Level requirement. CheckCondition then sets one of four
 * states and shows the matching button or sprite. The state depends on whether the fund was
 * bought, whether the reward was claimed, and the role's ChangeLifeCount and Level in
 * Global.Data.roleData. Clicking the get button calls GetAward, which sends the claim request only
 * in the claimable state and starts a one-second lockout that Update counts down. Later changes
 * arrive through ChangeBtnState or SetAlreadyBuyCapital, and both re-run CheckCondition.
 */
using AldaRix.GameEngine.Data;
using UnityEngine;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using Server.Data;
using DataProxy.Base;


/// <summary>
/// 成长基金子Item
/// </summary>
public class DJJIJINGItemPfb : UserControl
{

    public GButton m_BtnGetAward;
    public GButton m_BtnCantGetAward;
    public GButton m_BtnNeedBuyCapital;
    public UISprite m_AlreadyGetSp;
    public UILabel m_AwardLab;
    public UILabel m_ConditionLab;
    public GameObject m_ItemIconParent;
    public UISprite m_Bg;

    /// <summary>
    /// Logic ID of this reward. It is sent with the claim request and used to match ChangeBtnState
    /// calls; while it stays 0, GetAward sends nothing.
    /// </summary>
    private int m_AwardLogicID = 0;
    /// <summary>
    /// Set only by CheckCondition and read by GetAward, so a click acts only after CheckCondition
    /// has put the row in IS_NOTGET.
    /// </summary>
    private ItemState m_ItemState = ItemState.IS_NOTBUY;
    private bool m_IsBuyCapital = false;

    private int ID;//配置表中的ID
    private int Condition;
    private int ItemType;
    private int ItemCount;
    private bool ItemIsGet = false;

    /// <summary>
    /// Required ChangeLifeCount and Level, decoded from Condition in Init and compared against the
    /// role's data in CheckCondition.
    /// </summary>
    private int Jieshu;
    private int LV;

    /// <summary>
    /// 防止连续刷新
    /// </summary>
    private float m_BtnClickDely = 0;

    /// <summary>
    /// 枚举状态
    /// </summary>
    public enum ItemState
    {
        /// <summary>
        /// Fund not bought; all four controls are hidden.
        /// </summary>
        IS_NOTBUY,
        /// <summary>
        /// Reward claimed; only the already-got sprite is shown.
        /// </summary>
        IS_ALREADYGET,
        /// <summary>
        /// Bought, unclaimed and requirement met; the only state in which GetAward sends a request.
        /// </summary>
        IS_NOTGET,
        /// <summary>
        /// Bought and unclaimed, but the role is still below the required ChangeLifeCount and
        /// Level.
        /// </summary>
        IS_CONDITIONNOTENOUGH
    }

    /// <summary>
    /// Condition label colours: this one marks a claimed reward, green a met requirement and red an
    /// unmet one.
    /// </summary>
    Color ColorMiSe = new Color(229f/255f, 213f/255f, 188f/255f, 1);
    Color ColorGreen = new Color(70f/255f, 255f/255f, 0, 1);
    Color ColorRed = new Color(1, 0, 0, 1);
    Color Black30 = new Color(0.6f, 0.6f, 0.6f, 1);
    Color Black60 = new Color(75f/255f, 75f/255f, 75f/255f, 1);

    /// <summary>
    /// Only the get-award button gets a click handler; the other buttons and the sprite only
    /// display state.
    /// </summary>
    protected override void InitializeComponent()
    {
        this.m_BtnGetAward.MouseLeftButtonUp = (s, e) =>
        {
            this.GetAward();
        };
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <param name="Info">配置信息</param>
    /// <param name="IsBuyC">是否购买的成长基金</param>
    /// <param name="BgLight">是否背景高亮</param>
    public void Init(GrowthCapital.GrowthCapitalItemInfo Info, bool IsBuyC, bool BgLight)
    {
        if (BgLight == false)
        {
            this.m_Bg.gameObject.SetActive(false);
        }
        else
        {
            this.m_Bg.gameObject.SetActive(true);
        }

        ID = Info.ID;
        Condition = Info.Condition;
        ItemType = Info.ItemType;
        ItemCount = Info.ItemCount;
        m_AwardLogicID = Info.LogicID;
        m_IsBuyCapital = IsBuyC;
        ItemIsGet = Info.IsGet;
        m_BtnGetAward.Label.text = Global.GetLanguagesByName("GrowthCaptial_CanGetAward");
        m_BtnCantGetAward.Label.text = Global.GetLanguagesByName("GrowthCaptial_CantGetAwardLV");
        m_BtnNeedBuyCapital.Label.text = Global.GetLanguagesByName("GrowthCaptial_CantGetAwardNotBuy");

        int icon = 0;
        string AwardStr = string.Empty;
        // Only types 1 and 2 are handled. Any other type returns here, so no icon, no requirement
        // text and no state are set by Init.
        if (ItemType == 1)
        {
            icon = 8013;
            AwardStr = Global.GetLanguagesByName("GrowthCaptial_AwardDiamond");
        }
        else if (ItemType == 2)
        {
            icon = 8012;
            AwardStr = Global.GetLanguagesByName("GrowthCaptial_AwardBindDiamond");
        }
        else
        {
            return;
        }

        GoodsData awardItem = Global.GetDummyGoodsDataGCD(icon);
        SetGGoodIcon(awardItem, m_ItemIconParent.transform);
        // The amount is appended to the localized prefix text before the final GetLang pass.
        m_AwardLab.text = Global.GetLang(AwardStr + ItemCount);


        #region 等级条件设置

        // Condition packs the requirement as ChangeLifeCount times 100 plus Level, e.g. 310 gives
        // Jieshu 3 and LV 10. An exact multiple of 100 means level 100 of the previous count, so
        // 300 gives Jieshu 2 and LV 100 rather than level 0.
        Jieshu = (int)(Condition / 100);
        LV = 0;
        if (Condition % 100 == 0)
        {
            Jieshu--;
            LV = 100;
        }
        else 
        {
            LV = Condition % 100;
        }

        //等级条件判断 
        string levalAndChange = DataProxyInstance.GetInstance().roleDataProxy.GetLevelAndChange(Jieshu);
        // The format string takes the level-and-change text for Jieshu as its first argument and
        // LV as its second.
        m_ConditionLab.text = Global.GetLang(string.Format(Global.GetLanguagesByName("GrowthCaptial_NeedLVCondition"), levalAndChange, LV));//0转10级开启
        #endregion


        // Sets the initial state and control visibility now that all fields are filled.
        CheckCondition();
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="gd">数据</param>
    /// <param name="parent">容器</param>
    private void SetGGoodIcon(Server.Data.GoodsData gd, Transform parent)
    {
        if (gd == null)
        {
            return;
        }

        // The goods config entry supplies the icon code from which the image URL is built; without
        // it no icon is created.
        GoodVO goodvo = ConfigGoods.GetGoodsXmlNodeByID(gd.GoodsID);

        if (goodvo == null)
        {
            Debug.LogError("DJJIJINGItemPfb goodVO == null");
            return;
        }

        string url = Server.Tools.StringUtil.substitute("NetImages/GameRes/{0}", AldaRix.GameFramework.Logic.Super.GetGoodsImageURLFromIconCode(AldaRix.GameFramework.Logic.Super.GetIconCode(goodvo), string.Empty));

        GGoodIcon icon = U3DUtils.NEW<GGoodIcon>();

        if (icon == null)
        {
            Debug.LogError("DJJIJINGItemPfb icon == null");
            return;
        }

        // Parented under the container at unit scale and 78 by 78 size; the local position is set
        // last, after InitGoodsGIcon, to the container's centre at z -1.
        icon.transform.parent = parent;
        icon.transform.localScale = Vector3.one;
        icon.Width = 78;
        icon.Height = 78;
        icon.BodyURL = new ImageURL(url);
        icon.TipType = 1;
        icon.ItemCode = gd.GoodsID;
        icon.ItemObject = gd;
        icon.BoxTypes = 0;
        icon.TextSize = 16;
        icon.TextShadowColor = 0xFF000000;
        icon.Tag = gd.ExcellenceInfo;
        icon.BackSpriteName0 = "bagGrid2_bak";
        icon.BackgroundSprite0.transform.localPosition = Vector3.zero;

        AldaRix.GameFramework.Logic.Super.InitGoodsGIcon(icon, gd, true, AldaRix.GameFramework.Logic.IconTextTypes.Qianghua);

        icon.transform.localPosition = new Vector3(0, 0, -1f);
    }


    /// <summary>
    /// 切换领取状态
    /// </summary>
    /// <param name="LogicID">领取ID</param>
    /// <param name="ItemIsGet">是否已领取</param>
    /// <param name="IsBuyC">是否以购买成长基金</param>
    public void ChangeBtnState(int LogicID, bool ItemIsGet, bool IsBuyC)
    {
        // Calls for other rows are ignored, so one result can be passed to every row and only the
        // matching row changes.
        if (LogicID != m_AwardLogicID)
        {
            return;
        }

        this.ItemIsGet = ItemIsGet;
        m_IsBuyCapital = IsBuyC;

        CheckCondition();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        // Counts the lockout set by GetAward down toward zero; it may go slightly negative, which
        // GetAward still treats as elapsed.
        if (m_BtnClickDely > 0)
        {
            m_BtnClickDely -= Time.deltaTime;
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void GetAward()
    {
        if (m_AwardLogicID != 0 && m_ItemState == ItemState.IS_NOTGET && m_BtnClickDely <= 0)
        {
            GameInstance.Game.SpriteGetGrowthCapitalAward(m_AwardLogicID);
            // Starts a one-second lockout. The state stays IS_NOTGET until ChangeBtnState reports
            // the claim, so only the lockout stops repeated clicks from sending again.
            m_BtnClickDely = 1;
        }
    }


    /// <summary>
    /// 判断是否购买成长基金
    /// </summary>
    /// <param name="flag">true已购买</param>
    public void SetAlreadyBuyCapital(bool flag)
    {
        m_IsBuyCapital = flag;
        CheckCondition();
    }

    /// <summary>
    /// 主要调用
    /// 判断等级是否达到条件
    /// </summary>
    public void CheckCondition()
    {
        // Without role data, the state and visibility are left as they were.
        if (Global.Data == null || Global.Data.roleData == null)
        {
            Debug.LogError("DJJIJINGItemPfb Global.Data == null  || Global.Data.roleData == null");
            return;
        }

        // The claimable case is handled first and returns. The branches below therefore only see a
        // row that is unbought, claimed, or still below the requirement.
        if (!ItemIsGet && m_IsBuyCapital)
        {
            // The requirement is met when ChangeLifeCount is higher, or equal with Level at least
            // LV. For Jieshu 2 and LV 100, a role at count 3 level 1 qualifies, while one at count
            // 2 level 99 does not.
            if (Global.Data.roleData.ChangeLifeCount > Jieshu || (Global.Data.roleData.ChangeLifeCount == Jieshu && Global.Data.roleData.Level >= LV))
            {
                m_ItemState = ItemState.IS_NOTGET;

                m_ConditionLab.color = ColorGreen;

                m_BtnCantGetAward.gameObject.SetActive(false);
                m_BtnNeedBuyCapital.gameObject.SetActive(false);
                m_AlreadyGetSp.gameObject.SetActive(false);
                m_BtnGetAward.gameObject.SetActive(true);
                return;
            }
        }

        // An unbought row hides all four controls and only colours the requirement text to show
        // whether the level is already reached.
        if (!m_IsBuyCapital)
        {
            m_ItemState = ItemState.IS_NOTBUY;

            if (Global.Data.roleData.ChangeLifeCount < Jieshu || (Global.Data.roleData.ChangeLifeCount == Jieshu && Global.Data.roleData.Level < LV))
            {
                m_ConditionLab.color = ColorRed;
            }
            else
            {
                m_ConditionLab.color = ColorGreen;
            }

            m_BtnCantGetAward.gameObject.SetActive(false);
            m_BtnNeedBuyCapital.gameObject.SetActive(false);
            m_AlreadyGetSp.gameObject.SetActive(false);
            m_BtnGetAward.gameObject.SetActive(false);
        }
        else
        {
            //已领取
            if (ItemIsGet)
            {
                m_ItemState = ItemState.IS_ALREADYGET;

                m_ConditionLab.color = ColorMiSe;

                m_BtnCantGetAward.gameObject.SetActive(false);
                m_BtnNeedBuyCapital.gameObject.SetActive(false);
                m_AlreadyGetSp.gameObject.SetActive(true);
                m_BtnGetAward.gameObject.SetActive(false);

            }//判断等级是否未达标
            else if (Global.Data.roleData.ChangeLifeCount < Jieshu || (Global.Data.roleData.ChangeLifeCount == Jieshu && Global.Data.roleData.Level < LV))
            {

                // Reached only with the fund bought, the reward unclaimed and the requirement
                // unmet, since the met case returned above.
                m_ItemState = ItemState.IS_CONDITIONNOTENOUGH;

                m_ConditionLab.color = ColorRed;

                m_BtnCantGetAward.gameObject.SetActive(true);
                m_BtnNeedBuyCapital.gameObject.SetActive(false);
                m_AlreadyGetSp.gameObject.SetActive(false);
                m_BtnGetAward.gameObject.SetActive(false);
            }
        }
    }
}
