namespace AldaRix.GameEngine.Sprite
{
    /// <summary>
    /// Told when a sprite's map point changes.
    /// </summary>
    public delegate void CoordinateEventHandler(GSprite sender);
}
