using UnityEngine;

/// <summary>
/// A role model shown in a window's own 3D view, apart from the shared Show3DRoleModel.
/// </summary>
public class Show3DRoleModelNoStatic : MonoBehaviour
{
}
