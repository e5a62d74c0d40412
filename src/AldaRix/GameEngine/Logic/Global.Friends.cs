using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        /// <summary>
        /// The role's friend-list entry of that name (friend, blocked or enemy); null when none.
        /// </summary>
        public static FriendData FindFriendData(string otherRoleName)
        {
            return null == Data.roleData.FriendDataList ? null : Data.roleData.FriendDataList.Find(friend => friend.OtherRoleName == otherRoleName);
        }

        /// <summary>
        /// True when the role is the emperor.
        /// </summary>
        public static bool IsHuangDi(RoleData roleData)
        {
            return roleData.HuangDiRoleID > 0 && roleData.HuangDiRoleID == roleData.RoleID;
        }
    }
}
