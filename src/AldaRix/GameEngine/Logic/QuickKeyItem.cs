namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// A key of a quick-key bar: the skill on it (ID, and its MagicType of Magics.xml) and its place
    /// on the bar (Index, from 0).
    /// </summary>
    public class QuickKeyItem
    {
        public int ID;
        public int Index;
        public int MagicType;
    }
}
