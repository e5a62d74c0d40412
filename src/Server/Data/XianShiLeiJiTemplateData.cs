namespace Server.Data
{
    /// <summary>
    /// A tier of the cumulative top-up reward as the server gives it: the total it needs and its goods.
    /// </summary>
    public class XianShiLeiJiTemplateData
    {
        public int ID, MinYuanBao;
        public string GoodsOne, GoodsTwo;
    }
}
