using UnityEngine;

/// <summary>
/// What kind of device the game runs on; the server is told it with some requests.
/// </summary>
public static class SystemInformation
{
    public enum DeviceMode
    {
        PC,
        Android,
        IOS,
    }

    public static DeviceMode deviceMode
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return DeviceMode.Android;
                case RuntimePlatform.IPhonePlayer:
                    return DeviceMode.IOS;
                default:
                    return DeviceMode.PC;
            }
        }
    }
}
