// Temporary: group H4b's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class BangHuiBagData {}
public class BangHuiDetailData {}
public class BangHuiMemberData {}
public class Brush {}
public class ChangeZwPart : UserControl {}
public class FamilyActiveBoss : UserControl {}
public class FamilyActiveNewCityWar : UserControl {}
public class FamilyActiveRedPacketPart : UserControl {}
public class FamilyBuild : UserControl {}
public class FamilyDonate : UserControl {}
public class GCheckBox : UserControl {}
public class GTextBlock : UserControl {}
public class LeagueEventPart : UserControl {}
public class ListBox : UserControl {}
public class LoadingWindow : UserControl {}
public class NewUnionBattleInfo {}
public class NewUnionBattleQueryState {}
public class NewUnionBattleTeamInfo {}
public class ObservableCollection {}
public enum OpenFamilyNewPartType { Info }
public class UnionMyRedpacketList {}
public class UnionRedpacketInfoList {}
public class ZhanMengShiJianData {}
