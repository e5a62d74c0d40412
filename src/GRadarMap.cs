using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The radar (the small map of the sprites round the leader): each sprite is a point object named
/// "Obj" and the sprite's name.
/// </summary>
public class GRadarMap : UserControl
{
    public void RemovePoint(GameObject point)
    {
        Object.Destroy(point);
    }
}
