namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// The direction items are laid out in.
    /// </summary>
    public enum Layout
    {
        Horizontal,
    }
}
