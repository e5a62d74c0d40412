// Temporary: group A's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class BossFacePart : UserControl {}
public class DBSkillBufferBox : UserControl {}
public class GIcon : UserControl {}
public class GQuickKeyBar : UserControl {}
public class MonsterFacePart : UserControl {}
public class MonsterVO : UserControl {}
public class ObjectRoleFacePart : UserControl {}
public class SwitchControl : UserControl {}
public class SystemBulletinPart : UserControl {}
public class LeaderRoleFacePart : UserControl {}
public class LeaderExperiencePart : UserControl {}
public class GameInfoBox : UserControl {}
public class CaiJiBarPart : UserControl {}
public class DBBufferBox : UserControl {}
