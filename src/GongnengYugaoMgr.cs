using System.Collections.Generic;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The functions that open as the role grows (Config/GongNeng.xml: each function's level), and the
/// preview picture that flies to the HUD when one opens.
/// </summary>
public static class GongnengYugaoMgr
{
    public static readonly GongnengYugaoImg img = new GongnengYugaoImg();

    private static Dictionary<int, int> openLevels;

    public static bool IsGongNengOpened(GongNengIDs id)
    {
        if (null == openLevels)
        {
            RefreshAllIcons(true);
        }
        int level;
        return !openLevels.TryGetValue((int)id, out level) || Global.Data.roleData.Level >= level;
    }

    /// <summary>
    /// Reads the open levels again (always, or only the first time) and sets the preview to the
    /// next function to open.
    /// </summary>
    public static void RefreshAllIcons(bool reload)
    {
        if (reload || null == openLevels)
        {
            openLevels = new Dictionary<int, int>();
            XElement xml = Global.LoadXml("Config/GongNeng");
            if (null != xml)
            {
                foreach (XElement item in xml.Elements("Item"))
                {
                    openLevels[(int)item.Attribute("ID")] = (int)item.Attribute("Level");
                }
            }
        }
        img.NextGongNengID = -1;
        int nextLevel = int.MaxValue;
        foreach (KeyValuePair<int, int> open in openLevels)
        {
            if (open.Value > Global.Data.roleData.Level && open.Value < nextLevel)
            {
                nextLevel = open.Value;
                img.NextGongNengID = open.Key;
            }
        }
    }

    /// <summary>
    /// The flying animation waits until the HUD is ready for it (img.OnUIReady).
    /// </summary>
    public static void ReadyFlyingImgAnimation(PlayZone zone, int animationID)
    {
        img.Zone = zone;
        img.AnimationID = animationID;
    }
}

/// <summary>
/// The preview picture: the next function to open, and the flying animation that waits for the HUD.
/// </summary>
public class GongnengYugaoImg
{
    public int NextGongNengID = -1;
    public PlayZone Zone;
    public int AnimationID = -1;

    /// <summary>
    /// The HUD is ready: the waiting animation plays over it.
    /// </summary>
    public void OnUIReady()
    {
        if (AnimationID < 0 || null == Zone)
        {
            return;
        }
        GameObject flying = new GameObject("FlyingImg");
        flying.transform.parent = Zone.Root.transform;
        flying.AddComponent<UISprite>().spriteName = "FlyingImg" + AnimationID;
        AnimationID = -1;
    }
}
