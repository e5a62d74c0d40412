using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// An NPC's shop: the role's money, shown again after each purchase.
/// </summary>
public class NpcSalePart : UserControl
{
    protected override void InitializeComponent()
    {
        AddChild<UILabel>("Money");
        AddChild<UILabel>("BoundMoney");
        UpdateMoneyText();
    }

    public void UpdateMoneyText()
    {
        transform.Find("Money").GetComponent<UILabel>().text = Global.Data.roleData.Money.ToString();
        transform.Find("BoundMoney").GetComponent<UILabel>().text = Global.Data.roleData.BoundMoney.ToString();
    }
}
