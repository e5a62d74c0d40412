/// <summary>
/// The page the guild window opens on. The activity pages are the tab IDs of
/// Config/ZhanMengHuoDongTab.Xml; Donate opens the donate window over the info page.
/// </summary>
public enum OpenFamilyNewPartType
{
    Info = 0,
    Boss = 1,
    CityWar = 2,
    RedPacket = 3,
    Donate = 4,
}
