// Temporary: group H3's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class GMenuPart : UserControl {}
public class GTxtMenuPart : UserControl {}
public class FriendsPart : UserControl {}
