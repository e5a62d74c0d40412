namespace Server.Data
{
    /// <summary>
    /// What a friend-list entry is: a friend, a blocked role or an enemy.
    /// </summary>
    public enum FriendDataType
    {
        Friend = 0,
        Block = 1,
        Enemy = 2,
    }
}
