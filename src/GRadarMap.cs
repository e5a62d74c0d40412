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

    /// <summary>
    /// The button that shows or hides the map's body, and the auto-fight mark on it.
    /// </summary>
    public GButton btnShowSwitch;
    public UISprite GaujiIcon;

    private Canvas body;

    protected override void InitializeComponent()
    {
        MapName = AddChild<UILabel>("MapName");
        body = AddChild<Canvas>("Body");
        btnShowSwitch = btnShowSwitch ?? AddChild<GButton>("btnShowSwitch");
        btnShowSwitch.MouseLeftButtonUp = delegate(object s, MouseEvent e) { BodyVisible = !BodyVisible; };
        GaujiIcon = GaujiIcon ?? AddChild<UISprite>("GaujiIcon");
        AddButton("MailBtn", 0);
        AddButton("AutoBtn", 1);
        AddButton("WorldMapBtn", 2);
        AddButton("ExceptionBtn", 3);
        AddButton("ActiveTaskBtn", 4);
        AddButton("MomoBtn", 5);
        AddButton("SettingBtn", 6);
        AddButton("QuickFightBtn", 7);
    }

    public bool BodyVisible
    {
        get { return body.Visibility; }
        set { body.Visibility = value; }
    }

    /// <summary>
    /// A point on the map for each teleport of the current map (Map/{code}.xml, Teleport elements).
    /// </summary>
    public void InitTeleport()
    {
        foreach (Transform old in body.GetComponentsInChildren<Transform>(true))
        {
            if (old.name.StartsWith("Teleport"))
            {
                Object.Destroy(old.gameObject);
            }
        }
        System.Xml.Linq.XElement map = AldaRix.GameEngine.Logic.Global.LoadXml("Map/" + AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode);
        if (null == map)
        {
            return;
        }
        foreach (System.Xml.Linq.XElement teleport in map.Elements("Teleport"))
        {
            GameObject point = new GameObject("Teleport" + (string)teleport.Attribute("ID"));
            point.transform.parent = body.transform;
            point.AddComponent<UISprite>().spriteName = "Teleport";
        }
    }

    public void RemovePoint(GameObject point)
    {
        Object.Destroy(point);
    }
}
