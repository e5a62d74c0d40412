using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// The pet storage: the pets and pet goods kept (Global.Data.JingLingGoodsDataList), with
/// its page navigation while ForceShowNavi; Close raises ID -1.
/// </summary>
public class JingLingCangKuPart : UserControl
{
    public bool ForceShowNavi;

    protected override void InitializeComponent()
    {
        AddButton("Close", -1);
        AddChild<UILabel>("Navi").text = "1/1";
    }

    public void InitPartData()
    {
        Global.ShowTextList(this, "Goods", Global.GetGoodsTexts(Global.Data.JingLingGoodsDataList));
        transform.Find("Navi").gameObject.SetActive(ForceShowNavi);
    }

    /// <summary>
    /// Asks the server for the storage's goods and shows them when they have come (a coroutine).
    /// </summary>
    public IEnumerator GetNewData()
    {
        List<GoodsData> old = Global.Data.JingLingGoodsDataList;
        GameInstance.Game.SpriteResetJingLingBag();
        float until = Time.time + 5;
        while (Global.Data.JingLingGoodsDataList == old && Time.time < until)
        {
            yield return null;
        }
        InitPartData();
    }
}
