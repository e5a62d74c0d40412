using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// The guild buildings: the levels of the flag, altar, armoury and aura, the funds and the guild's
/// stock of donated goods. The leader may raise the flag's level. Close raises DPSelectedItem.
/// </summary>
public class FamilyBuild : UserControl
{
    /// <summary>
    /// Shown as a window over the guild window.
    /// </summary>
    public bool IsWindow;
    private static readonly string[] BuildingNames = { "QiLevel", "JiTan", "JunXie", "GuangHuan" };
    private readonly int[] levels = new int[4];
    private UILabel lblMoney;
    private GButton btnUpQi;

    protected override void InitializeComponent()
    {
        foreach (string name in BuildingNames)
        {
            AddChild<UILabel>(name);
        }
        lblMoney = AddChild<UILabel>("Money");
        btnUpQi = AddChild<GButton>("UpQiLevel");
        btnUpQi.gameObject.AddComponent<UILabel>().text = Global.GetLang("升级战旗");
        btnUpQi.MouseLeftButtonUp = (s, e) => GameInstance.Game.SpriteUpLevelBangQi(levels[0] + 1);
        AddButton("Close", -1);
    }

    /// <summary>
    /// The viewer's rank: only the leader (1) sees the level-up.
    /// </summary>
    public void SetRoleInfo(int zhiWu)
    {
        btnUpQi.gameObject.SetActive(zhiWu == 1);
    }

    public void SetBuildingInfo(int qiLevel, int jiTan, int junXie, int guangHuan, int totalMoney)
    {
        int[] values = { qiLevel, jiTan, junXie, guangHuan };
        for (int i = 0; i < values.Length; i++)
        {
            SetLevel(i + 1, values[i]);
        }
        lblMoney.text = totalMoney.ToString();
    }

    private void SetLevel(int buildType, int level)
    {
        levels[buildType - 1] = level;
        transform.Find(BuildingNames[buildType - 1]).GetComponent<UILabel>().text = level.ToString();
    }

    /// <summary>
    /// The guild's goods, one label per goods ID with its count.
    /// </summary>
    public void NotifyGoodsData(BangHuiBagData bangHuiBagData)
    {
        if (null == bangHuiBagData || null == bangHuiBagData.GoodsDict)
        {
            return;
        }
        foreach (KeyValuePair<int, int> goods in bangHuiBagData.GoodsDict)
        {
            UnityEngine.Transform t = transform.Find("Goods" + goods.Key);
            (null == t ? AddChild<UILabel>("Goods" + goods.Key) : t.GetComponent<UILabel>()).text = goods.Value.ToString();
        }
    }

    /// <summary>
    /// A building rose to newLevel; totalMoney is what the funds hold now.
    /// </summary>
    public void NotifyBuildingLevelUpSucess(int buildType, int newLevel, int totalMoney)
    {
        if (buildType >= 1 && buildType <= 4)
        {
            SetLevel(buildType, newLevel);
        }
        lblMoney.text = totalMoney.ToString();
    }

    /// <summary>
    /// The aura's blessing was taken: it shows as got.
    /// </summary>
    public void NotifyGetBuffSucess()
    {
        AddChild<UILabel>("BuffGot").text = Global.GetLang("已领取光环祝福");
    }
}
