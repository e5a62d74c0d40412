/*
 * Holds the ten pickup-filter check boxes of the auto-fight panel and moves their values to and
 * from the auto-fight data. Loading unpacks AutoPickThingFlags into the data's fields and copies
 * them into the boxes. Saving copies the boxes into those fields, turns them into one int flag,
 * sends it to the game and applies it back through Global.SetAutoGetThingsValus. Showing the panel
 * loads and hiding it saves; AutoPartGuaJiSet.SaveSettings also saves it.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using UnityEngine;

public class AutoPartShiQuSet : UserControl
{
	public GCheckBox _Color_Bai;
	public GCheckBox _Color_Lan;
	public GCheckBox _Color_Lv;
	public GCheckBox _Color_Zi;
	public GCheckBox _BaoShi;
	public GCheckBox _YuMao;
	public GCheckBox _YaoPin;
	public GCheckBox _JinBi;
	public GCheckBox _MenPiaoCaiLiao;
	public GCheckBox _QiTaDaoJu;
	public GameObject _ShiQuSheZhi;

	/// <summary>
	/// Taken from Global.Data.AutoFightData on the first UpdateData call that finds it null.
	/// </summary>
	private LocalAutoFightData CopyAutoFightData;

	public void Init ()
	{
	}

	public void UpdateData (bool save = false)
	{
		if (save) {
			if (CopyAutoFightData == null) {
				CopyAutoFightData = Global.Data.AutoFightData;
			}

			CopyAutoFightData.Color_Bai = this._Color_Bai.Check;
			CopyAutoFightData.Color_Lv = this._Color_Lv.Check;
			CopyAutoFightData.Color_Lan = this._Color_Lan.Check;
			CopyAutoFightData.Color_Zi = this._Color_Zi.Check;
			CopyAutoFightData.BaoShi = this._BaoShi.Check;
			CopyAutoFightData.YuMao = this._YuMao.Check;
			CopyAutoFightData.YaoPin = this._YaoPin.Check;
			CopyAutoFightData.JinBi = this._JinBi.Check;
			CopyAutoFightData.MenPiaoCaiLiao = this._MenPiaoCaiLiao.Check;
			CopyAutoFightData.QiTaDaoJu = this._QiTaDaoJu.Check;

			// The flag is computed from the fields just set and sent with
			// SpriteUpdateGetThingFlagCmd. It is then passed back to SetAutoGetThingsValus with
			// the same data.
			int flag = Global.GetAutoGetThingsFlag (CopyAutoFightData);
			GameInstance.Game.SpriteUpdateGetThingFlagCmd (flag);
			Global.SetAutoGetThingsValus (CopyAutoFightData, flag);
		} else {
			if (CopyAutoFightData == null) {
				CopyAutoFightData = Global.Data.AutoFightData;
			}

			// Fields are refreshed from the stored flag before being copied into the boxes.
			Global.SetAutoGetThingsValus(CopyAutoFightData, CopyAutoFightData.AutoPickThingFlags);
			this._Color_Bai.Check = CopyAutoFightData.Color_Bai;
			this._Color_Lv.Check = CopyAutoFightData.Color_Lv;
			this._Color_Lan.Check = CopyAutoFightData.Color_Lan;
			this._Color_Zi.Check = CopyAutoFightData.Color_Zi;
			this._BaoShi.Check = CopyAutoFightData.BaoShi;
			this._YuMao.Check = CopyAutoFightData.YuMao;
			this._YaoPin.Check = CopyAutoFightData.YaoPin;
			this._JinBi.Check = CopyAutoFightData.JinBi;
			this._MenPiaoCaiLiao.Check = CopyAutoFightData.MenPiaoCaiLiao;
			this._QiTaDaoJu.Check = CopyAutoFightData.QiTaDaoJu;
		}
	}

	public void setShiQuSheZhiPanelShow ()
	{
		this._ShiQuSheZhi.SetActive (true);
		// Loads after activating, so the boxes show the current flag each time the panel opens.
		this.UpdateData ();
	}

	/// <summary>
	/// Hiding saves the boxes (and sends the flag).
	/// </summary>
	public void setShiQuSheZhiPanelHide ()
	{
		this._ShiQuSheZhi.SetActive (false);
		this.UpdateData (true);
	}
}
