using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The small chat box always on the HUD; its NewMessage icon shows while a private message is unread.
/// </summary>
public class ChatBoxMini : UserControl
{
    private UISprite newMessageIcon;

    protected override void InitializeComponent()
    {
        newMessageIcon = AddChild<UISprite>("NewMessage");
        newMessageIcon.spriteName = "NewMessage";
        newMessageIcon.gameObject.SetActive(false);
    }

    public bool HasNewMessage
    {
        get { return newMessageIcon.gameObject.activeSelf; }
        set { newMessageIcon.gameObject.SetActive(value); }
    }
}
