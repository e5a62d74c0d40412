using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;

/// <summary>
/// An activity of a group: its name; lit while its tab is the one selected; pressed, it shows what
/// the activity is.
/// </summary>
public class ActiveLinkItem : UserControl
{
    public UILabel m_LbName, m_LbDesc;
    public ActiveLinkData m_ItemData;
    public int m_nTabIndex;

    public void SetActiveState()
    {
        if (null == m_ItemData)
        {
            return;
        }
        m_LbName.text = m_ItemData.Name;
        m_LbName.color = m_ItemData.Tab == m_nTabIndex ? UnityEngine.Color.green : UnityEngine.Color.white;
    }

    public void OnPressItemProc()
    {
        m_LbDesc.text = m_ItemData.Desc;
    }

    private void OnClick()
    {
        OnPressItemProc();
    }
}
