using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The guild boss page: the boss map beaten, who killed it, and its reward to claim.
/// </summary>
public class FamilyActiveBoss : UserControl
{
    private UILabel lblMap, lblKillers, lblState;
    private GButton btnAward;
    private int mapCode;

    protected override void InitializeComponent()
    {
        lblMap = AddChild<UILabel>("Map");
        lblKillers = AddChild<UILabel>("Killers");
        lblState = AddChild<UILabel>("State");
        btnAward = AddChild<GButton>("GetAward");
        btnAward.gameObject.AddComponent<UILabel>().text = Global.GetLang("领取奖励");
        btnAward.MouseLeftButtonUp = (s, e) => GameInstance.Game.SpriteGetBangHuiFuBenAwardCmd(mapCode);
        btnAward.gameObject.SetActive(false);
        GameInstance.Game.SpriteGetBangHuiFuBenCmd();
    }

    /// <summary>
    /// mapId is the boss map with a reward (0 none); rewardState 1 means it can be claimed.
    /// </summary>
    public void RefreshBossInfo(int mapId, int rewardState, string killers)
    {
        mapCode = mapId;
        lblMap.text = mapId.ToString();
        lblKillers.text = killers;
        lblState.text = Global.GetLang(rewardState == 1 ? "可领取" : "无奖励");
        btnAward.gameObject.SetActive(mapId > 0 && rewardState == 1);
    }

    /// <summary>
    /// The reward of the map was claimed.
    /// </summary>
    public void RefreshAwardInfo(int mapId)
    {
        if (mapId == mapCode)
        {
            lblState.text = Global.GetLang("已领取");
            btnAward.gameObject.SetActive(false);
        }
    }
}
