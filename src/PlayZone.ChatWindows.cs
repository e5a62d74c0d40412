/*
 * Opens, toggles and closes the chat-related child windows of the main play screen: the chat box,
 * the friend-list and WuPin pickers that feed it, an interaction window and a test window. Each
 * Show method builds a GChildWindow and its part on the first call, wires the part's
 * DPSelectedItem callback, adds the window to Root and sets the part as its content; while the
 * window field is set, later calls toggle the window instead. The friend-list, WuPin and
 * interaction windows are destroyed and their fields nulled on close, so the next Show rebuilds
 * them. The picker callbacks write into GameChatBox, and open it first through
 * ShowGameChatBoxWindow with mode 4 when it does not yet exist.
 */
using System;
using AldaRix.GameEngine.SilverLight;
using GameEngine = AldaRix.GameEngine;
/// <span class="code-SummaryComment"><summary></span>
/// 游戏主界面.
/// <span class="code-SummaryComment"></summary></span>
public partial class PlayZone
{
    /// <span class="code-SummaryComment"><summary></span>
    /// 显示主界面聊天窗口.
    /// <span class="code-SummaryComment"></summary></span>
    /// <span class="code-SummaryComment"><param name="nChatMode">模式.</param></span>
    /// <span class="code-SummaryComment"><param name="strChatText">内容.</param></span>
    public void ShowGameChatBoxWindow(int nChatMode = 0, string strChatText = "")
    {
        // A set GameChatBoxWindow is toggled: visible closes it, hidden refreshes the part and
        // shows it again.
        if (null != GameChatBoxWindow)
        {
            if (true == GameChatBoxWindow.Visibility)
            {
                CloseGameChatBoxWindow();
            }
            else
            {
                // Mode 0 with an unread flag on GameChatBoxMini jumps to the private channel and
                // clears the flag, so the next open falls back to InitPartData; any other mode or
                // no pending message just reinitialises the part.
                if ((0 == nChatMode) && (null != GameChatBoxMini) && (true == GameChatBoxMini.HasNewMessage))
                {
                    GameChatBox.OpenChatBoxChannel(GameEngine.Logic.ChatChannelIndexes.Private);                    
                    GameChatBoxMini.HasNewMessage = false;                    
                }
                else
                {
                    GameChatBox.InitPartData();
                }

                GameChatBoxWindow.Visibility = true;
            }
        }
        else
        {
            // Build order: window, modal style and title, add to Root, then create and size the
            // part, show the window, and pick the channel or data with the same rule as the reopen
            // branch.
            GameChatBoxWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            GameChatBoxWindow.ModalType = GameEngine.Logic.ChildWindowModalType.BlackBak;
            GameChatBoxWindow.IsWindow = true;
            InitChildWindow(GameChatBoxWindow, GameEngine.Logic.Global.GetLang("聊天"));
            Root.Children.Add(GameChatBoxWindow);
            GameChatBox = GameEngine.Logic.U3DUtils.NEW<ChatBox>();
            GameChatBox.InitPartSize();
            GameChatBoxWindow.Visibility = true;
            if ((0 == nChatMode) && (null != GameChatBoxMini) && (true == GameChatBoxMini.HasNewMessage))
            {
                GameChatBox.OpenChatBoxChannel(GameEngine.Logic.ChatChannelIndexes.Private);                
                GameChatBoxMini.HasNewMessage = false;                
            }
            else
            {
                GameChatBox.InitPartData();
            }

            // Mode 4 with a non-empty name pre-fills the input as a slash command, e.g. "Bob"
            // gives "/Bob ". This happens only on creation; when the window already exists,
            // strChatText is ignored. strChatText must not be null when nChatMode is 4.
            if ((4 == nChatMode) && (0 < strChatText.Length))
            {
                GameChatBox.ChatTextBox.text = string.Format("/{0} ", strChatText);
            }

            // ID 0 closes the chat window, 2 toggles the friend list, 3 toggles the WuPin picker,
            // and any other ID is ignored.
            GameChatBox.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                if (0 == e.ID)
                {
                    CloseGameChatBoxWindow();
                }
                else if (2 == e.ID)
                {
                    ShowChatBoxFriendListWindow();
                }
                else if (3 == e.ID)
                {
                    ShowChatBoxWuPinWindow();
                }
            };

            GameChatBoxWindow.SetContent(GameChatBoxWindow.BodyPresenter, GameChatBox);
        }
    }

    /// <span class="code-SummaryComment"><summary></span>
    /// 显示好友列表.
    /// <span class="code-SummaryComment"></summary></span>
    protected void ShowChatBoxFriendListWindow()
    {
        // Second call while the window exists closes and destroys it instead of showing it again.
        if (null != m_ChatBoxFriendListWindow)
        {
            CloseChatBoxFriendListWindow();
        }
        else
        {
            m_ChatBoxFriendListWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            m_ChatBoxFriendListWindow.Modal = false;
            InitChildWindow(m_ChatBoxFriendListWindow, GameEngine.Logic.Global.GetLang("CharBoxFriendList"));
            Root.Children.Add(m_ChatBoxFriendListWindow);
            m_ChatBoxFriendListPart = GameEngine.Logic.U3DUtils.NEW<ChatBoxFriendPart>();
            m_ChatBoxFriendListPart.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                // ID 1 is a pick. With no chat box yet, ShowGameChatBoxWindow(4, name) creates one
                // with "/name " already typed. With an existing chat box, the same text and
                // privateSayTargetName are set directly.
                if (1 == e.ID)
                {
                    if (null == GameChatBox)
                    {
                        ShowGameChatBoxWindow(4, m_ChatBoxFriendListPart.m_strSelectedFriendName);
                    }
                    else
                    {
                        GameChatBox.ChatTextBox.text = string.Format("/{0} ", m_ChatBoxFriendListPart.m_strSelectedFriendName);
                        GameChatBox.privateSayTargetName = m_ChatBoxFriendListPart.m_strSelectedFriendName;
                    }

                    // Runs after both branches and needs GameChatBox to be non-null, which the
                    // creating branch ensures. The typed text is copied to m_strPraviteName before
                    // switching to send mode 4 and refreshing.
                    GameChatBox.m_strPraviteName = GameChatBox.ChatTextBox.text;
                    GameChatBox.SetSendMode(4);
                    GameChatBox.RefreshUIState();
                    // Closing destroys the part and nulls it, so m_strSelectedFriendName has to be
                    // read before this call.
                    CloseChatBoxFriendListWindow();
                }
                else if (0 == e.ID)
                {
                    CloseChatBoxFriendListWindow();
                }
            };
            m_ChatBoxFriendListWindow.SetContent(m_ChatBoxFriendListWindow.BodyPresenter, m_ChatBoxFriendListPart, 0, 0, false);
        }
    }

    /// <span class="code-SummaryComment"><summary></span>
    /// 关闭好友列表.
    /// <span class="code-SummaryComment"></summary></span>
    protected void CloseChatBoxFriendListWindow()
    {
        // Destroys the part before hiding and removing the window, then nulls both fields; when
        // the window is already null, a call does nothing.
        if (null != m_ChatBoxFriendListWindow)
        {
            m_ChatBoxFriendListPart.Destroy();
            m_ChatBoxFriendListPart = null;
            m_ChatBoxFriendListWindow.Visibility = false;
            CloseChildWindow(m_ChatBoxFriendListWindow);
            Root.Children.Remove(m_ChatBoxFriendListWindow, true);
            m_ChatBoxFriendListWindow = null;
        }
    }

    /// <span class="code-SummaryComment"><summary></span>
    /// 显示物品.
    /// <span class="code-SummaryComment"></summary></span>
    protected void ShowChatBoxWuPinWindow()
    {
        if (null != m_ChatBoxWuPinWindow)
        {
            CloseChatBoxWuPinWindow();
        }
        else
        {
            m_ChatBoxWuPinWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            m_ChatBoxWuPinWindow.Modal = false;
            InitChildWindow(m_ChatBoxWuPinWindow, GameEngine.Logic.Global.GetLang("CharBoxWuPin"));
            Root.Children.Add(m_ChatBoxWuPinWindow);
            m_ChatBoxWuPinPart = GameEngine.Logic.U3DUtils.NEW<ChatBoxWuPinPart>();
            m_ChatBoxWuPinPart.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                if (1 == e.ID)
                {
                    // Empty titles are ignored. The title goes into the input and e.CountdownInfo
                    // into Item_EquipStr, each followed by an extra space, e.g. title "X" on empty
                    // input gives "X  ".
                    if (0 < e.Title.Length)
                    {
                        // Creating the chat box here pre-fills "/X ", so the text is non-empty and
                        // the append branch runs next, giving "/X X  ".
                        if (null == GameChatBox)
                        {
                            ShowGameChatBoxWindow(4, e.Title);
                        }
                        if (null != GameChatBox)
                        {
                            // Both branches append to Item_EquipStr in the same way; only the
                            // input differs, appended when something is typed and replaced when it
                            // is empty.
                            if (0 < GameChatBox.ChatTextBox.text.Length)
                            {
                                GameChatBox.ChatTextBox.text += string.Format("{0} ", e.Title);
                                GameChatBox.ChatTextBox.text += " ";
                                GameChatBox.Item_EquipStr += string.Format("{0} ", e.CountdownInfo);
                                GameChatBox.Item_EquipStr += " ";
                            }
                            else
                            {
                                GameChatBox.ChatTextBox.text = string.Format("{0} ", e.Title);
                                GameChatBox.ChatTextBox.text += " ";
                                GameChatBox.Item_EquipStr += string.Format("{0} ", e.CountdownInfo);
                                GameChatBox.Item_EquipStr += " ";
                            }
                        }
                    }
                }
                else if (0 == e.ID)
                {
                    CloseChatBoxWuPinWindow();
                }
            };
            m_ChatBoxWuPinWindow.SetContent(m_ChatBoxWuPinWindow.BodyPresenter, m_ChatBoxWuPinPart, 0, 0, false);
        }
    }

    /// <span class="code-SummaryComment"><summary></span>
    /// 关闭物品.
    /// <span class="code-SummaryComment"></summary></span>
    protected void CloseChatBoxWuPinWindow()
    {
        if (null != m_ChatBoxWuPinWindow)
        {
            m_ChatBoxWuPinPart.Destroy();
            m_ChatBoxWuPinPart = null;
            m_ChatBoxWuPinWindow.Visibility = false;
            CloseChildWindow(m_ChatBoxWuPinWindow);
            Root.Children.Remove(m_ChatBoxWuPinWindow, true);
            m_ChatBoxWuPinWindow = null;
        }
    }

    /// <span class="code-SummaryComment"><summary></span>
    /// 显示交互窗口.
    /// <span class="code-SummaryComment"></summary></span>
    protected void ShowInteractionWindow()
    {
        // Same toggle as the pickers: a second call closes and destroys the window.
        if (null != m_InteractionWindow)
        {
            CloseInteractionWindow();
        }
        else
        {
            m_InteractionWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            m_InteractionWindow.ModalType = GameEngine.Logic.ChildWindowModalType.TransBak;
            InitChildWindow(m_InteractionWindow, GameEngine.Logic.Global.GetLang(string.Empty));
            Root.Children.Add(m_InteractionWindow);
            m_InteractionPart = GameEngine.Logic.U3DUtils.NEW<InteractionPart>();
            m_InteractionPart.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
            {
                // The two checks are separate ifs. IDType 1 just closes. IDType 2 passes e.Title
                // to scene.DoInteractionAction before closing, so the part still exists during the
                // action.
                if (1 == e.IDType)
                {
                    CloseInteractionWindow();
                }

                if (2 == e.IDType)
                {
                    this.scene.DoInteractionAction(e.Title);
                    CloseInteractionWindow();
                }
            };
            m_InteractionWindow.SetContent(m_InteractionWindow.BodyPresenter, m_InteractionPart, 0, 0, false);
        }
    }

    /// <span class="code-SummaryComment"><summary></span>
    /// 关闭交互窗口.
    /// <span class="code-SummaryComment"></summary></span>
    protected void CloseInteractionWindow()
    {
        // Same teardown order as the picker windows: destroy the part, hide, close, remove from
        // Root, then null the field.
        if (null != m_InteractionWindow)
        {
            m_InteractionPart.Destroy();
            m_InteractionPart = null;
            m_InteractionWindow.Visibility = false;
            CloseChildWindow(m_InteractionWindow);
            Root.Children.Remove(m_InteractionWindow, true);
            m_InteractionWindow = null;
        }
    }

    /// <span class="code-SummaryComment"><summary></span>
    /// 显示测试窗口.
    /// <span class="code-SummaryComment"></summary></span>
    protected void ShowTesttWindow()
    {
        // Toggle that only hides and shows; testWindow and testPart stay set, so the part built on
        // the first call is reused.
        if (null != testWindow)
        {
            if (true == testWindow.Visibility)
            {
                testWindow.Visibility = false;
                CloseChildWindow(testWindow);                
            }
            else
            {
                testWindow.Visibility = true;
            }
        }        
        else
        {            
            testWindow = GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
            testWindow.Modal = true;
            InitChildWindow(testWindow, GameEngine.Logic.Global.GetLang("测试"));
            // The close handler returns true without clearing any field.
            testWindow.ChildWindowClose = delegate(object s, EventArgs e)
            {
                return true;
            };
            Root.Children.Add(testWindow);
            // Data is initialised before the part is set as content.
            testPart = GameEngine.Logic.U3DUtils.NEW<RoleAttributeDetailPart>();
            testPart.InitPartData();
            testWindow.SetContent(testWindow.BodyPresenter, testPart);            
        }
    }
}
