namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The team commands that the role menus send (SpriteTeam's first argument).
    /// </summary>
    public enum TeamCmdTypes
    {
        /// <summary>
        /// The leader breaks the team up.
        /// </summary>
        Delete = 2,

        /// <summary>
        /// The leader asks the other role into the team.
        /// </summary>
        Appy = 3,

        /// <summary>
        /// The role asks to join the other role's team.
        /// </summary>
        TeamConfirm = 4,

        /// <summary>
        /// A member asks to become the leader.
        /// </summary>
        RequestLeader = 10,
    }
}
