/*
 * Routes guide-step requests to the user interface. DoAction takes a numeric step id and an
 * optional param. It either drives the mini task box or looks the id up in one large switch. Most
 * cases find a part field or a framework mediator, check it for null, and call ShowHelpAnim on it
 * with a step code. Other cases click an NPC, show or hide guide text through SystemHelpPart,
 * toggle a group of HUD pieces, or spawn a decoration whose destruction is reported back to
 * SystemHelpMgr. Cases keep no state between calls. Any ordering comes from the caller sending ids
 * in sequence, such as opening a panel with one id and then pointing at its controls with the
 * next.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameFramework.Logic;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Ids with no matching case do nothing. In most cases param is passed through as the second
    /// ShowHelpAnim argument, but many cases ignore it and pass a fixed 1 instead. The method ends
    /// by returning this for every id, so the caller cannot tell from the result whether any part
    /// reacted.
    /// </summary>
    public object DoAction(int id, int param)
    {
        // This range check runs before the switch, so ids 10000 to 10999 never reach the case
        // table. For example, id 10500 with param 1 plays task box step 1 and then calls
        // GlobalPlayZone.FindTask. With param 0 it only plays the animation. Id 11000 fails the
        // strict upper bound and goes to the switch, where it has its own case.
        if (id >= 10000 && id < 11000)
        {
            // A missing task box only skips the animation. The FindTask call below does not depend
            // on it and still runs when param is positive.
            if (null != GameTaskBoxMini)
                GameTaskBoxMini.ShowHelpAnim(1, 1);
            // Zero and negative params both count as "no search".
            if (param > 0)
                GlobalPlayZone.FindTask();
        }
        else
        {
            // All three lookups run on every call outside the task range, before the switch and
            // even for ids that use none of them. Because of the as casts, each local is null when
            // no mediator of that type is registered.
            GameMainMenuMediator gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
            ConvertMediator convertMediator = Facade.GetInstance().getMediatorByType(typeof(ConvertMediator)) as ConvertMediator;
            // Only cases 188 to 190 read this local, and they call it without a null check. Those
            // steps therefore need the mediator to be open before they are sent.
            OccupationRestraintPicMediator mOccupationConfrontPic = Facade.GetInstance().getMediatorByType(typeof(OccupationRestraintPicMediator)) as OccupationRestraintPicMediator;

            // Several ids share one label when they drive the same target and step. When a part is
            // absent, its step passes silently instead of raising an error.
            switch (id)
            {
                // These fourteen ids all send step 0 with the caller's param to the leader face.
                // Cases 145 and 148 do the same thing under their own labels.
                case 14:
                case 18:
                case 28:
                case 36:
                case 46:
                case 122:
                case 160:
                case 200:
                case 260:
                case 270:
                case 300:
                case 310:
                case 320:
                case 330:
                    if (null != LeaderRoleFace)
                        LeaderRoleFace.ShowHelpAnim(0, param);
                    break;
                case 15:
                case 29:
                case 311:
                    // If the menu mediator is not registered, OpenMediator creates it and the
                    // lookup runs again to fetch the new instance. The ShowHelpAnim call after the
                    // block has no null check, so it relies on OpenMediator registering the
                    // mediator synchronously. The same open-if-missing shape repeats for ids 19,
                    // 37, 123, 146, 161, 201, 261, 321, 331 and 351 with different menu steps, and
                    // for ConvertMediator at 352.
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    // Ids 15, 29 and 311 all ask the menu for step 2.
                    gameMainMenuMediator.ShowHelpAnim(2, param);
                    break;
                case 16:
                    // The sound is requested before the null check, so it plays even when
                    // lianluPart is absent. The two flags are passed through unchanged.
                    Super.PlayYinDaoSound("qianghua1.mp3", true, false);
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(1, param);
                    break;
                // Ids 16 and 17 send steps 1 and 2 to lianluPart. Case 313 later reuses step 1.
                case 17:
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(2, param);
                    break;
                case 19:
                case 301:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    // Ids 19 and 301 share menu step 1.
                    gameMainMenuMediator.ShowHelpAnim(1, param);
                    break;
                // The param is ignored here and a fixed 1 is sent.
                case 20:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(0, 1);
                    break;
                case 21:
                    // GGoodTipsPart is reached through the static GTipServiceEx, not through a
                    // field of this zone. Case 103 uses the same target with step 1.
                    if (null != GTipServiceEx.GGoodTipsPart)
                        GTipServiceEx.GGoodTipsPart.ShowHelpAnim(0, param);
                    break;
                case 22:
                    // Only the NPC click is issued. The dialog highlight comes from a later id
                    // such as 23.
                    ClickNPC(116);
                    break;
                case 23:
                    if (null != NpcDialogPart)
                        NpcDialogPart.ShowHelpAnim(0, param);
                    break;
                case 24:
                    if (null != zhuanZhiPart)
                        zhuanZhiPart.ShowHelpAnim(0, param);
                    break;
                case 25:
                    if (null != RadarMap)
                        RadarMap.ShowHelpAnim(0, param);
                    break;
                // Subtracting 26 maps id 26 to step 0 and id 27 to step 1. Both ids must stay on
                // this label for the arithmetic to hold.
                case 26:
                case 27:
                    if (null != worldNavigationPart)
                        worldNavigationPart.ShowHelpAnim(id - 26, param);
                    break;
                // Subtracting 30 maps ids 30, 31 and 32 to lianluPart steps 0, 1 and 2.
                case 30:
                case 31:
                case 32:
                    // Only id 31 plays the sound, and it does so before the animation is
                    // requested.
                    if (id == 31)
                        Super.PlayYinDaoSound("zhuijia1.mp3", true, false);
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(id - 30, param);
                    break;
                case 37:
                case 47:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    // Ids 37, 47, 261 and 271 all ask the menu for step 3.
                    gameMainMenuMediator.ShowHelpAnim(3, param);
                    break;
                // Cases 38, 39, 40, 41/49, 48, 262/273, 263/274 and 272 all target synthesizePart,
                // each with its own step code passed through unchanged.
                case 38:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(2, param);
                    break;
                case 39:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(200, param);
                    break;
                case 40:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(300, param);
                    break;
                case 41:
                case 49:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(1000, param);
                    break;
                case 42:
                    // The hint text is looked up by language key and shown with 3 as its last
                    // argument. The NPC click follows, so the hint is up before the click is
                    // issued. Cases 134 and 140 click the same NPC without any hint.
                    SystemHelpPart.ShowHintTextNoTarget(true, Global.GetLanguagesByName("PlayZone_Wizard_qgszy"), 3);
                    ClickNPC(101);
                    break;
                case 43:
                    if (null != NpcDialogPart)
                        NpcDialogPart.ShowHelpAnim(0, param);
                    break;
                // Subtracting 44 maps ids 44 and 45 to steps 0 and 1. Cases 136 and 137 send the
                // same two steps under their own ids, and case 138 sends 10000.
                case 44:
                case 45:
                    if (null != jiFenHuiShouPart)
                        jiFenHuiShouPart.ShowHelpAnim(id - 44, param);
                    break;
                case 48:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(1, param);
                    break;
                case 54:
                    // Case 54 shows its hint first, then makes the UI visible with
                    // SetUIVisible(true), and only then points at the task box. This order means
                    // the target has been made visible before the animation request reaches it.
                    SystemHelpPart.ShowHintTextNoTarget(true, Global.GetLanguagesByName("PlayZone_Wizard_qgsrc"), 3);
                    SetUIVisible(true);
                    if (null != GameTaskBoxMini)
                        GameTaskBoxMini.ShowHelpAnim(0, param);
                    break;
                case 55:
                    // Case 55 sends 1000 to the same task box that case 54 addressed with step 0.
                    if (null != GameTaskBoxMini)
                        GameTaskBoxMini.ShowHelpAnim(1000, param);
                    break;
                case 60:
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(3, param);
                    break;
                case 100:
                    // The NPC is clicked only for a positive param. Zero or a negative param
                    // leaves this case with no effect.
                    if (param > 0)
                        ClickNPC(100);
                    break;
                case 101:
                    // Cases 101, 102, 103, 104, 107, 108 and 110 all ignore param and send a fixed
                    // 1 to their part.
                    if (null != NpcDialogPart)
                        NpcDialogPart.ShowHelpAnim(1, 1);
                    break;
                case 102:
                    if (null != NpcSalePart)
                        NpcSalePart.ShowHelpAnim(0, 1);
                    break;
                case 103:
                    if (null != GTipServiceEx.GGoodTipsPart)
                        GTipServiceEx.GGoodTipsPart.ShowHelpAnim(1, 1);
                    break;
                case 104:
                    if (null != NpcSalePart)
                        NpcSalePart.ShowHelpAnim(10000, 1);
                    break;
                case 106:
                    // The guide clicks NPC 105, while the case label itself is 106.
                    ClickNPC(105);
                    break;
                case 107:
                    if (null != NpcDialogPart)
                        NpcDialogPart.ShowHelpAnim(0, 1);
                    break;
                case 108:
                    if (null != portableBagPart)
                        portableBagPart.ShowHelpAnim(0, 1);
                    break;
                case 110:
                    if (null != portableBagPart)
                        portableBagPart.ShowHelpAnim(10000, 1);
                    break;
                case 111:
                    // The mask is set on the top box's QiFuIcon. new UnityEngine.Vector4() has all
                    // four components zero. Nothing happens when the top box is absent.
                    if (null != GameTopIconBox)
                        SystemHelpPart.SetMask(GameTopIconBox.QiFuIcon, new UnityEngine.Vector4());
                    break;
                case 112:
                    // With else-if, qiFuPart is addressed only when zaDanPart is null, so at most
                    // one of the two animates. Case 114 follows the same rule. Cases 117, 119 and
                    // 120 instead check each part on its own, so both animate when both exist.
                    if (null != zaDanPart)
                        zaDanPart.ShowHelpAnim(0, 1);
                    else if (null != qiFuPart)
                        qiFuPart.ShowHelpAnim(0, 1);
                    break;
                case 113:
                    // Both the qiFu part and its nested QiFuGiftsPart must exist. If either is
                    // missing, the step is skipped.
                    if (null != qiFuPart && null != qiFuPart.QiFuGiftsPart)
                        qiFuPart.QiFuGiftsPart.ShowHelpAnim(0, 1);
                    break;
                case 114:
                    if (null != zaDanPart)
                        zaDanPart.ShowHelpAnim(1, 1);
                    else if (null != qiFuPart)
                        qiFuPart.ShowHelpAnim(1, 1);
                    break;
                case 115:
                    if (null != zadancangkuPart)
                        zadancangkuPart.ShowHelpAnim(0, 1);
                    break;
                case 116:
                    if (null != zadancangkuPart)
                        zadancangkuPart.ShowHelpAnim(10000, 1);
                    break;
                case 117:
                    // Both parts receive step 10000 independently here, unlike the else-if in
                    // cases 112 and 114.
                    if (null != zaDanPart)
                        zaDanPart.ShowHelpAnim(10000, 1);
                    if (null != qiFuPart)
                        qiFuPart.ShowHelpAnim(10000, 1);
                    break;
                case 118:
                    // This works like case 111, but the mask goes on the control bar's
                    // BaoxiangIcon.
                    if (null != GameCtrlBar)
                        SystemHelpPart.SetMask(GameCtrlBar.BaoxiangIcon, new UnityEngine.Vector4());
                    break;
                case 119:
                    if (null != zaDanPart)
                        zaDanPart.ShowHelpAnim(0, 1);
                    if (null != qiFuPart)
                        qiFuPart.ShowHelpAnim(0, 1);
                    break;
                case 120:
                    if (null != zaDanPart)
                        zaDanPart.ShowHelpAnim(1, 1);
                    if (null != qiFuPart)
                        qiFuPart.ShowHelpAnim(1, 1);
                    break;
                case 123:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    // The param is ignored and menu step 4 is always sent with 1.
                    gameMainMenuMediator.ShowHelpAnim(4, 1);
                    break;
                case 124:
                    // Ids 124 to 128 walk friendsPart through steps 0, 1000, 1001, 1100 and 10000,
                    // always with a fixed 1.
                    if (null != friendsPart)
                        friendsPart.ShowHelpAnim(0, 1);
                    break;
                case 125:
                    if (null != friendsPart)
                        friendsPart.ShowHelpAnim(1000, 1);
                    break;
                case 126:
                    if (null != friendsPart)
                        friendsPart.ShowHelpAnim(1001, 1);
                    break;
                case 127:
                    if (null != friendsPart)
                        friendsPart.ShowHelpAnim(1100, 1);
                    break;
                case 128:
                    if (null != friendsPart)
                        friendsPart.ShowHelpAnim(10000, 1);
                    break;
                case 130:
                    if (null != RadarMap)
                        RadarMap.ShowHelpAnim(1, 1);
                    break;
                case 131:
                case 132:
                    // Subtracting 131 maps ids 131 and 132 to autoPart steps 0 and 1, with the
                    // caller's param passed through.
                    if (null != autoPart)
                        autoPart.ShowHelpAnim(id - 131, param);
                    break;
                case 134:
                    ClickNPC(101);
                    break;
                case 135:
                    if (null != NpcDialogPart)
                        NpcDialogPart.ShowHelpAnim(0, param);
                    break;
                case 136:
                    if (null != jiFenHuiShouPart)
                        jiFenHuiShouPart.ShowHelpAnim(0, param);
                    break;
                case 137:
                    if (null != jiFenHuiShouPart)
                        jiFenHuiShouPart.ShowHelpAnim(1, param);
                    break;
                case 138:
                    if (null != jiFenHuiShouPart)
                        jiFenHuiShouPart.ShowHelpAnim(10000, param);
                    break;
                case 140:
                    ClickNPC(101);
                    break;
                case 141:
                    if (null != NpcDialogPart)
                        NpcDialogPart.ShowHelpAnim(1, param);
                    break;
                case 142:
                    // muduiHuanPart receives step 0 for id 142 and step 10000 for id 143.
                    if (null != muduiHuanPart)
                        muduiHuanPart.ShowHelpAnim(0, param);
                    break;
                case 143:
                    if (null != muduiHuanPart)
                        muduiHuanPart.ShowHelpAnim(10000, param);
                    break;
                case 145:
                    if (null != LeaderRoleFace)
                        LeaderRoleFace.ShowHelpAnim(0, param);
                    break;
                case 146:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    gameMainMenuMediator.ShowHelpAnim(6, param);
                    break;
                case 147:
                    if (null != topListPart)
                        topListPart.ShowHelpAnim(0, param);
                    break;
                case 148:
                    if (null != LeaderRoleFace)
                        LeaderRoleFace.ShowHelpAnim(0, param);
                    break;
                case 149:
                    // The top icon box gets step 11 with a fixed 1. Ids 180 and 208 send step 12
                    // to the same box.
                    if (null != GameTopIconBox)
                        GameTopIconBox.ShowHelpAnim(11, 1);
                    break;
                case 150:
                    if (null != _ActivityPart)
                        _ActivityPart.ShowHelpAnim(0, param);
                    break;
                case 161:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    gameMainMenuMediator.ShowHelpAnim(8, param);
                    break;
                case 162:
                    if (null != m_ArenaPart)
                        m_ArenaPart.ShowHelpAnim(0, param);
                    break;
                case 170:
                    if (null != GameCtrlBar)
                        GameCtrlBar.ShowHelpAnim(1000, 1);
                    break;
                case 171:
                    // This reaches SkillSelectPart through its static _Instance rather than a
                    // field of this zone. The step is skipped when no instance is set.
                    if (null != SkillSelectPart._Instance)
                        SkillSelectPart._Instance.ShowHelpAnim(0, param);
                    break;
                case 180:
                case 208:
                    if (null != GameTopIconBox)
                        GameTopIconBox.ShowHelpAnim(12, 1);
                    break;
                case 181:
                    // Ids 150, 181, 182 and 209 drive _ActivityPart with steps 0, 1, 1001 and 2,
                    // passing param through.
                    if (null != _ActivityPart)
                        _ActivityPart.ShowHelpAnim(1, param);
                    break;
                case 182:
                    if (null != _ActivityPart)
                        _ActivityPart.ShowHelpAnim(1001, param);
                    break;
                case 183:
                    if (null != jingYanFuBenDetailPart)
                        jingYanFuBenDetailPart.ShowHelpAnim(0, param);
                    break;
                case 185:
                    // Case 185 opens the zhuanSheng part by passing -1 and then hides the skip
                    // control. Later ids 187 and 191 to 196 drive that part with steps 1 to 7 and
                    // need it to exist. Otherwise their null checks skip them.
                    GlobalPlayZone.ShowZhuanShengPart(-1);
                    SystemHelpPart.HideSkip();
                    break;
                case 186:
                    if (null != NpcDialogPart)
                        NpcDialogPart.ShowHelpAnim(0, param);
                    break;
                case 187:
                    if (null != zhuanShengPart)
                        zhuanShengPart.ShowHelpAnim(1, param);
                    break;
                case 188:
                    // Guide text is shown with true, a language key and 10000 before the animation
                    // is requested. Cases 191, 193, 194 and 352 use the same pattern with their
                    // own keys.
                    SystemHelpPart.ShowGuideTextNoTarget(true, Global.GetLanguagesByName("PlayZone_Wizard_zyzzs"), 10000);
                    // mOccupationConfrontPic is dereferenced without a null check in cases 188,
                    // 189 and 190. It must already be registered when these ids arrive.
                    mOccupationConfrontPic.ShowHelpAnim(0, 1);
                    break;
                case 189:
                    mOccupationConfrontPic.ShowHelpAnim(1, 1);
                    break;
                case 190:
                    // Passing false with null text and 3 is the form these cases use to take the
                    // guide text down before the next animation. Cases 192 and 195 do the same.
                    SystemHelpPart.ShowGuideTextNoTarget(false, null, 3);
                    mOccupationConfrontPic.ShowHelpAnim(2, 1);
                    break;
                case 191:
                    SystemHelpPart.ShowGuideTextNoTarget(true, Global.GetLanguagesByName("PlayZone_Wizard_jsddydzz"), 10000);
                    if (null != zhuanShengPart)
                        zhuanShengPart.ShowHelpAnim(2, param);
                    break;
                case 192:
                    SystemHelpPart.ShowGuideTextNoTarget(false, null, 3);
                    if (null != zhuanShengPart)
                        zhuanShengPart.ShowHelpAnim(3, param);
                    break;
                case 193:
                    SystemHelpPart.ShowGuideTextNoTarget(true, Global.GetLanguagesByName("PlayZone_Wizard_pvpzy"), 10000);
                    if (null != zhuanShengPart)
                        zhuanShengPart.ShowHelpAnim(4, param);
                    break;
                case 194:
                    SystemHelpPart.ShowGuideTextNoTarget(true, Global.GetLanguagesByName("PlayZone_Wizard_zzmf"), 10000);
                    if (null != zhuanShengPart)
                        zhuanShengPart.ShowHelpAnim(5, param);
                    break;
                case 195:
                    SystemHelpPart.ShowGuideTextNoTarget(false, null, 3);
                    if (null != zhuanShengPart)
                        zhuanShengPart.ShowHelpAnim(6, param);
                    break;
                case 196:
                    if (null != zhuanShengPart)
                        zhuanShengPart.ShowHelpAnim(7, param);
                    break;
                case 201:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    gameMainMenuMediator.ShowHelpAnim(13, param);
                    break;
                case 202:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(4001, 1);
                    break;
                case 203:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(1000, 1);
                    break;
                case 204:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(1001, 1);
                    break;
                case 205:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(10000, 1);
                    break;
                case 209:
                    if (null != _ActivityPart)
                        _ActivityPart.ShowHelpAnim(2, param);
                    break;
                case 210:
                    if (null != _ActivityPart && null != _ActivityPart._PaTaFuBen)
                        SystemHelpPart.SetMask(_ActivityPart._PaTaFuBen.BtnTiaozhan, new UnityEngine.Vector4());
                    break;
                case 220:
                    // Ids 220, 230 and 240 pass a flag and a number straight to
                    // ShowActivityWindow, giving (false, 200), (true, 700) and (false, 100).
                    ShowActivityWindow(false, 200);
                    break;
                case 230:
                    ShowActivityWindow(true, 700);
                    break;
                case 240:
                    ShowActivityWindow(false, 100);
                    break;
                case 241:
                    if (null != _ActivityPart && null != _ActivityPart._JingYanFuBen)
                        _ActivityPart.ShowHelpAnim(1002, 1);
                    break;
                case 242:
                    if (null != jingYanFuBenDetailPart)
                        jingYanFuBenDetailPart.ShowHelpAnim(0, 1);
                    break;
                case 250:
                    if (null != GameChatBoxMini)
                        SystemHelpPart.SetMask(GameChatBoxMini.GuajiIcon, new UnityEngine.Vector4());
                    break;
                case 261:
                case 271:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    gameMainMenuMediator.ShowHelpAnim(3, param);
                    break;
                case 262:
                case 273:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(1000, param);
                    break;
                case 263:
                case 274:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(1001, param);
                    break;
                case 272:
                    if (null != synthesizePart)
                        synthesizePart.ShowHelpAnim(101, param);
                    break;
                case 302:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(2001, 1);
                    break;
                case 303:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(2002, 1);
                    break;
                case 304:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(10000, 1);
                    break;
                case 312:
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(4, param);
                    break;
                case 313:
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(1, param);
                    break;
                case 314:
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(5, param);
                    break;
                case 315:
                    if (null != lianluPart)
                        lianluPart.ShowHelpAnim(6, param);
                    break;
                case 321:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    gameMainMenuMediator.ShowHelpAnim(11, param);
                    break;
                case 322:
                    if (null != lianzhiPart)
                        lianzhiPart.ShowHelpAnim(1, param);
                    break;
                case 323:
                    if (null != lianzhiPart)
                        lianzhiPart.ShowHelpAnim(2, param);
                    break;
                case 324:
                    if (null != lianzhiPart)
                        lianzhiPart.ShowHelpAnim(3, param);
                    break;
                case 331:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    gameMainMenuMediator.ShowHelpAnim(12, param);
                    break;
                case 332:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(3000, 1);
                    break;
                case 333:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(3001, 1);
                    break;
                case 334:
                    if (null != gamePayerRolePart)
                        gamePayerRolePart.ShowHelpAnim(10000, 1);
                    break;
                case 351:
                    if (gameMainMenuMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<GameMainMenuMediator>();
                        gameMainMenuMediator = Facade.GetInstance().getMediatorByType(typeof(GameMainMenuMediator)) as GameMainMenuMediator;
                    }
                    gameMainMenuMediator.ShowHelpAnim(14, param);
                    break;
                case 352:
                    if (convertMediator == null)
                    {
                        Facade.GetInstance().OpenMediator<ConvertMediator>();
                        convertMediator = Facade.GetInstance().getMediatorByType(typeof(ConvertMediator)) as ConvertMediator;
                    }
                    // The convert mediator's animation runs first, and the guide text is shown
                    // after it. This is the reverse of the text-then-animation order in cases 188
                    // to 194.
                    convertMediator.ShowHelpAnim(0, param);
                    SystemHelpPart.ShowGuideTextNoTarget(true, Global.GetLanguagesByName("PlayZone_Wizard_jjkyyydh"), 10000);
                    break;
                case 1000:
                    if (null != LeaderRoleFace)
                        LeaderRoleFace.ShowHelpAnim(1,1);
                    break;
                case 1002:
                    {
                        // Cases 1002 and 2000 are mirror blocks that differ only in this flag:
                        // false hides and true restores. A HUD piece added to one block must also
                        // be added to the other, or a hide followed by a restore leaves it in the
                        // wrong state. The braces scope the local so both cases can declare
                        // mVisibility.
                        bool mVisibility = false;
                        if (null != GameTopIconBox)
                            GameTopIconBox.Visibility = mVisibility;

                        if (null != BufferBoxMini)
                            BufferBoxMini.Visibility = mVisibility;

                        if (null != GameTeamGroupBox)
                            GameTeamGroupBox.Visibility = mVisibility;

                        if (null != RadarMap)
                        {
                            // For the radar and the leader face, only one child object is
                            // switched. U3DUtils.EnableCollider is called on the part's game
                            // object with the same flag, and the part's own visibility is left
                            // alone.
                            RadarMap.btnShowSwitch.gameObject.SetActive(mVisibility);
                            U3DUtils.EnableCollider(RadarMap.gameObject, mVisibility);
                        }

                        if (null != LeaderRoleFace)
                        {
                            LeaderRoleFace.PKMode.gameObject.SetActive(mVisibility);
                            U3DUtils.EnableCollider(LeaderRoleFace.gameObject, mVisibility);
                        }
                        if (null != GameChatBoxMini)
                            GameChatBoxMini.Visibility = mVisibility;
                        if (null != GameCtrlBar)
                        {
                            GameCtrlBar.Visibility = mVisibility;
                            // The control bar also receives the flag through
                            // FreshPlayerHideMoreIcon, after its Visibility has been set.
                            GameCtrlBar.FreshPlayerHideMoreIcon(mVisibility);
                        }
                        break;
                    }
                case 1008:
                    if (null != GameCtrlBar)
                    {
                        // Visibility is set first, and then ShowHelpAnim is called with -1 and 0.
                        GameCtrlBar.Visibility = true;
                        GameCtrlBar.ShowHelpAnim(-1, 0);
                    }
                    break;
                case 1013:
                case 1014:
                    if (null != GameTaskBoxMini)
                        GameTaskBoxMini.ShowHelpAnim(1, 1);
                    break;
                case 1015:
                    if (null != GameTaskBoxMini)
                        GameTaskBoxMini.ShowHelpAnim(1, 0);
                    if (null != GameCtrlBar)
                        GameCtrlBar.AddTempSkill(2, 1);
                    if (null != GameCtrlBar)
                        GameCtrlBar.ShowHelpAnim(0, 1);
                    break;
                case 1016:
                    if (null != GameTaskBoxMini)
                        GameTaskBoxMini.ShowHelpAnim(1, 0);
                    if (null != GameCtrlBar)
                        GameCtrlBar.AddTempSkill(3, 1);
                    if (null != GameCtrlBar)
                        GameCtrlBar.ShowHelpAnim(3, 1);
                    break;
                case 1017:
                    if (null != GameCtrlBar)
                        GameCtrlBar.AddTempSkill(1, 1);
                    if (null != GameCtrlBar)
                        GameCtrlBar.ShowHelpAnim(2, 1);
                    break;
                case 1064:
                    if (null != RadarMap)
                    {
                        // The radar body is made visible before the hint is anchored to its
                        // GaujiIcon. The hint text is whatever SystemHelpMgr.ActiveHintText holds
                        // at this moment.
                        RadarMap.BodyVisible = true;
                        SystemHelpPart.ShowHintText(true, SystemHelpMgr.ActiveHintText, RadarMap.GaujiIcon, Dircetions.DR_UP);
                    }
                    break;
                case 1065:
                case 1066:
                case 1068:
                case 1069:
                case 1070:
                case 1071:
                case 1072:
                case 1073:
                case 1074:
                case 1075:
                    // Ten ids anchor the current hint text to the top box's FuliIcon with an
                    // upward direction. Id 1067 has no case and does nothing. GameTopIconBox is
                    // used without a null check, so it must exist for these ids.
                    SystemHelpPart.ShowHintText(true, SystemHelpMgr.ActiveHintText, GameTopIconBox.FuliIcon, Dircetions.DR_UP);
                    break;
                case 2000:
                    {
                        bool mVisibility = true;
                        if (null != GameTopIconBox)
                            GameTopIconBox.Visibility = mVisibility;

                        if (null != BufferBoxMini)
                            BufferBoxMini.Visibility = mVisibility;

                        if (null != GameTeamGroupBox)
                            GameTeamGroupBox.Visibility = mVisibility;

                        if (null != RadarMap)
                        {
                            RadarMap.btnShowSwitch.gameObject.SetActive(mVisibility);
                            U3DUtils.EnableCollider(RadarMap.gameObject, mVisibility);
                        }

                        if (null != LeaderRoleFace)
                        {
                            LeaderRoleFace.PKMode.gameObject.SetActive(mVisibility);
                            U3DUtils.EnableCollider(LeaderRoleFace.gameObject, mVisibility);
                        }

                        if (null != GameChatBoxMini)
                            GameChatBoxMini.Visibility = mVisibility;
                        if (null != GameCtrlBar)
                        {
                            GameCtrlBar.Visibility = mVisibility;
                            GameCtrlBar.FreshPlayerHideMoreIcon(mVisibility);
                        }
                        break;
                    }
                case 3000:
                    // The body is shown only for params 11 to 19 inclusive. For example, param 15
                    // shows it and param 20 does not. OnUIReady is called on GongnengYugaoMgr.img
                    // for every param, including those outside the range.
                    if(11<=param && param<=19)
                        GameTopIconBox.BodyVisible = true;
                    GongnengYugaoMgr.img.OnUIReady();
                    break;
                case 11000:
                    {
                        // Decoration 5001 is created with AutoRemove at point (0, -1000). Its 3D
                        // object is then moved to Vector3.down * 1000, which is (0, -1000, 0) in
                        // world space.
                        var mGDeco = Global.GetDecoration(5001, GDecorationTypes.AutoRemove, new AldaRix.Drawing.Point(0, -1000));
                        mGDeco.The3DGameObject.transform.transform.position =UnityEngine.Vector3.down * 1000;
                        // The handler is assigned with =, so it replaces any handler already on
                        // this decoration. When the decoration is destroyed, it reports
                        // DecorationPlayEnd with the Destory event and id 5001 to SystemHelpMgr,
                        // which lets the guide react to the end of the effect. Both lambda
                        // arguments are ignored.
                        mGDeco.DecorationDestroyNotify = (s, e) =>
                        {
                            SystemHelpMgr.OnAction(UIObjIDs.DecorationPlayEnd, HelpStateEvents.Destory, 5001);
                        };
                        break;
                    }
            }
        }
        // Even the task-range branch and unmatched ids reach this point, so every id returns this.
        return this;
    }
}
