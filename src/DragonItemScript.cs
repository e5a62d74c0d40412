using UnityEngine;

/// <summary>
/// One dragon chip slot of the dragon-egg panel.
/// </summary>
public class DragonItemScript : MonoBehaviour
{
}
