/// <summary>
/// The activity icons at the top right of the HUD: IsShowAll says whether they are shown.
/// </summary>
public class RightUpIconMgr
{
    private static RightUpIconMgr instance;

    public bool IsShowAll = true;

    public static RightUpIconMgr Instance()
    {
        return instance ?? (instance = new RightUpIconMgr());
    }
}
