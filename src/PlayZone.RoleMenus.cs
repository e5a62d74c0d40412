using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

/// <summary>
/// The menus on other players and on the leader, the filter of the chat channels, the windows of
/// another player's attributes, of the leader's attributes and skills and of the friends, and the
/// helpers they call.
/// </summary>
public partial class PlayZone
{
    protected NoBorderWindow OtherRolePopupMenuWindow, FormatedRoleMenuWindow, LeaderPopupMenuWindow, ChangeServerLineMenuWindow, ChatChannelFilterWindow;

    /// <summary>
    /// The menu that shows; opening another one replaces it.
    /// </summary>
    protected GMenuPart menuPart;
    protected ChatChannelFilterPart chatChannelFilterPart;

    /// <summary>
    /// The menus' items: an item's ID is its place, which the menus skip and handle by.
    /// </summary>
    protected int[] OtherRoleMenuItemIDs = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
    protected string[] OtherRoleMenuItemNames = { "属性", "私聊", "组队", "入会", "复制姓名", "交换", "好友", "黑名单", "交易", "设为皇妃", "送往牢房", "发送邮件" };
    protected int[] FormatedRoleMenuItemIDs = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
    protected string[] FormatedRoleMenuItemNames = { "属性", "私聊", "组队", "入会", "复制姓名", "交换", "设为好友", "设为黑名单", "加入交易", "设为皇妃", "送往牢房", "发送邮件" };
    protected int[] LeaderMenuItemIDs = { 0, 1, 2 };
    protected string[] LeaderMenuItemNames = { "复制姓名", "解散队伍", "请求队长" };

    protected GChildWindow LeaderAttributeWindow, OtherAttributeWindow, SkillWindow, FriendsWindow;
    protected OtherAttributePart otherAttributePart;
    protected RoleZhanhunPart roleZhanhunPart;

    /// <summary>
    /// When the leader's attribute window and the skill window were hidden to come back (0: none),
    /// and how long the attribute window stays hidden.
    /// </summary>
    protected double HideLeaderAttributeWindowTicks, MaxHideLeaderAttributeWindowTicks, HideSkillWindowTicks;

    /// <summary>
    /// Opens the chat with "/name " in its input line, to whisper to the role.
    /// </summary>
    protected void PrivateChat(string roleName)
    {
        if (null == GameChatBoxWindow || !GameChatBoxWindow.Visibility)
        {
            ShowGameChatBoxWindow(4, roleName);
        }
        GameChatBox.ShowInputBox(Server.Tools.StringUtil.substitute("/{0} ", roleName), true);
    }

    /// <summary>
    /// The skill button's hint shows while the role's occupation has a skill that it has not
    /// learned.
    /// </summary>
    protected void JugeSkillDegreeHints()
    {
        Component skillBtn = null == BottomMenu ? null : BottomMenu.FindName("SkillBtn");
        if (null == skillBtn)
        {
            return;
        }
        bool canLearn = false;
        for (int skillID = Global.GetBaseSkillID(Global.Data.roleData.Occupation); null != ConfigMagic.GetMagicsXmlNodeByID(skillID); skillID++)
        {
            canLearn |= null == Global.GetSkillDataByID(skillID);
        }
        Transform hint = skillBtn.transform.Find("Hint");
        if (null == hint)
        {
            hint = new GameObject("Hint").transform;
            hint.parent = skillBtn.transform;
            hint.gameObject.AddComponent<UISprite>().spriteName = "Hint";
        }
        hint.gameObject.SetActive(canLearn);
    }

    /// <summary>
    /// A trade in the market: with a player, his stall opens.
    /// </summary>
    protected void ProcessMarketEvent(int tradeType, int roleID, string roleName)
    {
        if ((int)TradeTypes.PlayerTrade == tradeType)
        {
            OpenOtherStallPart(roleID);
        }
    }
}
