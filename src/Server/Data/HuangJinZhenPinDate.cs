namespace Server.Data
{
    /// <summary>
    /// A row of the single top-up reward config: the top-up it needs and its goods (GoodsTwo one per occupation).
    /// </summary>
    public class HuangJinZhenPinDate
    {
        public int ID, ChongZhiZuanShi;
        public string GoodsOne, GoodsTwo;
    }
}
