namespace AldaRix.GameEngine.Logic
{
    public partial class GData
    {
        /// <summary>
        /// The leader's name.
        /// </summary>
        public string RoleName
        {
            get { return roleData.RoleName; }
        }
    }
}
