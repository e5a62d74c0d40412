using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// The guild city war page: who holds the city, when the battle is, the guilds signed up, and the
/// sign-up and enter buttons as the war's state allows.
/// </summary>
public class FamilyActiveNewCityWar : UserControl
{
    private UILabel lblOwner, lblTime, lblCost, lblTeams, lblState;
    private GButton btnApply, btnEnter;

    protected override void InitializeComponent()
    {
        lblOwner = AddChild<UILabel>("Owner");
        lblTime = AddChild<UILabel>("BattleTime");
        lblCost = AddChild<UILabel>("SignUpMoney");
        lblTeams = AddChild<UILabel>("Teams");
        lblState = AddChild<UILabel>("State");
        btnApply = AddChild<GButton>("Apply");
        btnApply.gameObject.AddComponent<UILabel>().text = Global.GetLang("报名");
        btnApply.MouseLeftButtonUp = (s, e) => GameInstance.Game.SpriteNewUnionBattleSignCmd();
        btnEnter = AddChild<GButton>("Enter");
        btnEnter.gameObject.AddComponent<UILabel>().text = Global.GetLang("进入");
        btnEnter.MouseLeftButtonUp = (s, e) => GameInstance.Game.SpriteNewUnionBattleEnterCmd();
        btnApply.gameObject.SetActive(false);
        btnEnter.gameObject.SetActive(false);
        GameInstance.Game.SpriteNewUnionBattleInfoCmd();
        GameInstance.Game.SpriteNewUnionBattleQuerySignCmd();
        GameInstance.Game.SpriteNewUnionBattleQueryCmd();
    }

    public void NotifyCityWarData(NewUnionBattleInfo info)
    {
        lblOwner.text = info.OwnerBHName;
        lblTime.text = info.BattleTime;
        lblCost.text = info.SignUpMoney.ToString();
    }

    public void NotifyCityWarApplyData(NewUnionBattleTeamInfo info)
    {
        lblTeams.text = null == info.BHNames ? string.Empty : string.Join(", ", info.BHNames);
    }

    /// <summary>
    /// State 1 opens the sign-up (for a guild not signed up yet), 2 lets the player enter.
    /// </summary>
    public void NotifyCityWarState(NewUnionBattleQueryState info)
    {
        lblState.text = Global.GetLang(info.State == 1 ? "报名中" : info.State == 2 ? "战斗中" : "未开启") + (info.IsSignUp > 0 ? Global.GetLang("(已报名)") : string.Empty);
        btnApply.gameObject.SetActive(info.State == 1 && info.IsSignUp == 0);
        btnEnter.gameObject.SetActive(info.State == 2);
    }

    /// <summary>
    /// The guild is signed up: the sign-up goes and the list of guilds is asked again.
    /// </summary>
    public void NotifyCityWarApplySucceed()
    {
        btnApply.gameObject.SetActive(false);
        lblState.text += Global.GetLang("(已报名)");
        GameInstance.Game.SpriteNewUnionBattleQuerySignCmd();
    }

    /// <summary>
    /// The page is closed with the guild window.
    /// </summary>
    public void CloseWindow()
    {
        Visibility = false;
    }
}
