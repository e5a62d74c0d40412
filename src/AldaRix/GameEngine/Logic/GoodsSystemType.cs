namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Goods categories (Categoriy of Config/Goods) the rules single out.
    /// </summary>
    public enum GoodsSystemType
    {
        Fashion = 22,
    }
}
