/*
 * One VIP reward tile. blstat toggles between the claim button and the stat object, needLev shows
 * a level sprite, awardID picks the reward image, and setImageName sets an optional name sprite.
 */
using System.Windows;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Tools;
using UnityEngine;

public class GCDVipItem : UserControl
{
    public GButton lingquBtn = null;
    public UISprite vipLev = null;
    public GameObject stat = null;
    public ShowNetImage image = null;
    private int id;
	
	    public UISprite imageName = null;

	#region 自定义成员变量
	#endregion
	public GCDVipItem()
	{
	}
	protected override void InitializeComponent()
	{
	}
	

    #region 属性

    public bool blstat
    {
        set
        {
            // true shows the claim button with a normal image; false shows stat instead and grays
            // the image.
            stat.gameObject.SetActive(!value) ;
            lingquBtn.gameObject.SetActive(value);
            image.ToGrayBitmap = !value;
        }
    }
public string needLev
    {
        set
        {
            vipLev.spriteName = string.Format("vip_{0}", value) ;
            vipLev.MakePixelPerfect();
            var vector = vipLev.transform.localScale;
            // Rescales the sprite to 28 units high while keeping its aspect: a pixel-perfect 40 by
            // 20 sprite becomes 56 by 28.
            vipLev.transform.localScale = new Vector3( 28 * vector.x / vector.y, 28, 1);
            vipLev.transform.localPosition = new Vector3(-1, -97,-0.1F);
        }
    }

    public int awardID
    {
        set
        {
            id = value;
            // id keeps the real value and only the image falls back, so IDs up to 1012 all show
            // 1001.jpg and 1013 shows 1013.jpg.
            if (value <= 1012)
                value = 1001;
            image.URL = string.Format("NetImages/GameRes/Images/Vip/{0}.jpg", value);
        }
        get
        {
            return id;
        }
    }
#endregion





    public void setImageName(string name)
    {
        // Unity's bool test skips the update when no imageName sprite is assigned.
        if (imageName)
        {
            imageName.spriteName = name;
            imageName.MakePixelPerfect();
            imageName.transform.localPosition = new Vector3(imageName.transform.localPosition.x, imageName.transform.localPosition.y, -0.06F);
        }

    }
}
