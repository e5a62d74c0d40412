using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// The equipment strengthening window: a button per piece of the role's equipment that asks the
/// server to strengthen it; Forging holds for ForgeMs after each request. The hide button raises
/// IDType 1.
/// </summary>
public class ForgePart : UserControl
{
    private const long ForgeMs = 1000;
    private long forgeTicks;

    /// <summary>
    /// A forge is under way: the window may not close.
    /// </summary>
    public bool Forging;

    protected override void InitializeComponent()
    {
        AddButton("HideButton", 0, 1);
    }

    private void Start()
    {
        ShowBodyBackground();
    }

    private void Update()
    {
        if (Forging && Global.GetCorrectLocalTime() - forgeTicks >= ForgeMs)
        {
            Forging = false;
        }
    }

    public void InitPartData()
    {
        if (null == Global.Data.roleData.GoodsDataList)
        {
            return;
        }
        foreach (GoodsData goods in Global.Data.roleData.GoodsDataList)
        {
            GoodVO vo = ConfigGoods.GetGoodsXmlNodeByID(goods.GoodsID);
            if (null == vo || vo.Categoriy > 30)
            {
                continue;
            }
            int dbID = goods.Id;
            GButton button = AddChild<GButton>("Equip" + dbID);
            button.gameObject.AddComponent<UILabel>().text = goods.GoodsID.ToString();
            button.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                if (!Forging)
                {
                    Forging = true;
                    forgeTicks = Global.GetCorrectLocalTime();
                    Forge(dbID);
                }
            };
        }
    }

    /// <summary>
    /// Sends the request for the equipment of that DB ID.
    /// </summary>
    protected virtual void Forge(int goodsDbID)
    {
        GameInstance.Game.SpriteQuickEquipEnchance(goodsDbID);
    }
}
