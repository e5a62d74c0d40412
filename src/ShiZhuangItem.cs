using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// A row of the wings list: the wing (goodData.GoodsID is its wing id) by its name from
/// Config/WingList, its selected back and the mark of the wing worn.
/// </summary>
public class ShiZhuangItem : UserControl
{
    public GameObject SelectBak, TakeState;
    public UILabel nameText;
    public Server.Data.GoodsData goodData;

    private void Start()
    {
        nameText.text = Global.GetWingName(goodData.GoodsID);
    }
}
