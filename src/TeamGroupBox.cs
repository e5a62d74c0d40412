using AldaRix.GameEngine.SilverLight;

/// <summary>
/// The HUD's team box: how many the team is.
/// </summary>
public class TeamGroupBox : UserControl
{
    private int memberNum;

    public int MemberNum
    {
        get { return memberNum; }
        set
        {
            memberNum = value;
            (transform.Find("MemberNum") ?? AddChild<UILabel>("MemberNum").transform).GetComponent<UILabel>().text = value.ToString();
        }
    }
}
