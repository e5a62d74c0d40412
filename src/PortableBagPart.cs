using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// The portable storage: the goods kept in it (Global.Data.PortableGoodsDataList), with its page
/// navigation while ForceShowNavi; Close raises ID -1.
/// </summary>
public class PortableBagPart : UserControl
{
    public new DPSelectedItemBoolEventHandler DPSelectedItem;
    public bool ForceShowNavi;

    protected override void InitializeComponent()
    {
        AddChild<GButton>("Close").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            if (null != DPSelectedItem)
            {
                DPSelectedItem(this, new DPSelectedItemEventArgs { ID = -1 });
            }
        };
        AddChild<UILabel>("Navi").text = "1/1";
    }

    public void InitPartData()
    {
        Global.ShowTextList(this, "Goods", Global.GetGoodsTexts(Global.Data.PortableGoodsDataList));
        transform.Find("Navi").gameObject.SetActive(ForceShowNavi);
    }

    /// <summary>
    /// Asks the server for the storage's goods and shows them when they have come.
    /// </summary>
    public void GetNewData()
    {
        List<GoodsData> old = Global.Data.PortableGoodsDataList;
        GameInstance.Game.SpriteResetPortableBag();
        StartCoroutine(ShowWhenCome(old));
    }

    private IEnumerator ShowWhenCome(List<GoodsData> old)
    {
        float until = Time.time + 5;
        while (Global.Data.PortableGoodsDataList == old && Time.time < until)
        {
            yield return null;
        }
        InitPartData();
    }
}
