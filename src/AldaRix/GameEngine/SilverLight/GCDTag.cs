/*
 * Plain holder pairing an ID string with a quality string.
 */
namespace AldaRix.GameEngine.SilverLight
{
    public class GCDTag
    {
        public string MyId;
        public string Quality;

        public GCDTag()
        {
        }
    }
}
