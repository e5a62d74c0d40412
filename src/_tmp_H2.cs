// Temporary: group H2's types until their files are written.
using AldaRix.GameEngine.SilverLight;
public class ChongzhiFanliPart : UserControl {}
public class WeiDuanHaoLiPart : UserControl {}
public class TopListPart : UserControl {}
