namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// What shows behind a child window: nothing, a black or a see-through cover.
    /// </summary>
    public enum ChildWindowModalType
    {
        None,
        BlackBak,
        TransBak,
        Translucent,
        Translucent2,
    }
}
