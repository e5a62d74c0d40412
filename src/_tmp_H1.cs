// Temporary: group H1's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class Loader {}
namespace Server.Data { public class NPCData {} }
namespace AldaRix.GameFramework.Logic { public class ObjectClickEvent {} }
