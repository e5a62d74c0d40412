using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Scene;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The root of the in-game HUD that the PlayZone parts grow on: the HUD that is up, its canvas, the
/// open windows of each kind, the HUD's widgets and the windows' fields.
/// </summary>
public class BasePlayZone : MonoBehaviour
{
    public static PlayZone GlobalPlayZone;

    /// <summary>
    /// The HUD's canvas, and the bottom menu's buttons on it.
    /// </summary>
    public Canvas Root, BottomMenu;

    /// <summary>
    /// The world scene under the HUD.
    /// </summary>
    protected GScene scene;

    protected List<GChildWindow> ChildWindowList = new List<GChildWindow>();
    protected List<NoTitleWindow> NoTitleWindowList = new List<NoTitleWindow>();
    protected List<NoBorderWindow> NoBorderWindowList = new List<NoBorderWindow>();
    protected List<GBitmapWindow> BitmapWindowList = new List<GBitmapWindow>();

    #region HUD

    protected ObjectRoleFacePart ObjectRoleFace;
    protected MonsterFacePart MonsterFace;
    protected BossFacePart BossFace;

    /// <summary>
    /// The locked target that the portraits show.
    /// </summary>
    protected int objectFaceID = -1;
    protected GSpriteTypes ObjectFaceType = GSpriteTypes.Unknown;
    protected OtherFaceTypes OtherFaceType = OtherFaceTypes.None;

    /// <summary>
    /// The widgets the HUD's layout holds.
    /// </summary>
    public LeaderRoleFacePart LeaderRoleFace;
    public LeaderExperiencePart LeaderExperience;
    public GameInfoBox GameInfobox;
    public CaiJiBarPart caijiBar;
    public TeamGroupBox GameTeamGroupBox;

    /// <summary>
    /// The bar with the current line: pressing it opens the change-line window.
    /// </summary>
    public GButton GameChangeLineBar;

    /// <summary>
    /// The widgets the HUD makes itself when it starts.
    /// </summary>
    protected GRadarMap RadarMap;
    protected GQuickKeyBar MainQuickBar;
    protected ChatBox GameChatBox;
    protected DBBufferBox BufferBox;
    protected DBSkillBufferBox SkillBufferBox;
    protected SystemBulletinPart SystemBulletinWindow;
    protected SwitchControl SwitchChatBox, SwitchGameInfoBox, SwitchBufferBox, MySwitchBufferBox;
    protected GIcon BaodianIcon;

    /// <summary>
    /// The red warning shown while the leader's life is low.
    /// </summary>
    protected GameObject RoleLowLifeWindow;

    #endregion HUD

    #region windows

    protected GChildWindow m_GonggaoWindow, m_BaodianGuideWindow, m_MeiRiBiZuoWindow, BaodianWindow, LianzhiWindow, SkipWindow;
    protected GonggaoPart m_GonggaoPart;
    protected BaodianGuidePart m_BaodianGuidePart;
    protected MeiRiBiZuoPart m_MeiRiBiZuoPart;
    protected BaoDianPart baodianPart;
    protected LianzhiPart lianzhiPart;
    protected SkipPart skipPart;

    /// <summary>
    /// Which activity pages the notice opens when it closes: a '1' at 1 or 2.
    /// </summary>
    protected string showPages = "000";

    protected GChildWindow dingWeiWindow;
    protected UserControl dingWeiPart;

    protected GChildWindow ZhuangBeiChuanChengWindow, ShiLianTaWindow, ForgeWindow, SubForgeWindow, HunQiHuiShouWindow, HuiZhangHuiShouWindow, DuiHuanWindow, EnhanceWindow;
    protected ZhuangBeiChuanChengPart zhuangBeiChuanChengPart;
    protected ShiLianTaPart shiLianTaPart;
    protected ForgePart forgePart;
    protected SubForgePart MySubForgePart;
    protected HunQiHuiShouPart hunQiHuiShouPart;
    protected HuiZhangHuiShouPart huiZhangHuiShouPart;
    protected DuiHuanPart duiHuanPart;
    protected UserControl enhancePart;

    /// <summary>
    /// When the forge windows were hidden: they show again a second later.
    /// </summary>
    protected double HideForgeWindowTicks, HideSubForgeWindowTicks;

    protected GChildWindow YabiaoWindow, ToubaoWindow, RepetitionWindow, AutoPlayWindow, SyntesizeWindow, AppErrMessageWindow, EnchaseBijouWindow, TeamWindow, teamRequestWindow, ChangeServerLineWindow, MarkWindow;
    protected YabiaoPart yabiaoPart;
    protected UserControl toubaoPart;
    protected RiChangFuBenPart repetitionPart;
    protected AutoPartGuaJiSet autoPart;
    protected MingXiangPart mingXiangPart;
    protected SynthesizePart synthesizePart;
    protected AppErrMessagePart appErrMessagePart;
    protected EnchaseBijouPart enchasePart;
    protected TeamPart teamPart;
    protected Team_Part_MyTeam team_Part_MyTeam;
    protected Team_Part_NearTeam team_Part_NearTeam;
    protected Team_Part_NearPlayer team_Part_NearPlayer;
    protected Team_Part_Request team_Part_Request;
    protected ChangeServerLinePart changeServerLinePart;
    protected UserControl markStallListPart, markItemListPart;

    protected FriendsPart friendsPart;
    protected TopListPart topListPart;

    protected GChildWindow GameChatBoxWindow, m_ChatBoxFriendListWindow, m_ChatBoxWuPinWindow, m_InteractionWindow, testWindow;
    protected ChatBoxFriendPart m_ChatBoxFriendListPart;
    protected ChatBoxWuPinPart m_ChatBoxWuPinPart;
    protected InteractionPart m_InteractionPart;
    protected RoleAttributeDetailPart testPart;

    /// <summary>
    /// The small chat box always on the HUD.
    /// </summary>
    public ChatBoxMini GameChatBoxMini;

    #endregion windows

    /// <summary>
    /// A talk with an NPC starts: the dialog in sight is the only one.
    /// </summary>
    protected virtual void StartTalk(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// A talk with an NPC is over.
    /// </summary>
    protected virtual void CompleteTalk(object sender, System.EventArgs e)
    {
    }

    public void OpenRoleLowLifeWindow()
    {
        if (null == RoleLowLifeWindow)
        {
            RoleLowLifeWindow = new GameObject("RoleLowLifeWindow");
            RoleLowLifeWindow.transform.parent = Root.transform;
        }
        RoleLowLifeWindow.SetActive(true);
    }

    public void CloseRoleLowLifeWindow()
    {
        if (null != RoleLowLifeWindow)
        {
            RoleLowLifeWindow.SetActive(false);
        }
    }

    public void HideAllFace()
    {
        foreach (UserControl face in new UserControl[] { ObjectRoleFace, MonsterFace, BossFace })
        {
            if (null != face)
            {
                face.Visibility = false;
            }
        }
    }
}
