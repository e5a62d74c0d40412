using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Tools;
using UnityEngine;

/// <summary>
/// Helpers for the interface.
/// </summary>
public static partial class UIHelper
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

    /// <summary>
    /// True when the role's level has reached the function's opening level (Config/GongNeng.xml);
    /// otherwise the player is told the level it opens at.
    /// </summary>
    public static bool IsGongNengOpenedOrHintAddModify(GongNengIDs id)
    {
        XElement xml = Global.LoadXml("Config/GongNeng");
        if (null != xml)
        {
            foreach (XElement item in xml.Elements("Item"))
            {
                int level = (int)item.Attribute("Level");
                if ((int)item.Attribute("ID") == (int)id && Global.Data.roleData.Level < level)
                {
                    Super.HintMainText(StringUtil.substitute(Global.GetLanguagesByName("UIHelper_GongNengOpenLevel"), level));
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Seconds as "mm:ss"; zeroText when none are left.
    /// </summary>
    public static string FormatSecsMS(long secs, string zeroText)
    {
        return secs <= 0 ? zeroText : string.Format("{0:00}:{1:00}", secs / 60, secs % 60);
    }

    /// <summary>
    /// Seconds as "hh:mm:ss"; zeroText when none are left.
    /// </summary>
    public static string FormatSecs2(long secs, string zeroText)
    {
        return secs <= 0 ? zeroText : string.Format("{0:00}:{1:00}:{2:00}", secs / 3600, secs / 60 % 60, secs % 60);
    }
}
