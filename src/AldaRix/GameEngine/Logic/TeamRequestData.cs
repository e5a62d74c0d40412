namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// A team request waiting for an answer: TeamCmd 4 is an invitation from the role, any other an
    /// application to the role's team.
    /// </summary>
    public class TeamRequestData
    {
        public int OtherRoleID;
        public string OtherRoleName;
        public int TeamCmd;
    }
}
