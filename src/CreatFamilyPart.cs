using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Tools;

/// <summary>
/// The guild page of a role without a guild: the name of a new guild and Create, which asks the
/// server to found it (NotifyCreateResult raises IDType 1 once it stands); List raises IDType 2 (the
/// guilds to apply to), Exit IDType -10.
/// </summary>
public class CreatFamilyPart : UserControl
{
    private UIInput nameInput;

    protected override void InitializeComponent()
    {
        nameInput = AddChild<UIInput>("NameInput");
        AddChild<GButton>("CreateBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e) { Create(); };
        AddButton("ListBtn", 0, 2);
        AddButton("ExitBtn", 0, -10);
    }

    public void InitPartData()
    {
        nameInput.text = string.Empty;
    }

    private void Create()
    {
        string name = nameInput.text.Trim();
        if (name.Length == 0)
        {
            Super.HintMainText(Global.GetLang("Enter the name of the guild"), 10, 3);
            return;
        }
        GameInstance.Game.SpriteCreateBangHui(name, string.Empty);
    }

    /// <summary>
    /// The server's answer to the creation: a negative code failed.
    /// </summary>
    public void NotifyCreateResult(int retCode)
    {
        if (retCode < 0)
        {
            Super.HintMainText(StringUtil.substitute(Global.GetLang("The guild could not be created ({0})"), retCode), 10, 3);
            return;
        }
        Notify(0, 1);
    }
}
