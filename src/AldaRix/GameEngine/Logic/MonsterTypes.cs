namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Kinds of monster: a plain one is fought, CaiJi ones are gathered.
    /// </summary>
    public enum MonsterTypes
    {
        Normal = 0,
        CaiJi,
        CaiJiByTime,
    }
}
