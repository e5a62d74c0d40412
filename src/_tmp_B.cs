// Temporary: group B's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class BaodianGuidePart : UserControl { public enum GuideType {} }
public class BaoDianPart : UserControl {}
public class DuiHuanPart : UserControl {}
public class ForgePart : UserControl {}
public class GonggaoPart : UserControl {}
public class HuiZhangHuiShouPart : UserControl {}
public class HunQiHuiShouPart : UserControl {}
public class LianzhiPart : UserControl {}
public class MeiRiBiZuoPart : UserControl {}
public class ShiLianTaPart : UserControl {}
public class SkipPart : UserControl {}
public class SubForgePart : UserControl {}
public class ZhuangBeiChuanChengPart : UserControl {}
public class BianQiangPart : UserControl {}
