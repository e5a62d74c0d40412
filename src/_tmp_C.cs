// Temporary: group C's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class GamePayerRolePart : UserControl {}
public enum GamePayerRolePart_PartID {}
public class JiFenHuiShouPart : UserControl {}
public class JingLingCangKuPart : UserControl {}
public class JingLingZhaoHuanPart : UserControl {}
public class PortableBagPart : UserControl {}
public class QiFuPart : UserControl {}
public class RoleAttributePart : UserControl {}
public class SkillPart : UserControl {}
public class SkillStudyPart : UserControl {}
public class YijianChushouPart : UserControl {}
public class YijianHuishouPart : UserControl {}
public class ZaDanCangKuPart : UserControl {}
public class AppErrMessagePart : UserControl {}
public class ChangeServerLinePart : UserControl {}
public class EnchaseBijouPart : UserControl {}
public class GTabControl : UserControl {}
public class MingXiangPart : UserControl {}
public class RiChangFuBenPart : UserControl {}
public class SynthesizePart : UserControl {}
public class TeamPart : UserControl {}
public class Team_Part_Request : UserControl {}
public class YabiaoPart : UserControl {}
public class Team_Part_MyTeam : UserControl {}
public class Team_Part_NearTeam : UserControl {}
public class Team_Part_NearPlayer : UserControl {}
public class TeamUIItem : UserControl {}
public class TeamGroupBox : UserControl {}
