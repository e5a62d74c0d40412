/*
 * Runs a role skin screen with a wing list. Showing the wing panel fills the list with ten
 * placeholder items, and selecting one highlights it and reloads the 3D model wearing that wing.
 * The wear button marks only the selected item as worn. The handlers share CurrentItem, and
 * CurrentPanlID stops a later show from refilling the list.
 */
using System;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;


// 角色界面的皮肤界面

public class RoleShiZhuangPart : UserControl
{
	// 3D 模型
	public Modal3DShow Modal3D;

	public GButton ChiBangBtn;

	// 翅膀面板
	public UnityEngine.GameObject ChiBangPanl;
	public ListBox ChiBangListBox;
	// 佩戴
	public GButton PeiDaiBtn;
	// 当前面板
	private RoleShiZhuangPart_PartID CurrentPanlID;

	// 当前选中的物品
	private ShiZhuangItem CurrentItem;


	// 默认设置
	protected override void InitializeComponent()
	{
		PeiDaiBtn.MouseLeftButtonUp = new MouseLeftButtonUpEventHandler((object Sender, AldaRix.GameEngine.SilverLight.MouseEvent e) =>
		{
			if (null == CurrentItem)
			{
				return;
			}

			// 将以前的状态隐藏
			for (int i = 0; i < ChiBangListBox.Length(); i++)
			{
				UnityEngine.GameObject item = ChiBangListBox.getChildAt(i);
				item.GetComponent<ShiZhuangItem>().TakeState.active = false;
			}

			// 设置新状态
			CurrentItem.TakeState.active = true;

		});

		Show_DefaultPanel();
	}

	// 使失效其他
	private void Invalid_AllPanel()
	{
		// 翅膀
		if (null != ChiBangPanl)
		{
			Close_ChiBangPanl();
		}
	}

	// 销毁
	public void Destroy_AllPanel()
	{
		// 翅膀
		if (null != ChiBangPanl)
		{
			UnityEngine.Object.Destroy(ChiBangPanl);
			ChiBangPanl = null;
		}
	}

	// 打开一个 要隐藏前一个
	private void valid_Panel(RoleShiZhuangPart_PartID PanelID)
	{

		// 翅膀
		if (RoleShiZhuangPart_PartID.GamePayerRolePart_ChiBang != PanelID)
		{
			Close_ChiBangPanl();
		}


		// 特殊的就打开
		switch (PanelID)
		{


			// 翅膀
			case RoleShiZhuangPart_PartID.GamePayerRolePart_ChiBang:
				Show_ChiBangPanl();
				CurrentPanlID = RoleShiZhuangPart_PartID.GamePayerRolePart_ChiBang;
				break;

			default:

				break;

		}

	}

	// 初始化 模型
	public void Init_3DMode()
	{
		// Loads the model with the role's own wing data at scale 1.5, unlike the preview, which
		// passes a built wing.
		UIHelper.LoadRoleRes(Modal3D, AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation,
		AldaRix.GameEngine.Logic.Global.Data.RoleName, AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList, AldaRix.GameEngine.Logic.Global.Data.roleData.MyWingData, 1.5f, null);
	}




	// 默认显示
	public void Show_DefaultPanel()
	{

		valid_Panel(RoleShiZhuangPart_PartID.GamePayerRolePart_ChiBang);
		Init_3DMode();

	}

	// 显示翅膀面板
	private void Show_ChiBangPanl()
	{
		// CurrentPanlID is set by valid_Panel only after this method runs, so the first call fills
		// the list and later calls return here.
		if (CurrentPanlID == RoleShiZhuangPart_PartID.GamePayerRolePart_ChiBang)
			return;

		ChiBangListBox.ItemsSource.Clear();

		// Goods IDs 0 to 9 are later used directly as wing IDs for the preview.
		for (int i = 0; i < 10; i++)
		{

			ShiZhuangItem xItem = AldaRix.GameEngine.Logic.U3DUtils.NEW<ShiZhuangItem>();
			UnityEngine.Object.Destroy(xItem.GetComponent<UIPanel>());
			xItem.SelectBak.active = false;
			xItem.TakeState.active = false;
			xItem.goodData = new Server.Data.GoodsData();
			xItem.goodData.GoodsID = i;

			ChiBangListBox.ItemsSource.AddNoUpdate(xItem);

		}

		// Assigning replaces any earlier handler, so only one selection handler is live.
		ChiBangListBox.SelectionChanged = new MouseLeftButtonUpEventHandler((object s, AldaRix.GameEngine.SilverLight.MouseEvent Sender) =>
		{
			ListBox xListBox = (ListBox)s;
			// 上一个
			if (null != xListBox.LastSelectedItem)
			{

				var xItem = xListBox.LastSelectedItem.GetComponent<ShiZhuangItem>();

				// 上一个不为空
				if (null != xItem)
				{
					xItem.SelectBak.active = false;
				}

			}
			// 当前选择
			CurrentItem = xListBox.SelectedItem.GetComponent<ShiZhuangItem>();

			if (null != CurrentItem)
			{

				CurrentItem.SelectBak.active = true;

			}

			Server.Data.WingData xWins = null;


			xWins = new Server.Data.WingData();

			// For example, selecting the item with GoodsID 3 previews WingID 3, marked as in use.
			xWins.WingID = CurrentItem.goodData.GoodsID;
			xWins.Using = 1;

			Modal3D.Clear();
			UIHelper.LoadRoleRes(Modal3D, AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation,
	AldaRix.GameEngine.Logic.Global.Data.RoleName, AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList, xWins, 1.5f, null);

		});


	}

	// 关闭翅膀面板
	private void Close_ChiBangPanl()
	{
		// Clearing and hiding keeps the panel object; only Destroy_AllPanel destroys it.
		ChiBangListBox.ItemsSource.Clear();

		if (null != ChiBangPanl)
		{
			ChiBangPanl.gameObject.SetActive(false);
		}
	}

}
