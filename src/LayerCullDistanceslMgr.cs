using UnityEngine;

/// <summary>
/// How far the camera draws each layer.
/// </summary>
public static class LayerCullDistanceslMgr
{
    public static void SetCameraLayerDistance(Camera camera, float distance)
    {
        float[] distances = new float[32];
        for (int i = 0; i < distances.Length; i++)
        {
            distances[i] = distance;
        }
        camera.layerCullDistances = distances;
    }
}
