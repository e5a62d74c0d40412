using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// Base of the activity screens: the tab titles are read once the screen is made, and a tab shown
/// rebuilds the right side (SetRightUI) with the tab's reward line in m_LbReward.
/// </summary>
public abstract class BaseActiveTask : UserControl
{
    public UILabel m_LbReward;

    protected override void InitializeComponent()
    {
        base.InitializeComponent();
        InitLeftSelectBtn();
    }

    protected virtual void Start()
    {
    }

    public abstract void SetRightUI();

    public abstract void InitLeftSelectBtn();

    public abstract void ClearData();

    public void RefrshTab(int index)
    {
        SetRightUI();
    }

    /// <summary>
    /// The link items of the selected tab take its state (the view's RefreshTabItem).
    /// </summary>
    public void FlushTabGameObject(int linkID)
    {
        SendMessage("RefreshTabItem");
    }

    /// <summary>
    /// The tab buttons run in reverse, so button index shows entry Count-1-index of
    /// "LiangyiReward"; its fields after the title key are the reward.
    /// </summary>
    public void ShowRewardByIndex(int index)
    {
        List<string> list = Global.ConvertStr2List(U3DAPI.UISystem().Get<TextAsset>("LiangyiReward").text, '|');
        List<string> fields = Global.ConvertStr2List(list[list.Count - 1 - index], ';');
        fields.RemoveAt(0);
        m_LbReward.text = string.Join(" ", fields);
    }
}
