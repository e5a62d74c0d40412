using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;

/// <summary>
/// The guild's entry by the role's guild, the forge's close, and the server's guild answers handed to
/// the guild windows that are open.
/// </summary>
public partial class PlayZone
{
    /// <summary>
    /// The canvas that the HUD's windows stand on.
    /// </summary>
    protected Canvas Container
    {
        get { return Root; }
    }

    /// <summary>
    /// Opens the guild page: the guild window at the page when the role is in a guild, else the
    /// create page, whose List (IDType 2) opens the guilds to apply to in its place.
    /// </summary>
    public void ProcessFactionEvent(OpenFamilyNewPartType type)
    {
        if (Global.IsHavingBangHui())
        {
            ShowFamilyWindow(Global.Data.roleData.Faction, false, type);
            return;
        }
        bool made = null == FamilyCreateWindow;
        ShowFamilyCreateWindow(false);
        if (made)
        {
            familyCreatePart.DPSelectedItem += delegate(object s, DPSelectedItemEventArgs e)
            {
                if (e.IDType == 2)
                {
                    CloseFamilyCreateWindow();
                    ShowFamilyListWindow(false);
                }
            };
        }
    }

    /// <summary>
    /// Hides the forge and pauses its effects; ShowLianluWindow brings it back.
    /// </summary>
    protected void CloseLianluWindow()
    {
        if (null != LianluWindow)
        {
            LianluWindow.Visibility = false;
            lianluPart.PauseAllEffect(true);
        }
    }

    /// <summary>
    /// Closes the windows that lead on to the forge: the older forge windows and the NPC dialog.
    /// </summary>
    protected void CloseSkipUI()
    {
        CloseForgeWindow();
        CloseSubForgeWindow();
        CloseEnhanceWindow();
        CloseNPCDialogWindow();
    }

    /// <summary>
    /// A guild request came (Global.Data.BangHuiRequests): the request window shows them.
    /// </summary>
    public void OnBangHuiRequest()
    {
        if (null != familyRequestWindow && familyRequestWindow.Visibility)
        {
            family_Part_Request.InitPartData();
        }
        else
        {
            ShowFamilyRequestWindow();
        }
    }

    public void NotifyBangHuiListData(BangHuiListData data)
    {
        if (null != familylistPart)
        {
            familylistPart.NotifyBangHuiListData(data);
        }
    }

    /// <summary>
    /// The answer to an application: a negative code failed.
    /// </summary>
    public void NotifyApplyToBHMember(int retCode)
    {
        Super.HintMainText(retCode < 0 ? StringUtil.substitute(Global.GetLang("The application failed ({0})"), retCode) : Global.GetLang("The application was sent"), 10, 3);
    }

    /// <summary>
    /// The answer to a creation: the role leads the new guild, and the create page hands over to it.
    /// </summary>
    public void NotifyCreateBangHui(int retCode, int bhid, string bhName)
    {
        if (retCode >= 0)
        {
            Global.Data.roleData.Faction = bhid;
            Global.Data.roleData.BHName = bhName;
            Global.Data.roleData.BHZhiWu = 1;
        }
        if (null != familyCreatePart)
        {
            familyCreatePart.NotifyCreateResult(retCode);
        }
    }

    /// <summary>
    /// A red packet was sent in the guild: the pop-up shows it.
    /// </summary>
    public void OnRedPacketSent(int redPacketID, string senderName)
    {
        ShowRedPacketGetWindow();
        FamilyRedPacketGetWindow.Visibility = true;
        familyRedPacketGetPart.SetRedPacket(redPacketID, senderName);
    }

    public void NotifyBangQiInfo(string qiName, int qiLevel)
    {
        if (null != zhengDuoGuizePart)
        {
            zhengDuoGuizePart.NotifyBangQiInfo(qiName, qiLevel);
        }
    }

    public void NotifyBHLingDiInfoDict(Dictionary<int, BangHuiLingDiItemData> lingDis)
    {
        if (null != familyLingdiPart)
        {
            familyLingdiPart.NotifyBHLingDiInfoDict(lingDis);
        }
    }

    public void NotifyHuangDiBHInfo(int bhid, string bhName, string huangDiName)
    {
        if (null != familyHangChengPart)
        {
            familyHangChengPart.NotifyHuangDiBHInfo(bhid, bhName, huangDiName);
        }
    }

    public void NotifyLingDiMapInfo(string bhName, int secondsLeft)
    {
        if (null != familyActiveCityWarBoxMini)
        {
            familyActiveCityWarBoxMini.NotifyLingDiMapInfo(bhName, secondsLeft);
        }
    }
}
