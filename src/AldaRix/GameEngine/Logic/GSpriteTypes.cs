namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The kinds of sprite in the scene. Me is the local player, the same as Leader.
    /// </summary>
    public enum GSpriteTypes
    {
        Unknown = 0,
        Leader,
        Me = Leader,
        Other,
        Monster,
        NPC,
        Pet,
        BiaoChe,
        JunQi,
        FakeRole,
    }
}
