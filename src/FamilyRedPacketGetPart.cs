using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using Server.Tools;

/// <summary>
/// The pop-up of a red packet sent in the guild: who sent it, Get to claim it and Later to leave it;
/// both close the pop-up.
/// </summary>
public class FamilyRedPacketGetPart : UserControl
{
    public int RedPacketID;
    private UILabel senderLabel;

    protected override void InitializeComponent()
    {
        senderLabel = AddChild<UILabel>("Sender");
        AddChild<GButton>("GetBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            GameInstance.Game.SpriteGetAwardRedPacketCmd(RedPacketID);
            PlayZone.GlobalPlayZone.CloseRedPacketGetWindow();
        };
        AddChild<GButton>("LaterBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            PlayZone.GlobalPlayZone.CloseRedPacketGetWindow();
        };
    }

    /// <summary>
    /// Shows the red packet that came last.
    /// </summary>
    public void SetRedPacket(int redPacketID, string senderName)
    {
        RedPacketID = redPacketID;
        senderLabel.text = StringUtil.substitute("{0} sent a red packet", senderName);
    }
}
