using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The small chat box always on the HUD; its NewMessage icon shows while a private message is unread.
/// </summary>
public class ChatBoxMini : UserControl
{
    private UISprite newMessageIcon;

    /// <summary>
    /// The auto-fight mark: it shows whether auto fight is on.
    /// </summary>
    public UISprite GuajiIcon;

    protected override void InitializeComponent()
    {
        GuajiIcon = GuajiIcon ?? AddChild<UISprite>("GuajiIcon");
        newMessageIcon = AddChild<UISprite>("NewMessage");
        newMessageIcon.spriteName = "NewMessage";
        newMessageIcon.gameObject.SetActive(false);
    }

    public void ResetAutoFightingUI()
    {
        GuajiIcon.spriteName = AldaRix.GameEngine.Logic.Global.IsAutoFighting() ? "GuajiOn" : "GuajiOff";
    }

    public bool HasNewMessage
    {
        get { return newMessageIcon.gameObject.activeSelf; }
        set { newMessageIcon.gameObject.SetActive(value); }
    }
}
