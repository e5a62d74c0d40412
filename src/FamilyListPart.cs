using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using UnityEngine;

/// <summary>
/// The server's guilds, a row each with its name, leader, members and flag level, an Apply button
/// that asks to join it and a Chat button that whispers to its leader (ShowChatBoxCallback, the
/// leader as Title). Back raises ID 1 (the guild page), Exit ID -10.
/// </summary>
public class FamilyListPart : UserControl
{
    /// <summary>
    /// How many guilds one request asks for.
    /// </summary>
    private const int PageSize = 50;

    public DPSelectedItemEventHandler ShowChatBoxCallback;

    protected override void InitializeComponent()
    {
        AddButton("BackBtn", 1);
        AddButton("ExitBtn", -10);
    }

    public void InitPartData()
    {
        Global.ClearList(this, "Guilds");
    }

    /// <summary>
    /// Asks the server for the guilds; NotifyBangHuiListData shows them.
    /// </summary>
    public void GetNewData()
    {
        GameInstance.Game.SpriteGetBangHuiListData(0, 0, PageSize);
    }

    public void NotifyBangHuiListData(BangHuiListData data)
    {
        Transform list = Global.ClearList(this, "Guilds");
        if (null == data || null == data.BangHuiItemDataList)
        {
            return;
        }
        foreach (BangHuiItemData item in data.BangHuiItemDataList)
        {
            BangHuiItemData guild = item;
            Transform row = Global.AddListRow(list, "Guild" + guild.BHID, StringUtil.substitute("{0}  leader {1}  members {2}  flag Lv.{3}", guild.BHName, guild.BZRoleName, guild.TotalNum, guild.QiLevel));
            Global.AddRowButton(row, "Apply", delegate
            {
                GameInstance.Game.SpriteApplyToBHMember(guild.BHID, guild.BHName);
            });
            Global.AddRowButton(row, "Chat", delegate
            {
                if (null != ShowChatBoxCallback)
                {
                    ShowChatBoxCallback(this, new DPSelectedItemEventArgs { ID = guild.BHID, Title = guild.BZRoleName });
                }
            });
        }
    }
}
