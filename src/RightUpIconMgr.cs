using UnityEngine;

/// <summary>
/// The activity icons at the top right of the HUD: one row of them, each named after its slot
/// (RightUpIcon0, RightUpIcon2 …), that shows while IsShowAll (the HUD's switch hides the list).
/// </summary>
public class RightUpIconMgr
{
    private static RightUpIconMgr instance;

    private PlayZone hud;
    private GameObject row;
    private bool isShowAll = true;

    public static RightUpIconMgr Instance()
    {
        // One for each HUD: a new HUD's row starts shown, as its switch does.
        if (null == instance || instance.hud != PlayZone.GlobalPlayZone)
        {
            instance = new RightUpIconMgr { hud = PlayZone.GlobalPlayZone };
        }
        return instance;
    }

    public bool IsShowAll
    {
        get { return isShowAll; }
        set
        {
            isShowAll = value;
            if (null != row)
            {
                row.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Puts the icon in the row as the one of that slot; it keeps its place on the screen.
    /// </summary>
    public void AddAtPosition(GIcon icon, int slot)
    {
        if (null == row)
        {
            row = new GameObject("RightUpIcons");
            row.transform.parent = icon.transform.parent;
            row.transform.localPosition = Vector3.zero;
            row.transform.localScale = Vector3.one;
            row.SetActive(isShowAll);
        }
        icon.name = "RightUpIcon" + slot;
        icon.transform.parent = row.transform;
    }
}
