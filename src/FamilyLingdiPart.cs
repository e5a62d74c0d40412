using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using UnityEngine;

/// <summary>
/// The territories of a guild (from the server), and FlagBtn's window over the part where the guild's
/// battle flag gets a new name. DelayShowFlagUpdateWindow opens that window once the territories
/// come.
/// </summary>
public class FamilyLingdiPart : UserControl
{
    public bool DelayShowFlagUpdateWindow;

    private GChildWindow flagWindow;

    protected override void InitializeComponent()
    {
        AddChild<GButton>("FlagBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e) { ShowFlagUpdateWindow(); };
    }

    public void InitPartData()
    {
        Global.ClearList(this, "LingDis");
    }

    /// <summary>
    /// Asks for the guild's territories; NotifyBHLingDiInfoDict shows them.
    /// </summary>
    public void GetNewData(int bhid)
    {
        GameInstance.Game.SpriteGetBHLingDiInfoDictByBHID(bhid);
    }

    /// <summary>
    /// The territories by ID, each with the guild holding it.
    /// </summary>
    public void NotifyBHLingDiInfoDict(Dictionary<int, BangHuiLingDiItemData> lingDis)
    {
        Transform list = Global.ClearList(this, "LingDis");
        foreach (KeyValuePair<int, BangHuiLingDiItemData> lingDi in lingDis)
        {
            Global.AddListRow(list, "LingDi" + lingDi.Key, StringUtil.substitute("Territory {0}  guild {1}", lingDi.Key, lingDi.Value.BHID));
        }
        if (DelayShowFlagUpdateWindow)
        {
            DelayShowFlagUpdateWindow = false;
            ShowFlagUpdateWindow();
        }
    }

    private void ShowFlagUpdateWindow()
    {
        if (null != flagWindow)
        {
            flagWindow.Visibility = true;
            return;
        }
        flagWindow = U3DUtils.NEW<GChildWindow>();
        flagWindow.transform.parent = transform;
        Super.InitChildWindow(flagWindow, Global.GetLang("战旗"));
        GameObject input = new GameObject("QiName");
        input.transform.parent = flagWindow.transform;
        UIInput qiName = input.AddComponent<UIInput>();
        Global.AddRowButton(flagWindow.transform, "RenameBtn", delegate
        {
            if (qiName.text.Trim().Length > 0)
            {
                GameInstance.Game.SpriteRenameBangQi(qiName.text.Trim());
                flagWindow.Visibility = false;
            }
        });
    }
}
