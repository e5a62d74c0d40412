using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// The friend list (Global.Data.roleData.FriendDataList): a row per entry with its name and kind,
/// whose Chat button raises IDType 1 with the name as Title; Close raises IDType -10.
/// </summary>
public class FriendsPart : UserControl
{
    protected override void InitializeComponent()
    {
        AddButton("CloseBtn", 0, -10);
    }

    /// <summary>
    /// Shows the list as it is now.
    /// </summary>
    public void GetNewData()
    {
        Transform list = Global.ClearList(this, "Friends");
        if (null == Global.Data.roleData.FriendDataList)
        {
            return;
        }
        foreach (FriendData friend in Global.Data.roleData.FriendDataList)
        {
            string name = friend.OtherRoleName;
            GameObject row = new GameObject("Friend" + friend.DbID);
            row.transform.parent = list;
            row.AddComponent<UILabel>().text = name + " (" + (FriendDataType)friend.FriendType + ")";
            GameObject chat = new GameObject("Chat");
            chat.transform.parent = row.transform;
            chat.AddComponent<GButton>().MouseLeftButtonUp = delegate(object s, MouseEvent e)
            {
                if (null != DPSelectedItem)
                {
                    DPSelectedItem(this, new DPSelectedItemEventArgs { IDType = 1, Title = name });
                }
            };
        }
    }
}
