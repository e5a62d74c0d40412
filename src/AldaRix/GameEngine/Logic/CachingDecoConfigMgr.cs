/*
 * Looks an id up by asking Global.GetGameResXml for Config/CachingDeco.xml on each call and taking
 * the first Deco whose ID matches; it returns null when the file or the element is missing.
 */
using System.Linq;
using System.Xml.Linq;
using AldaRix.GameEngine.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The kept decorations of Config/CachingDeco.xml by id.
    /// </summary>
    public static class CachingDecoConfigMgr
    {
        public static CachingDecoConfig FindConfig(int id)
        {
            XElement xml = Global.GetGameResXml("Config/CachingDeco.xml");
            XElement item = null == xml ? null : xml.Elements("Deco").FirstOrDefault(d => (int)d.Attribute("ID") == id);
            return null == item ? null : new CachingDecoConfig { ID = id, ResName = (string)item.Attribute("ResName") };
        }
    }
}
