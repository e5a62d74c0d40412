namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// A kept decoration of Config/CachingDeco.xml: its bundle name.
    /// </summary>
    public class CachingDecoConfig
    {
        public int ID;
        public string ResName;
    }
}
