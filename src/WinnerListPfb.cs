using AldaRix.GameEngine.SilverLight;

/// <summary>
/// A line of the big wheel's winners: who won and what; it slides in with its TweenPosition.
/// </summary>
public class WinnerListPfb : UserControl
{
    public UILabel m_Name, m_Info;

    protected override void InitializeComponent()
    {
        gameObject.AddComponent<TweenPosition>();
    }

    public void SetWinnerInfo(string name, string info)
    {
        m_Name.text = name == info ? string.Empty : name;
        m_Info.text = info;
    }
}
