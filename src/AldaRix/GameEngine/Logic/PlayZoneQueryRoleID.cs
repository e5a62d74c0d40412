namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// What a role ID asked for by name (SpriteQueryIDByName) is for: the answer brings it back.
    /// </summary>
    public enum PlayZoneQueryRoleID
    {
        Attrib = 0,
        Team = 1,
        Join = 2,
        Exchg = 3,
        Market = 4,
        Queen = 5,
        Prison = 6,
    }
}
