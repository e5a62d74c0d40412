using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The root of the in-game HUD that the PlayZone parts grow on: the HUD that is up, the locked
/// target's portraits and the low-life warning.
/// </summary>
public class BasePlayZone : MonoBehaviour
{
    public static PlayZone GlobalPlayZone;

    public UserControl ObjectRoleFace, MonsterFace, BossFace;

    /// <summary>
    /// The red warning shown while the leader's life is low.
    /// </summary>
    protected GameObject RoleLowLifeWindow;

    public void HideAllFace()
    {
        foreach (UserControl face in new UserControl[] { ObjectRoleFace, MonsterFace, BossFace })
        {
            if (null != face)
                face.gameObject.SetActive(false);
        }
    }

    public void OpenRoleLowLifeWindow()
    {
        if (null == RoleLowLifeWindow)
        {
            RoleLowLifeWindow = new GameObject("RoleLowLifeWindow");
            RoleLowLifeWindow.transform.parent = transform;
        }
        RoleLowLifeWindow.SetActive(true);
    }

    public void CloseRoleLowLifeWindow()
    {
        if (null != RoleLowLifeWindow)
            RoleLowLifeWindow.SetActive(false);
    }
}
