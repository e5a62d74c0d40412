/// <summary>
/// Selling goods to an NPC: the kinds of goods change a sale asks the server for.
/// </summary>
public class SaleGoodsOnceManager
{
    public enum SaleGoodsType
    {
        Compensate = 1,
    }
}
