using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The radar (the small map of the sprites round the leader): each sprite is a point object named
/// "Obj" and the sprite's name. It shows the map's picture (MiniMap) and name, and its buttons raise
/// DPSelectedItem with 0 mail, 1 auto play, 2 world map, 3 unstick, 5 momo, 6 settings and 7 quick
/// fight.
/// </summary>
public class GRadarMap : UserControl
{
    public ImageURL MiniMap = new ImageURL(string.Empty);

    /// <summary>
    /// How much the picture is scaled to the map; 0 until the map's size is known.
    /// </summary>
    public double ScalingX, ScalingY;

    public UILabel MapName { get; private set; }

    protected override void InitializeComponent()
    {
        MapName = AddChild<UILabel>("MapName");
        AddButton("MailBtn", 0);
        AddButton("AutoBtn", 1);
        AddButton("WorldMapBtn", 2);
        AddButton("ExceptionBtn", 3);
        AddButton("MomoBtn", 5);
        AddButton("SettingBtn", 6);
        AddButton("QuickFightBtn", 7);
    }

    public void RemovePoint(GameObject point)
    {
        Object.Destroy(point);
    }
}
