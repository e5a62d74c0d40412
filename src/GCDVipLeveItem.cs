/*
 * A row holding a button, a state sprite and a VIP level number; its constructor and
 * InitializeComponent do nothing.
 */
using System.Windows;
using Server.Data;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Tools;

public class GCDVipLeveItem : UserControl
{
    public GButton Btn;
    public UISprite Sate;
    public int vipLevel;
	#region 自定义成员变量
	#endregion
	public GCDVipLeveItem()
	{
	}
	protected override void InitializeComponent()
	{
	}
}
