namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The chat channels; the value is the chat box's send mode on that channel (4 = private).
    /// </summary>
    public enum ChatChannelIndexes
    {
        Private = 4,
    }
}
