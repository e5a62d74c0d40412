using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// The festival activities window: the gift pack, the top-up king, the daily top-up rows and the
/// flash sale rows, from the festival config (Config/JieRiGifts).
/// </summary>
public class JieRiHuoDongPart : UserControl
{
    /// <summary>
    /// The award types of the daily top-up and the top-up king, and the flash sale's type.
    /// </summary>
    public const int MeiRiType = 12, CZKingType = 16, QiangGouType = 1;

    public GCDJieRipartLibao libao;
    public GCDJieripartChongzhiKing czKing;
    public ListBox meiRiList, qiangGouList;

    public void InitPartData()
    {
        libao.ThisXmlName = Global.LoadXml("Config/JieRiGifts/JieRiDaLiBao").ToString();
        czKing.ThisXmlName = Global.LoadXml("Config/JieRiGifts/JieRiCZKing").ToString();
        foreach (XElement award in Global.LoadXml("Config/JieRiGifts/JieRiMeiRiChongZhi").Descendants("Award"))
        {
            GCDJieriPartmeiriChongzhiItem row = U3DUtils.NEW<GCDJieriPartmeiriChongzhiItem>();
            meiRiList.ItemsSource.Add(row);
            row.Id = Global.GetXElementAttributeInt(award, "ID");
            row.Need = Global.GetXElementAttributeInt(award, "MinYuanBao");
            row.GoodsIDs = Global.GetXElementAttributeStr(award, "GoodsOne");
        }
        GameInstance.Game.SpriteQueryJieriMeiRiChongZhi();
        foreach (XElement goods in Global.LoadXml("Config/JieRiGifts/JieRiQiangGou").Elements("Item"))
        {
            JieRiQiangGouItem row = U3DUtils.NEW<JieRiQiangGouItem>();
            qiangGouList.ItemsSource.Add(row);
            row.id = Global.GetXElementAttributeInt(goods, "GoodsID");
            row.Title.text = Global.GetXElementAttributeStr(goods, "Name");
            row.price1.text = Global.GetXElementAttributeStr(goods, "OrigPrice");
            row.price2.text = Global.GetXElementAttributeStr(goods, "Price");
            row.DPSelectedItem = (s, e) => GameInstance.Game.SpritJieRiQiangGouBuy(QiangGouType, e.ID);
        }
        GameInstance.Game.SpriteGetJieRiQiangGouData(QiangGouType);
    }

    /// <summary>
    /// Today's top-up and the rows claimed ("id,id"): each row is claimed, claimable or not reached.
    /// </summary>
    public void RefreshMeiRiChongZhi(int yuanBao, string gained)
    {
        foreach (GCDJieriPartmeiriChongzhiItem row in meiRiList.GetComponentsInChildren<GCDJieriPartmeiriChongzhiItem>())
        {
            row.AwardGiftGainState = System.Array.IndexOf(gained.Split(','), row.Id.ToString()) >= 0 ? JieriAwardGiftGainState.Gained
                : yuanBao >= row.Need ? JieriAwardGiftGainState.CanGain : JieriAwardGiftGainState.CanNotGain;
        }
    }

    public void SetMeiRiGained(int id)
    {
        foreach (GCDJieriPartmeiriChongzhiItem row in meiRiList.GetComponentsInChildren<GCDJieriPartmeiriChongzhiItem>())
        {
            if (row.Id == id)
            {
                row.AwardGiftGainState = JieriAwardGiftGainState.Gained;
            }
        }
    }

    /// <summary>
    /// The flash sale's counts left (goodsID, left on the server, left to the role…): a row with
    /// none left can't be bought.
    /// </summary>
    public void RefreshQiangGou(string[] fields)
    {
        foreach (JieRiQiangGouItem row in qiangGouList.GetComponentsInChildren<JieRiQiangGouItem>())
        {
            for (int i = 0; i + 2 < fields.Length; i += 3)
            {
                if (fields[i] == row.id.ToString())
                {
                    row.ServerNum.text = fields[i + 1];
                    row.PeopleNum.text = fields[i + 2];
                    row.btnBuyNow.isEnabled = int.Parse(fields[i + 1]) > 0 && int.Parse(fields[i + 2]) > 0;
                }
            }
        }
    }
}
