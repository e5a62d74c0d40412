using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// The app platform's SDK. Its sign-in service is not part of this program: this is a plain
/// stand-in for it, and a re-login only goes to the log.
/// </summary>
public static class PlatSDKMgr
{
    public static string Version
    {
        get { return Global.ReadXmlConfigStr(Global.NetVersionXML, "Version", "value"); }
    }

    public static void ReLogin()
    {
        Debug.Log("platform sign-in asked again");
    }
}
