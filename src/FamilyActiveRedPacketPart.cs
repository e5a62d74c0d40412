using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Data;
using UnityEngine;

/// <summary>
/// The guild red packets: the player's own packets, each with a send button, and the packets sent
/// in the guild, each with a grab button while it can be grabbed.
/// </summary>
public class FamilyActiveRedPacketPart : UserControl
{
    private UIGrid myList, unionList;

    protected override void InitializeComponent()
    {
        myList = AddList("MyRedPackets");
        unionList = AddList("UnionRedPackets");
        GameInstance.Game.SpriteViewMyRedPacketCmd();
        GameInstance.Game.SpriteViewUnionRedPacketCmd();
    }

    private UIGrid AddList(string name)
    {
        UIGrid grid = AddChild<UIGrid>(name);
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 40f;
        grid.maxPerLine = 1;
        return grid;
    }

    /// <summary>
    /// One row per packet: its label, and a button that sends its ID when the packet allows it.
    /// </summary>
    private void Fill(UIGrid grid, List<UnionRedpacketInfo> packets, string buttonText, int buttonState, System.Action<int> click)
    {
        foreach (Transform t in grid.transform)
        {
            Object.Destroy(t.gameObject);
        }
        grid.transform.DetachChildren();
        foreach (UnionRedpacketInfo packet in packets ?? new List<UnionRedpacketInfo>())
        {
            int id = packet.ID;
            UILabel row = new GameObject("RedPacket" + id).AddComponent<UILabel>();
            row.transform.parent = grid.transform;
            row.text = packet.RoleName + " " + packet.Money;
            GButton button = new GameObject("Button" + id).AddComponent<GButton>();
            button.transform.parent = row.transform;
            button.gameObject.AddComponent<UILabel>().text = Global.GetLang(buttonText);
            button.MouseLeftButtonUp = (s, e) => click(id);
            button.gameObject.SetActive(packet.State == buttonState);
        }
        grid.Reposition();
    }

    public void NotifyMyRedPacket(UnionMyRedpacketList info)
    {
        Fill(myList, info.List, "发红包", 0, GameInstance.Game.SpriteSendRedPacketCmd);
    }

    public void NotifyRedPacketList(UnionRedpacketInfoList info)
    {
        Fill(unionList, info.List, "抢红包", 1, delegate(int id)
        {
            GameInstance.Game.SpriteGetAwardRedPacketCmd(id);
            GameInstance.Game.SpriteViewUnionRedPacketCmd();
        });
    }

    /// <summary>
    /// The packet was sent to the guild: both lists are asked again.
    /// </summary>
    public void NotifySendRedPacketSucceed(int id)
    {
        GameInstance.Game.SpriteViewMyRedPacketCmd();
        GameInstance.Game.SpriteViewUnionRedPacketCmd();
    }
}
