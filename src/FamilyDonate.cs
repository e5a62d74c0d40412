using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Tools;

/// <summary>
/// Donating gold or diamonds to the guild funds. It shows the funds and today's contributions and
/// raises DPSelectedItem with Type -10 (close), 1 (new funds in ID), 2 and 3 (today's gold and
/// diamond contribution in ID).
/// </summary>
public class FamilyDonate : UserControl
{
    /// <summary>
    /// Shown as a window over the guild window.
    /// </summary>
    public bool IsWindow;
    private UILabel lblMoney, lblTodayGold, lblTodayDiamond, lblDonateGold, lblDonateDiamond;
    private int money, todayGold, todayDiamond;
    private int donateType;

    protected override void InitializeComponent()
    {
        lblMoney = AddChild<UILabel>("LeagueMoney");
        lblTodayGold = AddChild<UILabel>("TodayGold");
        lblTodayDiamond = AddChild<UILabel>("TodayDiamond");
        lblDonateGold = AddDonateButton("DonateGold", 1);
        lblDonateDiamond = AddDonateButton("DonateDiamond", 2);
        AddChild<GButton>("Close").MouseLeftButtonUp = (s, e) => Raise(-10, 0);
    }

    private UILabel AddDonateButton(string name, int type)
    {
        GButton button = AddChild<GButton>(name);
        button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            donateType = type;
            GameInstance.Game.SpriteDonateBGMoney(type, DonateCount(type));
        };
        return button.gameObject.AddComponent<UILabel>();
    }

    private static int DonateCount(int type)
    {
        return (int)Global.GetSystemParamIntByName(type == 1 ? "ZhanMengDonateGold" : "ZhanMengDonateDiamond");
    }

    private void Raise(int type, int id)
    {
        if (null != DPSelectedItem)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs { Type = type, ID = id });
        }
    }

    /// <summary>
    /// The amounts one donation gives (system parameters ZhanMengDonateGold, ZhanMengDonateDiamond).
    /// </summary>
    public void GetLeagueDonateData()
    {
        lblDonateGold.text = StringUtil.substitute(Global.GetLang("捐献{0}金币"), DonateCount(1));
        lblDonateDiamond.text = StringUtil.substitute(Global.GetLang("捐献{0}钻石"), DonateCount(2));
    }

    public void SetDonateInfo(string leagueMoney, int todayZhanGongForGold, int todayZhanGongForDiamond)
    {
        int.TryParse(leagueMoney, out money);
        todayGold = todayZhanGongForGold;
        todayDiamond = todayZhanGongForDiamond;
        Show();
    }

    private void Show()
    {
        lblMoney.text = money.ToString();
        lblTodayGold.text = todayGold.ToString();
        lblTodayDiamond.text = todayDiamond.ToString();
    }

    /// <summary>
    /// The answer to a donation: below 0 an error code; otherwise the funds grow by bhExtraMoney
    /// and today's contribution of the donated kind by personZhangong.
    /// </summary>
    public void RefreshDonateData(int retCode, int roleID, int bhid, int bhExtraMoney, int personZhangong)
    {
        if (retCode < 0)
        {
            Super.HintMainText(StringUtil.substitute(Global.GetLang("捐献失败[{0}]"), retCode));
            return;
        }
        money += bhExtraMoney;
        Raise(1, money);
        if (donateType == 1)
        {
            todayGold += personZhangong;
            Raise(2, todayGold);
        }
        else
        {
            todayDiamond += personZhangong;
            Raise(3, todayDiamond);
        }
        Show();
    }
}
