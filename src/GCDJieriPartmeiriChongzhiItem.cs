/*
 * Renders one reward row: a recharge requirement label, a list of reward goods icons, and either a
 * claim button, a recharge button or a "gained" sprite. InitializeComponent has to run before the
 * properties are set, because it binds ItemCollection to goodList's source and wires both buttons.
 * After that, assigning Need rewrites the label, AwardGiftGainState switches the visible widget,
 * and GoodsIDs rebuilds the icon list. The claim button sends SpriteFetchActivityAward with 12 and
 * the current Id.
 */
using System;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using UnityEngine;

public class GCDJieriPartmeiriChongzhiItem : UserControl
{
	/// <summary>
	/// Shares goodList.ItemsSource once InitializeComponent has run, so icons added here show up in
	/// the list; loading goods before that point would hit a null collection.
	/// </summary>
	private ObservableCollection _ItemCollection;//ListView数据源集合

	public ListBox goodList;   //goodscontainer
	public TextBlock labNeed;  //充值
	public GButton lingquBtn;  //领取
	public GButton btnChongZhi;//充值

	public UISprite stateSpriteGained;

	private int id;

	private int need;

	//0不能领取,1可以领取,2已领取
	private JieriAwardGiftGainState m_AwardGiftGainState=JieriAwardGiftGainState.CanNotGain;

	private string _GoodsIDs=string.Empty ;

	public GCDJieriPartmeiriChongzhiItem()
	{
	}

	public ObservableCollection ItemCollection
	{
		get { return _ItemCollection; }
		set { _ItemCollection = value; }
	}

	/// <summary>
	/// Both buttons start hidden and stay that way until AwardGiftGainState is assigned.
	/// </summary>
	protected override void InitializeComponent()
	{
		base.InitializeComponent();
		this.InitTextInPrefabs();
		ItemCollection = goodList.ItemsSource;

		btnChongZhi.MouseLeftButtonUp = (s, e) =>
		{
			PlayZone.GlobalPlayZone.ShowChongZhiWindow();
			GCDDebug.Log("充值界面");
		};
		lingquBtn.MouseLeftButtonUp = (s, e) =>
		{
			GameInstance.Game.SpriteFetchActivityAward(12, Id);
		};
		lingquBtn.gameObject.SetActive(false);
		btnChongZhi.gameObject.SetActive(false);
	}

	private void InitTextInPrefabs()
	{
		lingquBtn.Label.text = Global.GetLanguagesByName("GCDJieripartChongzhiKingItem_lq");
		//"充值送好礼"
		btnChongZhi.Label.text = Global.GetLanguagesByName("GCDJieripartChongzhiKingItem_cz");
	}

	//jieri_part_idx
	public int Id
	{
		get { return id; }
		set { id = value; }
	}

	public int Need
	{
		get { return need; }
		set
		{
			need = value;

			// The localized pattern is formatted with the new Need value and wrapped in the
			// "dac7ae" colour.
			labNeed.text = Global.GetColorStringForNGUIText(
				"dac7ae", string.Format(Global.GetLanguagesByName("GCDJieriPartmeiriChongzhiItem_jrcz"), Need));
		}
	}

	//0不能领取,1可以领取,2已领取
	public JieriAwardGiftGainState AwardGiftGainState
	{
		get { return m_AwardGiftGainState; }
		set
		{
			m_AwardGiftGainState = value;
			// Each listed state shows exactly one of the claim button, the gained sprite and the
			// recharge button; any other value leaves visibility unchanged.
			switch (m_AwardGiftGainState)
			{
				case JieriAwardGiftGainState.CanGain:
					lingquBtn.gameObject.SetActive(true);
					stateSpriteGained.gameObject.SetActive(false);
					btnChongZhi.gameObject.SetActive(false);
					break;
				case JieriAwardGiftGainState.CanNotGain:
					lingquBtn.gameObject.SetActive(false);
					stateSpriteGained.gameObject.SetActive(false);
					btnChongZhi.gameObject.SetActive(true);
					break;
				case JieriAwardGiftGainState.Gained:
					lingquBtn.gameObject.SetActive(false);
					stateSpriteGained.gameObject.SetActive(true);
					btnChongZhi.gameObject.SetActive(false);
					break;
			}
		}
	}

	public string GoodsIDs
	{
		get { return _GoodsIDs; }
		set
		{
			_GoodsIDs = value;
			loadGoodsList(_GoodsIDs);
		}
	}

	/// <summary>
	/// Clearing first makes each assignment replace the icons rather than append to them. With
	/// "A@B", A is loaded for everyone and B only for the player's occupation; any parts after the
	/// second are ignored.
	/// </summary>
	private void loadGoodsList(string goodsIDs)
	{
		ItemCollection.Clear();

		if (string.Empty == goodsIDs)
			return;

		string[] str = goodsIDs.Split('@');
		if(str.Length == 1)
		{
			loadOtherJiangLiGoodsList(goodsIDs);
		}
		else
		{
			loadOtherJiangLiGoodsList(str[0]);
			loadOtherJiangLiGoodsList(str[1], true);
		}
	}

	/// <summary>
	/// Entries are separated by '|', and any entry without exactly seven comma-separated fields is
	/// skipped. Field 0 is the goods ID, and the fields go to GetDummyGoodsDataGCD in the order
	/// 0,3,4,6,5,2,1. A non-numeric field makes Convert.ToInt32 throw.
	/// </summary>
	private void loadOtherJiangLiGoodsList(string goodsStr, bool isOcc = false)
	{
		string str = StringUtil.trim(goodsStr);
		if (string.IsNullOrEmpty(str))
			return;

		string[] goostr = str.Split('|');
		if (goostr.Length <= 0)
			return;
		string[] goosubstr = null;
		GoodsData gData = null;

		// The role's occupation is reduced to its original ID so it can be compared with each
		// goods item's occupation when isOcc filtering applies.
		int occupation = Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
		for (int i = 0; i < goostr.Length; i++)
		{
			goosubstr = goostr[i].Split(',');
			if (goosubstr.Length != 7)
				continue;

			if(isOcc && Global.GetGoodsOccByID(Convert.ToInt32(goosubstr[0])) != occupation)
				continue ;

			gData = Global.GetDummyGoodsDataGCD(Convert.ToInt32(goosubstr[0]),
				Convert.ToInt32(goosubstr[3]),
				Convert.ToInt32(goosubstr[4]),
				Convert.ToInt32(goosubstr[6]),
				Convert.ToInt32(goosubstr[5]),
				Convert.ToInt32(goosubstr[2]), Convert.ToInt32(goosubstr[1]), 0, null);
			addGoodsIcon(gData);
		}
		// Refreshes the list once after all entries are added.
		ItemCollection.DelayUpdate();
	}

	private void addGoodsIcon(GoodsData gd, bool grayShow = false)
	{
		// Goods with no config node are silently dropped.
		GoodVO goods2Show = ConfigGoods.GetGoodsXmlNodeByID(gd.GoodsID);
		if (goods2Show != null)
		{
			string imgURL = Super.GetGoodsImageURLFromIconCode(Super.GetIconCode(goods2Show),
				"NetImages/GameRes/");
			string backSprite = "bagGrid4_bak";

			GGoodIcon goodIcon = U3DUtils.NEW<GGoodIcon>();

			goodIcon.Width = 78;
			goodIcon.Height = 78;
			goodIcon.BackSpriteName0 = backSprite;
			goodIcon.TipType = 1;
			goodIcon.ItemCategory = goods2Show.Categoriy;
			goodIcon.ItemCode = gd.GoodsID;
			goodIcon.ItemObject = gd;
			goodIcon.BoxTypes = -1;
			// grayShow is never passed as true by the shown callers, so icons take the normal
			// image.
			if (!grayShow)
				goodIcon.BodyURL = new ImageURL(imgURL);
			else
			{
				goodIcon.BodyURL = new ImageURL(imgURL, true);
			}
			bool bShowGreenEffect = Global.CanUseGoods(gd.GoodsID);
			Super.InitGoodsGIcon(goodIcon, gd, bShowGreenEffect);
			ItemCollection.Add(goodIcon);

			//禁用除了原方法自带的DragCloneDrag不然打开背包后物品不能显示
			goodIcon.gameObject.AddComponent<UIDragPanelContents>();
			goodIcon.addEventListener("click", MouseLeftButtonUp);
		}
	}


	//tip
	private void MouseLeftButtonUp(MouseEvent evt)
	{
		// Clicks are ignored if the target has no GGoodIcon or its ItemObject is not GoodsData.
		GGoodIcon item = evt.target.SafeGetComponent<GGoodIcon>();
		if (null == item)
			return;

		GoodsData gd = item.ItemObject as GoodsData;
		if (gd == null)
			return;

		// 显示物品信息Tip
		GTipServiceEx.ShowTip(item, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, gd);
	}
}
