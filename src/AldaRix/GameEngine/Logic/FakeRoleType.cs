namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Kinds of fake role (FakeRoleData.FakeRoleType): 1 keeps a stall, an NPC one talks like an NPC.
    /// </summary>
    public enum FakeRoleType
    {
        FAKEROLE_STALL = 1,
        FAKEROLE_NPC = 2,
    }
}
