namespace Server.Data
{
    /// <summary>
    /// Whether a level gift can be or has been taken; it travels as its number (UpdateLevelDate.state).
    /// </summary>
    public enum UpLevelAwardGiftGainState
    {
    }
}
