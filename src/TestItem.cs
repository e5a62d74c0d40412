using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// An activity group of the activity screen: a head button that folds or unfolds it and the list
/// of its activities (Config/ActiveLink.xml entries of its tab).
/// </summary>
public class TestItem : UserControl
{
    public GButton m_BtnExpend;
    public ListBox m_ChildList;
    public TestItemVO m_TestItemVO;

    /// <summary>
    /// Fills the group from the activities of its tab; it stands in Global.m_TabListItem while it lives.
    /// </summary>
    public void Init(TestItemVO vo, BaseActiveTask owner, ListBox list, Vector2 space)
    {
        m_TestItemVO = vo;
        m_BtnExpend.Text = Global.GetLanguagesByName("ActiveTaskTab_" + vo.tab);
        foreach (ActiveLinkData data in XmlParser.GetActiveLinks())
        {
            if (data.Tab == vo.tab)
            {
                ActiveLinkItem item = U3DUtils.NEW<ActiveLinkItem>();
                item.m_ItemData = data;
                m_ChildList.ItemsSource.AddNoUpdate(item);
            }
        }
        m_ChildList.transform.localPosition = new Vector3(space.x, space.y - list.ItemHeight / 2, 0f);
        Global.m_TabListItem.Add(vo);
    }

    private void OnDestroy()
    {
        Global.m_TabListItem.Remove(m_TestItemVO);
    }

    /// <summary>
    /// Shows the activities (all of them with showAll) or folds them before a button is set.
    /// </summary>
    public void RefreshShowExpend(bool showAll = false)
    {
        m_ChildList.gameObject.SetActive(showAll);
    }

    /// <summary>
    /// Folded: the button offers to unfold.
    /// </summary>
    public void SetExpendButton()
    {
        m_BtnExpend.normalSprite = "btn_expend";
        m_ChildList.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unfolded: the activities show, laid out again when layout.
    /// </summary>
    public void SetUnExpendButton(bool layout = false)
    {
        m_BtnExpend.normalSprite = "btn_unexpend";
        m_ChildList.gameObject.SetActive(true);
        if (layout)
        {
            m_ChildList.ItemsSource.DelayUpdate();
        }
    }
}
