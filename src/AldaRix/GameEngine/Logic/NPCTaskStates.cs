namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// An NPC's task state, as the server's int.
    /// </summary>
    public enum NPCTaskStates
    {
    }
}
