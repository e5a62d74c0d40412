/// <summary>
/// The game's functions that open as the role grows (Config/GongNeng.xml gives each its level).
/// </summary>
public enum GongNengIDs
{
    GuaJi = 1,
    PaiHangBang = 2,
}
