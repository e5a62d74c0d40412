/*
 * Drives the auto-fight settings panel. Init wires the check boxes, scroll bars and buttons so
 * that each change writes into CopyAutoFightData and saves the auto-fight settings. InitPartSize
 * loads Global.Data.AutoFightData into the controls and attaches the radius handlers. The handlers
 * dereference CopyAutoFightData, so InitPartSize or SaveSettings must assign it before the player
 * touches any control. The pickup filter lives in a child AutoPartShiQuSet that shares the panel
 * toggle and is saved through UpdateData(true). Start and Close both go through SaveSettings,
 * which also sends the potion thresholds to the game and raises DPSelectedItem.
 */
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using UnityEngine;

public class AutoPartGuaJiSet : MonoBehaviour
{
	/// <summary>
	/// Settings being edited; null until InitPartSize or SaveSettings assigns it from
	/// Global.Data.AutoFightData.
	/// </summary>
	private LocalAutoFightData CopyAutoFightData;

	public void Init ()
	{
		// Cleared before its CheckChanged handler is attached below, so this reset never opens the
		// confirmation dialog.
		this._AutoRealive.Check = false;

		UIEventListener.Get (this._SkillSetting.gameObject).onClick = delegate(GameObject s) {
			this.MouseLeftButtonUp ();
		};

		this._AutoZhaohuanShenshou.CheckChanged = delegate(object sender, BaseEventArgs e) {
			this.CopyAutoFightData.AutoZhaohuanShenshou = (sender as GCheckBox).Check;
			Global.SaveAutoFightSettings ();
		};

		// Turning this on asks for confirmation first. The data is written only if the dialog
		// returns 0, and a return of 1 unchecks the box again. Turning it off writes the value at
		// once.
		this._AutoRealive.CheckChanged = delegate(object sender, BaseEventArgs e) {
			if ((sender as GCheckBox).Check) {
				GChildWindow messageBoxWindow = Super.ShowMessageBox (Super.MainWindowRoot, 1, Global.GetLang (Global.GetLanguagesByName ("Public_Prompt")),
					                               Global.GetLang ("该功能勾选后，频繁死亡可能导致消化大量钻石，确定要使用该功能?"), -1, -1, -1, -1, 0.7, default(Vector3), null);
				messageBoxWindow.ChildWindowClose = delegate(object s1, EventArgs e1) {
					int messageBoxReturn = messageBoxWindow.MessageBoxReturn;
					Super.CloseMessageBox (Super.MainWindowRoot, messageBoxWindow);
					if (messageBoxReturn == 0) {
						this.CopyAutoFightData.AutoRealive = (sender as GCheckBox).Check;
					} else if (messageBoxReturn == 1) {
						this._AutoRealive.Check = false;
					}
					return true;
				};
			} else { 
				this.CopyAutoFightData.AutoRealive = (sender as GCheckBox).Check;
			}

			// Runs on both branches; on the checked branch it runs right after the dialog opens,
			// before the player has answered.
			Global.SaveAutoFightSettings ();

		};
		this._AutoAntiAttack.CheckChanged = delegate(object sender, BaseEventArgs e) {
			this.CopyAutoFightData.AutoAntiAttack = (sender as GCheckBox).Check;
			Global.SaveAutoFightSettings ();
		};
		this._AutoBuyItem.CheckChanged = delegate(object sender, BaseEventArgs e) {
			this.CopyAutoFightData.AutoGrugNoneEnough = (sender as GCheckBox).Check;
			Global.SaveAutoFightSettings ();
		};
		this._DontAttackBigBoss.CheckChanged = delegate(object sender, BaseEventArgs e) {
			this.CopyAutoFightData.DontAttackBigBoss = (sender as GCheckBox).Check;
			Global.SaveAutoFightSettings ();
		};

		// Shared by both scroll handlers below to hold the percentage text.
		var strValue = string.Empty;

		// Maps the bar position 0..1 to a whole percent 0..99. For example, 0.3 gives 29.7, which
		// rounds to 30 and shows as "30%". InitPartSize divides by 99 to put the bar back.
		this._MagicLessThanXScroll.onChange = delegate (UIScrollBar sb) {
			this.CopyAutoFightData.MagicLessThanX = Mathf.RoundToInt (sb.scrollValue * (99f));
			strValue = this.CopyAutoFightData.MagicLessThanX.ToString () + "%";
			this.MagicLessThanX.Text = Global.GetColorStringForNGUIText("ffffff",Global.GetLanguagesByName ("AutoPart_mfhf"),"00ff00",strValue,"ffffff", Global.GetLanguagesByName ("AutoPart_ywhf"));
			Global.SaveAutoFightSettings ();
		};

		// Same mapping as the magic bar, applied to the life threshold.
		this._LifeLessThanXScroll.onChange = delegate (UIScrollBar sb) {
			this.CopyAutoFightData.LifeLessThanX = Mathf.RoundToInt (sb.scrollValue * (99f));
			strValue = this.CopyAutoFightData.LifeLessThanX.ToString () + "%";
			this.LifeLessThanX.Text = Global.GetColorStringForNGUIText("ffffff",Global.GetLanguagesByName ("AutoPart_smhf"),"00ff00",strValue,"ffffff", Global.GetLanguagesByName ("AutoPart_ywhf"));
			Global.SaveAutoFightSettings ();
		};

		// Unlike Close, Start also toggles auto fight after saving, so DPSelectedItem is raised
		// twice per click, once by each call.
		this._Start.MouseLeftButtonUp = delegate(object sender, MouseEvent e) {
			this.SaveSettings ();
			this.SwitchAutoFight ();
		};

		this._Close.MouseLeftButtonUp = delegate(object sender, MouseEvent e) {
			this.SaveSettings ();
		};

		// The pickup button turns to the pickup filter, and again back to the fight settings.
		this._PickSetting.MouseLeftButtonUp = delegate(object sender, MouseEvent e) {
			// Uses the fight panel's active state to decide which way to switch; hiding the pickup
			// panel also saves its filter.
			if (this._guanJiCont.activeSelf) {
				this.setGuanJiPanelHide ();
				this._ShiQuSet.setShiQuSheZhiPanelShow ();
			} else {
				this._ShiQuSet.setShiQuSheZhiPanelHide ();
				this.setGuanJiPanelShow ();
			}
		};
	}

	public void setGuanJiPanelShow ()
	{
		this._guanJiCont.SetActive (true);
	}

	public void setGuanJiPanelHide ()
	{
		this._guanJiCont.SetActive (false);
	}

	public Brush BodyBackground {
		set {
		}
	}

	/// <summary>
	/// Clamps a typed number into 1..max, where max is 1000, or 500 when the country parameter is
	/// korea. Text that fails to parse becomes 1. For example, "2500" becomes "1000" and "0"
	/// becomes "1".
	/// </summary>
	void TextBox_TextChanged (object sender, object e)
	{
		var tb = sender as TextBox;
		if (null == tb) {
			return;
		}
		var max = 1000;
		var country = Super.GetXapParamByName ("country", string.Empty);
		if ("korea" == country) {
			max = 500;
		}
		var price = 0;
		try {
			price = Convert.ToInt32 (tb.Text);
			if (price >= max) {
				price = max;
			}
			if (price <= 1) {
				price = 1;
			}
		} catch (Exception ex) {
			GCDDebug.LogException (ex);
			price = 1;
		}
		tb.Text = price.ToString ();
	}

	/// <summary>
	/// Same clamp as TextBox_TextChanged but with an upper bound of 9999 (still 500 for korea); for
	/// example, "12000" becomes "9999".
	/// </summary>
	void TextBox_TextChanged2 (object sender, object e)
	{
		var tb = sender as TextBox;
		if (null == tb) {
			return;
		}
		var max = 9999;
		var country = Super.GetXapParamByName ("country", string.Empty);
		if ("korea" == country) {
			max = 500;
		}
		var price = 0;
		try {
			price = Convert.ToInt32 (tb.Text);
			if (price >= max) {
				price = max;
			}
			if (price <= 1) {
				price = 1;
			}
		} catch (Exception ex) {
			GCDDebug.LogException (ex);
			price = 1;
		}
		tb.Text = price.ToString ();
	}

	/// <summary>
	/// Starts or cancels auto fight according to the global fighting state. It then raises
	/// DPSelectedItem with ID 0 and IDType 0 and reports the Start click to the help system.
	/// </summary>
	private void SwitchAutoFight ()
	{
		SystemHelpMgr.Reset ();
		if (!Global.IsAutoFighting ()) {
			Global.Data.GameScene.StartAutoFight (-1);
		} else {
			Global.Data.GameScene.CancelAutoFight (0, true);
		}

		if (null != this.DPSelectedItem) {
			DPSelectedItemEventHandler dPSelectedItem = this.DPSelectedItem;
			var e = new DPSelectedItemEventArgs ();
			e.ID = 0;
			e.IDType = 0;
			dPSelectedItem (this, e);
		}

		SystemHelpMgr.OnAction (UIObjIDs.AutoPartStart, HelpStateEvents.Clicked, 1);
	}

	public void AutoFightNotify (int fighting)
	{
		// The label comes from Global.IsAutoFighting, not from the fighting argument.
		this._Start.Text = !Global.IsAutoFighting () ? Global.GetLanguagesByName ("AutoPart_ksgj") : Global.GetLanguagesByName ("AutoPart_dzgj");
	}

	/// <summary>
	/// Saves the pickup filter first, then re-reads CopyAutoFightData from the global data. It
	/// persists both the auto-fight and system settings, sends the life and magic thresholds to the
	/// game, and finally raises DPSelectedItem.
	/// </summary>
	public void SaveSettings ()
	{
		this.UpdateData (true);

		this.CopyAutoFightData = Global.Data.AutoFightData;

		Global.SaveAutoFightSettings ();
		Global.SaveSystemSettings ();
		GameInstance.Game.SpriteModAutoDrink (this.CopyAutoFightData.LifeLessThanX, this.CopyAutoFightData.MagicLessThanX);

		if (null != this.DPSelectedItem) {
			DPSelectedItemEventHandler dPSelectedItem = this.DPSelectedItem;
			var e = new DPSelectedItemEventArgs ();
			e.ID = 0;
			e.IDType = 0;
			dPSelectedItem (this, e);
		}
	}

	/// <summary>
	/// With save true this only saves the pickup filter (its boxes, then the flag sent); with save
	/// false it selects the radius button and loads the filter's boxes.
	/// </summary>
	public void UpdateData (bool save = false)
	{
		if (save) {
			this._ShiQuSet.UpdateData (true);
		} else {
			this._ShiQuSet.UpdateData (false);
			// The radius buckets match the values the radio handlers store (8, 15, 200). For
			// example, a stored radius of 10 selects Area2, and picking Area2 again stores 15.
			if (this.CopyAutoFightData.FightRadius <= 8) {
				this._Area1.Check = true;
			} else if (this.CopyAutoFightData.FightRadius <= 15) {
				this._Area2.Check = true;
			} else {
				this._Area3.Check = true;
			}
		}
	}


	protected virtual void OnEnable ()
	{
	}

	protected virtual void OnDisable ()
	{
		// Pairs with the Actived report at the end of InitPartSize.
		SystemHelpMgr.OnAction (UIObjIDs.AutoPart, HelpStateEvents.Inactived, 1);
	}

	/// <summary>
	/// Loads the data into the controls; width and height are not used. It must run before the Init
	/// handlers fire, since it assigns CopyAutoFightData. Each call assigns, rather than adds, the
	/// three radius handlers.
	/// </summary>
	public void InitPartSize (int width, int height)
	{
		this.CopyAutoFightData = Global.Data.AutoFightData;
		this._AutoZhaohuanShenshou.Check = this.CopyAutoFightData.AutoZhaohuanShenshou;
		this._AutoRealive.Check = this.CopyAutoFightData.AutoRealive;
		this._AutoAntiAttack.Check = this.CopyAutoFightData.AutoAntiAttack;
		this._AutoBuyItem.Check = this.CopyAutoFightData.AutoGrugNoneEnough;
		this._DontAttackBigBoss.Check = this.CopyAutoFightData.DontAttackBigBoss;

		string country = Super.GetXapParamByName ("country", string.Empty);
		if ("korea" == country) {
			this._AutoRealive.Visibility = false;
		}

		// Inverse of the scroll mapping in Init: a stored 30 gives a bar position of about 0.303.
		this._LifeLessThanXScroll.scrollValue = this.CopyAutoFightData.LifeLessThanX / (99f);
		this.LifeLessThanX.Text = Global.GetColorStringForNGUIText ("ffffff", Global.GetLanguagesByName ("AutoPart_smhf"), "00ff00", this.CopyAutoFightData.LifeLessThanX.ToString () + "%","ffffff", Global.GetLanguagesByName ("AutoPart_ywhf"));
		this._MagicLessThanXScroll.scrollValue = this.CopyAutoFightData.MagicLessThanX / (99f);
		this.MagicLessThanX.Text = Global.GetColorStringForNGUIText ("ffffff", Global.GetLanguagesByName ("AutoPart_mfhf"), "00ff00", this.CopyAutoFightData.MagicLessThanX.ToString () + "%","ffffff", Global.GetLanguagesByName ("AutoPart_ywhf"));

		this._Area1.CheckChanged = delegate(object s, BaseEventArgs e) {
			this.CopyAutoFightData.FightRadius = 8;
			Global.SaveAutoFightSettings ();
		};
		this._Area2.CheckChanged = delegate(object s, BaseEventArgs e) {
			this.CopyAutoFightData.FightRadius = 15;
			Global.SaveAutoFightSettings ();
		};
		this._Area3.CheckChanged = delegate(object s, BaseEventArgs e) {
			this.CopyAutoFightData.FightRadius = 200;
			Global.SaveAutoFightSettings ();
		};

		this._Start.Text = !Global.IsAutoFighting () ? Global.GetLanguagesByName ("AutoPart_ksgj") : Global.GetLanguagesByName ("AutoPart_dzgj");
		this._PickSetting.Text = Global.GetLanguagesByName ("AutoPart_sqsz");

		RefreshSkillIcon ();

		// Loads the pickup filter boxes and selects the radius button from FightRadius.
		this.UpdateData (false);

		SystemHelpMgr.OnAction (UIObjIDs.AutoPart, HelpStateEvents.Actived, 1);
	}

	/// <summary>
	/// If the stored skill is not an auto-fight skill, one picked by Global.GetAutoFightSkillID
	/// replaces it. The icon and the scene's default skill then follow the resulting SkillID.
	/// </summary>
	private void RefreshSkillIcon ()
	{
		if (!Global.IsAutoFightSkill (this.CopyAutoFightData.SkillID)) {
			//技能列表中没有技能，自动选择技能，将技能id重新赋值
			this.CopyAutoFightData.SkillID = Global.GetAutoFightSkillID ();
		}
		int id = Global.GetSkillIconIDByID (this.CopyAutoFightData.SkillID);
		this._SkillSetting.URL = Global.GetSkillIconString (id);
		Global.Data.GameScene.SetDefaultSkillID (CopyAutoFightData.SkillID);
	}

	public Canvas Container { get; set; }

	public void CleanUpChildWindows ()
	{
		Super.CleanUpAllChildWindows (this.Container);
	}

	private void InitNoBorderWindow (NoBorderWindow noBorderWindow)
	{
		Super.InitNoBorderWindow (noBorderWindow);
	}

	private void CloseNoBorderWindow (NoBorderWindow noBorderWindow)
	{
		Super.CloseNoBorderWindow (this.Container, noBorderWindow);
	}

	private void ProcessDropDownMenuClick (int menus_id, int menuItem_id)
	{
		switch (menus_id) {
		}
	}

	private void UserControl_MouseLeftButtonDown (MouseEvent e)
	{
	}

	/// <summary>
	/// Shows one hot error message chosen by type. Only type 0 inserts message into its text; types
	/// 1 to 4 use fixed texts, and any other type shows nothing. param0 is not used.
	/// </summary>
	public static void NotifyResult (int type, string message, params string[] param0)
	{
		switch (type) {
		case 0:
			GGameInfocs.AddGameInfoMessage (GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, Server.Tools.StringUtil.substitute (Global.GetLanguagesByName ("AutoPart_nbjsqlkhd"), new object[] {
				message
			}), 0);
			break;
		case 1:
			GGameInfocs.AddGameInfoMessage (GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, Server.Tools.StringUtil.substitute (Global.GetLanguagesByName ("AutoPart_lxgjsjydzd"), new object[0]), 0);
			break;
		case 2:
			GGameInfocs.AddGameInfoMessage (GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, Server.Tools.StringUtil.substitute (Global.GetLanguagesByName ("AutoPart_lxjyydzd"), new object[0]), 0);
			break;
		case 3:
			GGameInfocs.AddGameInfoMessage (GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, Server.Tools.StringUtil.substitute (Global.GetLanguagesByName ("AutoPart_bbym"), new object[0]), 0);
			break;
		case 4:
			GGameInfocs.AddGameInfoMessage (GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, Server.Tools.StringUtil.substitute (Global.GetLanguagesByName ("AutoPart_sylxgjkrnz"), new object[0]), 0);
			break;
		}
	}

	/// <summary>
	/// Opens a modal skill chooser inside Container, which must be set, with the current SkillID
	/// preselected. A non-null selection replaces SkillID and refreshes the icon.
	/// </summary>
	private void MouseLeftButtonUp ()
	{
		//打开技能列表对话框
		GChildWindow child_window = U3DUtils.NEW<GChildWindow>();
		Super.InitChildWindow (child_window, "Skill Select");
		this.Container.Children.Add (child_window);

		child_window.ModalType = ChildWindowModalType.TransBak;

		SkillSelectPart skillSelectPart = SkillSelectPart.GShow ();
		skillSelectPart.isGuaJiModel = true;
		child_window.SetContent (child_window.BodyPresenter, skillSelectPart, 0, 0, true);
		skillSelectPart.InitPartData (-1, this.CopyAutoFightData.SkillID, delegate (object s, DPSelectedItemEventArgs e1) {
			DPSelectedItemEventArgs dPSelectedItemEventArgs = e1;
			if (null != dPSelectedItemEventArgs) {
				this.CopyAutoFightData.SkillID = dPSelectedItemEventArgs.ID;
				RefreshSkillIcon ();
			}
		});
	}

	/// <summary>
	/// Raised with ID 0 and IDType 0 by SaveSettings and SwitchAutoFight, and only when a handler
	/// is attached.
	/// </summary>
	public DPSelectedItemEventHandler DPSelectedItem;
	public GCheckBox _AutoRealive;
	public GCheckBox _AutoZhaohuanShenshou;
	public GCheckBox _AutoBuyItem;
	public GCheckBox _AutoAntiAttack;
	public GCheckBox _DontAttackBigBoss;
	public GButton _Close;
	public GButton _Start;
	public GButton _PickSetting;
	public AutoPartShiQuSet _ShiQuSet;
	public ShowNetImage _SkillSetting;
	public GCheckBox _Area1;
	public GCheckBox _Area2;
	public GCheckBox _Area3;
	public GameObject _guanJiCont;
	public TextBlock LifeLessThanX;
	public TextBlock MagicLessThanX;
	public UIScrollBar _LifeLessThanXScroll;
	public UIScrollBar _MagicLessThanXScroll;
	/// <summary>
	/// A state above 0 masks Start for id 0 or Close for id 1 and does nothing for other ids; any
	/// other state hides the mask.
	/// </summary>
	public void ShowHelpAnim(int id,int state = 0){
		if (state > 0) {
			if (id == 0) {
				SystemHelpPart.SetMask (_Start);
			} else if (id == 1) {
				SystemHelpPart.SetMask (_Close);
			}
		} else {
			SystemHelpPart.HideMask();
		}
	}
}
