/*
 * Names the negative codes a purchase reply can carry, -1 through -9, one per reason, so callers
 * compare a reply against a named constant rather than a bare number.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The server's failure codes for a purchase.
    /// </summary>
    public static class RetCode
    {
        public const int NotReachLimitLevel = -1;
        public const int NotEnoughMoney = -2;
        public const int BoundMoneyNotEnough = -3;
        public const int SpaceNotEnough = -4;
        public const int MagicGoldDeficient = -5;
        public const int MagicGoldPaperDeficient = -6;
        public const int MoneyPointDeficient = -7;
        public const int StoneDMijiDeficient = -8;
        public const int RoleDieNotCanBuyGoods = -9;
    }
}
