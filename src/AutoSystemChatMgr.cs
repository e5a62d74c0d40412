using System.Linq;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// The lines that the system says in the chat by itself (Config/AutoSystemChat.xml).
/// </summary>
public static class AutoSystemChatMgr
{
    /// <summary>
    /// Loads the lines into Super.AutoSystemChatItemsArray; none when the file is missing.
    /// </summary>
    public static void LoadAutoSystemChatItems()
    {
        XElement xml = Global.LoadXml("Config/AutoSystemChat");
        Super.AutoSystemChatItemsArray = null == xml ? new string[0] : xml.Elements("Item").Select(item => (string)item.Attribute("Text")).ToArray();
    }
}
