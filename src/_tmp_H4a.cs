// Temporary: group H4a's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class CreatFamilyPart : UserControl {}
public class FamilyActiveCityWarBoxMini : UserControl {}
public class FamilyHangChengPart : UserControl {}
public class FamilyLingdiPart : UserControl {}
public class FamilyListPart : UserControl {}
public class FamilyPart : UserControl {}
public class FamilyRedPacketGetPart : UserControl {}
public class FamilyRequestPart : UserControl {}
public class LianluPart : UserControl {}
public class ZhengDuoGuizePart : UserControl {}
