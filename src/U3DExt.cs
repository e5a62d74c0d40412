using UnityEngine;

/// <summary>
/// Helpers on engine objects.
/// </summary>
public static class U3DExt
{
    /// <summary>
    /// The T of the object (a component or a game object), added when it has none.
    /// </summary>
    public static T SafeGetComponent<T>(this object obj) where T : Component
    {
        GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
        if (null == go)
        {
            return null;
        }
        T component = go.GetComponent<T>();
        return null != component ? component : go.AddComponent<T>();
    }
}
