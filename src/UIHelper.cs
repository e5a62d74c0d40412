using UnityEngine;

/// <summary>
/// Helpers for the interface.
/// </summary>
public static class UIHelper
{
    /// <summary>
    /// The enabled camera that draws the layer; with depth 0 or more, only one of that depth.
    /// </summary>
    public static Camera FindCameraForLayer(int layer, int depth)
    {
        foreach (Camera camera in Object.FindObjectsOfType<Camera>())
        {
            if (camera.enabled && (camera.cullingMask & (1 << layer)) != 0 && (depth < 0 || camera.depth == depth))
                return camera;
        }
        return null;
    }
}
