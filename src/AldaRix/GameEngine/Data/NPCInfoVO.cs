namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// An NPC of Config/NPCs.xml: its name and the Lua script of its dialog, if it has one.
    /// </summary>
    public class NPCInfoVO
    {
        public int ID;
        public string Name;
        public string LuaScriptFile;
    }
}
