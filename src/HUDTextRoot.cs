using UnityEngine;

/// <summary>
/// The root of the floating texts over the scene (damage numbers and the like).
/// </summary>
public static class HUDTextRoot
{
    private static GameObject root;

    public static GameObject go
    {
        get { return root != null ? root : (root = new GameObject("HUDTextRoot")); }
    }
}
