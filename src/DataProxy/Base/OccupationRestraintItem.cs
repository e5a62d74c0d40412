namespace DataProxy.Base
{
    /// <summary>
    /// The name of an occupation from a rebirth grade on.
    /// </summary>
    public class OccupationRestraintItem
    {
        public string OccupationName;
        public int ChangeLifeLev;
    }
}
