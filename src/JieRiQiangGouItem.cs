/*
 * A shop-list entry whose buy button, when released with the left mouse button, raises
 * DPSelectedItem with this entry's id so the listener knows which item was chosen.
 */
using UnityEngine;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Description for JieRiQiangGouItem.
/// </summary>
public class JieRiQiangGouItem : UserControl
{
    public UILabel ServerNum;
    public UILabel PeopleNum;
    public UILabel price1;
    public UILabel price2;
    public GButton btnBuyNow;
    public GameObject icon;
    public UILabel Title;
    public AldaRix.GameFramework.Logic.DPSelectedItemEventHandler DPSelectedItem;
    /// <summary>
    /// Read when the button is clicked, not when the handler is attached, so setting it later still
    /// applies.
    /// </summary>
    public int id;

    public JieRiQiangGouItem()
    {
    }

    override protected void InitializeComponent()
    {
        if (null != btnBuyNow)
        {
            btnBuyNow.MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                DPSelectedItemEventArgs args = new DPSelectedItemEventArgs();
                args.ID = id;
                DPSelectedItem(this,args);

            };
        }
    }
}
