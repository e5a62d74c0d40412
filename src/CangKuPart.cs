using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// A storage of goods kept for the role (Goods, asked for with RequestGoods), with its page
/// navigation while ForceShowNavi; Close raises ID -1.
/// </summary>
public abstract class CangKuPart : UserControl
{
    public bool ForceShowNavi;

    protected abstract List<GoodsData> Goods { get; }

    protected abstract void RequestGoods();

    protected override void InitializeComponent()
    {
        AddButton("Close", -1);
        AddChild<UILabel>("Navi").text = "1/1";
    }

    public void InitPartData()
    {
        Global.ShowTextList(this, "Goods", Global.GetGoodsTexts(Goods));
        transform.Find("Navi").gameObject.SetActive(ForceShowNavi);
    }

    /// <summary>
    /// Asks the server for the storage's goods and shows them when they have come (a coroutine).
    /// </summary>
    public IEnumerator GetNewData()
    {
        List<GoodsData> old = Goods;
        RequestGoods();
        float until = Time.time + 5;
        while (Goods == old && Time.time < until)
        {
            yield return null;
        }
        InitPartData();
    }
}
