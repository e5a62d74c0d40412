using UnityEngine;

/// <summary>
/// An effect's player on a decoration: TimeTotal is how long the effect plays, in seconds.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public float TimeTotal;
}
