// Replacement for NGUI's SpringPanel: moves its panel to the target position while enabled.
using UnityEngine;

/// <summary>Stands in for NGUI's SpringPanel: moves its panel to the target position while enabled.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    void Update() { transform.localPosition = target; enabled = false; }
}
