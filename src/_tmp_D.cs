// Temporary: group D's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class ChatBox : UserControl {}
public class ChatBoxFriendPart : UserControl {}
public class ChatBoxWuPinPart : UserControl {}
public class InteractionPart : UserControl {}
public class RoleAttributeDetailPart : UserControl {}
public class ChatBoxMini : UserControl {}
