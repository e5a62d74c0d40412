using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The forge: its pages (strengthen, append, inherit) as tabs, the page shown and its effect, which
/// pauses while the window is hidden. Back raises ID 0 (to the main menu when opened from it), Exit
/// raises CloseCallBack.
/// </summary>
public class LianluPart : UserControl
{
    private static readonly string[] PageNames = { "Strengthen", "Append", "Inherit" };

    public DPSelectedItemEventHandler CloseCallBack;

    private UILabel pageLabel;
    private UISprite effect;

    protected override void InitializeComponent()
    {
        pageLabel = AddChild<UILabel>("Page");
        effect = AddChild<UISprite>("Effect");
        for (int i = 0; i < PageNames.Length; i++)
        {
            int page = i;
            AddChild<GButton>("PageBtn" + i).MouseLeftButtonUp = delegate(object s, MouseEvent e) { InitPartData(page); };
        }
        AddButton("BackBtn", 0);
        AddChild<GButton>("ExitBtn").MouseLeftButtonUp = delegate(object s, MouseEvent e)
        {
            if (null != CloseCallBack)
            {
                CloseCallBack(this, new DPSelectedItemEventArgs());
            }
        };
    }

    /// <summary>
    /// Shows the page (0 when out of range).
    /// </summary>
    public void InitPartData(int pageID)
    {
        int page = pageID >= 0 && pageID < PageNames.Length ? pageID : 0;
        pageLabel.text = Global.GetLang(PageNames[page]);
        effect.spriteName = "lianlu_effect" + page;
    }

    public void PauseAllEffect(bool pause)
    {
        effect.gameObject.SetActive(!pause);
    }
}
