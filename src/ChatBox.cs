using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The chat window's part: the messages of the current channel, the input line and its buttons
/// (ID 0 close, 2 friend picker, 3 item picker). There is no chat command to the server, so a sent
/// line is kept in the box's own list of its channel.
/// </summary>
public class ChatBox : UserControl
{
    public UIInput ChatTextBox;

    /// <summary>
    /// The private target's name, and the "/name " prefix that the input keeps for it.
    /// </summary>
    public string privateSayTargetName = "", m_strPraviteName = "";

    /// <summary>
    /// The goods linked into the typed line, sent with it.
    /// </summary>
    public string Item_EquipStr = "";

    private int sendMode;
    private UILabel channelLabel, messagesLabel;
    private Dictionary<int, List<string>> channelLines = new Dictionary<int, List<string>>();

    protected override void InitializeComponent()
    {
        channelLabel = AddChild<UILabel>("Channel");
        messagesLabel = AddChild<UILabel>("Messages");
        // The layout may hold the input already.
        ChatTextBox = ChatTextBox ?? AddChild<UIInput>("ChatTextBox");
        AddChild<GButton>("SendButton").MouseLeftButtonUp = delegate(object s, MouseEvent e) { Send(); };
        AddButton("CloseButton", 0);
        AddButton("FriendButton", 2);
        AddButton("WuPinButton", 3);
    }

    /// <summary>
    /// Shows the current channel's messages.
    /// </summary>
    public void InitPartData()
    {
        RefreshUIState();
    }

    public void OpenChatBoxChannel(ChatChannelIndexes channel)
    {
        SetSendMode((int)channel);
        RefreshUIState();
    }

    public void SetSendMode(int mode)
    {
        sendMode = mode;
    }

    public void RefreshUIState()
    {
        channelLabel.text = (4 == sendMode) ? string.Format("To {0}", privateSayTargetName) : "Say";
        List<string> lines;
        messagesLabel.text = channelLines.TryGetValue(sendMode, out lines) ? string.Join("\n", lines) : string.Empty;
    }

    /// <summary>
    /// Puts the text in the input line (a "/name " starts a whisper); show brings the box and its
    /// window up.
    /// </summary>
    public void ShowInputBox(string text, bool show)
    {
        ChatTextBox.text = text;
        if (show)
        {
            GChildWindow window = GetComponentInParent<GChildWindow>();
            if (null != window)
            {
                window.Visibility = true;
            }
            Visibility = true;
        }
    }

    /// <summary>
    /// Sends the typed line; "/name text" says it privately to name.
    /// </summary>
    private void Send()
    {
        string text = ChatTextBox.text.Trim();
        int space = text.IndexOf(' ');
        if (text.StartsWith("/") && space > 1)
        {
            privateSayTargetName = text.Substring(1, space - 1);
            m_strPraviteName = string.Format("/{0} ", privateSayTargetName);
            sendMode = 4;
            text = text.Substring(space + 1).Trim();
        }
        if (0 == text.Length)
        {
            return;
        }
        if (!channelLines.ContainsKey(sendMode))
        {
            channelLines[sendMode] = new List<string>();
        }
        string me = Global.Data.roleData.RoleName;
        channelLines[sendMode].Add((4 == sendMode) ? string.Format("[{0}] -> [{1}]: {2}", me, privateSayTargetName, text) : string.Format("[{0}]: {1}", me, text));
        ChatTextBox.text = (4 == sendMode) ? m_strPraviteName : string.Empty;
        Item_EquipStr = string.Empty;
        RefreshUIState();
    }
}
