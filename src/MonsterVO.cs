/// <summary>
/// A kind of monster of Config/Monsters.xml.
/// </summary>
public class MonsterVO
{
    /// <summary>
    /// How its life bar shows: {1, x} the monster bar, {2, n} the boss bar of n bars.
    /// </summary>
    public int[] XueTiaoType;

    /// <summary>
    /// Its name.
    /// </summary>
    public string SName;
}
