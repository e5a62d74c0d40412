using UnityEngine;

/// <summary>
/// The role model shown in a window's 3D view; the one made last is Instance.
/// </summary>
public class Show3DRoleModel : MonoBehaviour
{
    public static Show3DRoleModel Instance;

    void Awake()
    {
        Instance = this;
    }
}
